using UnityEngine;

/// <summary>
/// A TextMesh kept within m_MaxWidth world units: a text too wide is drawn with smaller characters.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class BoundedText : MonoBehaviour
{
	public float m_MaxWidth = 4f;

	/// <summary>
	/// The text's own character size, read at the first update, whether or not Awake has run.
	/// </summary>
	private float m_CharacterSize;

	public void UpdateText(string text)
	{
		TextMesh textMesh = GetComponent<TextMesh>();
		if (m_CharacterSize == 0f)
		{
			m_CharacterSize = textMesh.characterSize;
		}
		textMesh.characterSize = m_CharacterSize;
		textMesh.text = text;

		float width = GetComponent<Renderer>().bounds.size.x;
		if (width > m_MaxWidth)
		{
			textMesh.characterSize = m_CharacterSize * m_MaxWidth / width;
		}
	}
}
