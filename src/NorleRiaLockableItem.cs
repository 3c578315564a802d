/*
 * Shows the locked state through SetAsIcon, loading the sweet lock prefab for the UnlockAll pack
 * and passing an empty path for any other pack.
 */
using UnityEngine;

public class NorleRiaLockableItem : CustomLockableItem
{
	public const string CUTE_LOCK_PREFAB = "Prefabs/Locks/LockCute";
	public const string SWEET_LOCK_PREFAB = "Prefabs/Locks/LockSweet";

	protected override void SetAsLocked()
	{
		string prefabToLoad = string.Empty;
		if (m_PackName == "UnlockAll")
			prefabToLoad = SWEET_LOCK_PREFAB;
		SetAsIcon(ref m_Icon, prefabToLoad, true);
	}
}
