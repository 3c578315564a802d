using UnityEngine;

/// <summary>
/// A sprite drawn by the renderer of its object: the named image of its sprite collection.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class LandanoSprite : MonoBehaviour
{
	public LandanoSpriteAtlasData m_AtlasData;
	public string m_SpriteName;

	public string SpriteName
	{
		get { return m_SpriteName; }
	}

	public void SwitchSprite(string spriteName)
	{
		m_SpriteName = spriteName;
	}

	public void SwitchCollectionAndSprite(LandanoSpriteAtlasData atlasData, string spriteName)
	{
		m_AtlasData = atlasData;
		SwitchSprite(spriteName);
	}
}
