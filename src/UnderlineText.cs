/*
 * Draws one straight underline beneath a TextMesh using the sibling LineRenderer, sized from the
 * text renderer's bounds. Start sets up the material and draws the line once; Update redraws it
 * only when the text string changes.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(TextMesh))]
public class UnderlineText : MonoBehaviour
{
	public Color m_LineColor;
	public float m_SpaceBetweenLineAndText;
	public float m_LineWidth;

	private TextMesh m_Text;
	private string m_CurrentText;
	private LineRenderer m_LineRenderer;

	private void Start()
	{
		m_Text = GetComponent<TextMesh>();
		m_LineRenderer = GetComponent<LineRenderer>();
		m_LineRenderer.material = new Material(Shader.Find("Landano Studios/Unlit Transparent"));
		m_CurrentText = m_Text.text;

		SetLine();
	}

	private void Update()
	{
		// Only a change in the string triggers a redraw; moving or resizing the text leaves the
		// line where it was.
		if (m_CurrentText != m_Text.text)
		{
			m_CurrentText = m_Text.text;
			SetLine();
		}
	}

	private void SetLine()
	{
		m_LineRenderer.positionCount = 2;
		// Alpha is forced to 1 before the colour is applied.
		m_LineColor.a = 1;
		m_LineRenderer.material.color = m_LineColor;
		m_LineRenderer.startWidth = m_LineWidth;
		m_LineRenderer.endWidth = m_LineWidth;
		m_LineRenderer.useWorldSpace = false;

		// Bounds are a world-space axis-aligned box; the line runs from its min corner to its max
		// corner at one height, m_SpaceBetweenLineAndText below the bottom. Example: min (0, 1,
		// 0), max (4, 2, 0) and spacing 0.1 give (0, 0.9, 0) to (4, 0.9, 0).
		Vector3 minBounds = m_Text.GetComponent<Renderer>().bounds.min;
		minBounds.y -= m_SpaceBetweenLineAndText;

		Vector3 maxBounds = m_Text.GetComponent<Renderer>().bounds.max;
		maxBounds.y = minBounds.y;

		// Points are converted to the text's local space because the renderer was set to use local
		// coordinates.
		m_LineRenderer.SetPosition(0, m_Text.transform.InverseTransformPoint(minBounds));
		m_LineRenderer.SetPosition(1, m_Text.transform.InverseTransformPoint(maxBounds));
	}
}
