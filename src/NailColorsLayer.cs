/*
 * Canvas layer whose saved texture names use COLOR_TEXTURE instead.
 */
using UnityEngine;

public class NailColorsLayer : NailCanvasLayer
{	
	protected void Awake()
	{
		m_TextureSaveKey = "COLOR_TEXTURE";
	}
}
