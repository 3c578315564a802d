using UnityEngine;

/// <summary>
/// Shows the text of its localized key on its TextMesh.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class LocalizedText : MonoBehaviour
{
	public string m_LocalizedKey;

	protected virtual void Start()
	{
		RefreshText();
	}

	public void SetKey(string key)
	{
		m_LocalizedKey = key;
		RefreshText();
	}

	public void RefreshText()
	{
		GetComponent<TextMesh>().text = LocalizationManager.Instance.GetLocalizedString(m_LocalizedKey);
	}
}
