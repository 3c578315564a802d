using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Values shared across the game.
/// </summary>
public static class GameConstants
{
	/// <summary>
	/// Whether the rate-this-app popup asks the age gate before rating and e-mailing.
	/// </summary>
	public static bool AGE_GATE_ENABLED = true;

	/// <summary>
	/// Folder of the textures the game saves (hand photo, painted nails).
	/// </summary>
	public static string TEXTURES_SAVE_PATH
	{
		get { return Path.Combine(Application.persistentDataPath, "Textures"); }
	}

	/// <summary>
	/// Palette of each colour id (base, highlight, outline); a glitter id uses its base colour's.
	/// </summary>
	public static readonly Dictionary<string, ColorPalette> GAME_COLORS = new Dictionary<string, ColorPalette>
	{
		{ "White", new ColorPalette(0xFFFFFF, 0xFFFFFF, 0xBDBDBD) },
		{ "Black", new ColorPalette(0x212121, 0x616161, 0x000000) },
		{ "Gray", new ColorPalette(0x9E9E9E, 0xE0E0E0, 0x616161) },
		{ "Red", new ColorPalette(0xE53935, 0xFF8A80, 0x8E1B1B) },
		{ "Pink", new ColorPalette(0xF06292, 0xF8BBD0, 0xAD1457) },
		{ "LightPink", new ColorPalette(0xF8BBD0, 0xFCE4EC, 0xD81B60) },
		{ "Purple", new ColorPalette(0x8E24AA, 0xCE93D8, 0x4A148C) },
		{ "Blue", new ColorPalette(0x1E88E5, 0x90CAF9, 0x0D47A1) },
		{ "LightBlue", new ColorPalette(0x81D4FA, 0xE1F5FE, 0x0288D1) },
		{ "Green", new ColorPalette(0x43A047, 0xA5D6A7, 0x1B5E20) },
		{ "Yellow", new ColorPalette(0xFDD835, 0xFFF59D, 0xF57F17) },
		{ "Orange", new ColorPalette(0xFB8C00, 0xFFCC80, 0xE65100) },
		{ "Gold", new ColorPalette(0xD4AF37, 0xF5E6A8, 0x8C7318) },
		{ "Silver", new ColorPalette(0xC0C0C0, 0xEEEEEE, 0x7A7A7A) }
	};
}
