using UnityEngine;

/// <summary>
/// A TextMesh kept within m_MaxWidth world units: a text too wide is drawn with smaller characters.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class BoundedText : MonoBehaviour
{
	public float m_MaxWidth = 4f;

	private float m_CharacterSize;

	private void Awake()
	{
		m_CharacterSize = GetComponent<TextMesh>().characterSize;
	}

	public void UpdateText(string text)
	{
		TextMesh textMesh = GetComponent<TextMesh>();
		textMesh.characterSize = m_CharacterSize;
		textMesh.text = text;

		float width = GetComponent<Renderer>().bounds.size.x;
		if (width > m_MaxWidth)
		{
			textMesh.characterSize = m_CharacterSize * m_MaxWidth / width;
		}
	}
}
