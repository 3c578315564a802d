using UnityEngine;

/// <summary>
/// A sprite collection: the atlas whose named images LandanoSprites show.
/// </summary>
public class LandanoSpriteAtlasData : MonoBehaviour
{
}
