using System;
using UnityEngine;

/// <summary>
/// The three shades a game colour is drawn with.
/// </summary>
[Serializable]
public struct ColorPalette
{
	public Color m_ColourBase;
	public Color m_ColourHighlight;
	public Color m_ColourOutline;

	/// <summary>
	/// Shades given as 0xRRGGBB.
	/// </summary>
	public ColorPalette(int colourBase, int colourHighlight, int colourOutline)
	{
		m_ColourBase = ToColor(colourBase);
		m_ColourHighlight = ToColor(colourHighlight);
		m_ColourOutline = ToColor(colourOutline);
	}

	private static Color ToColor(int rgb)
	{
		return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
	}
}
