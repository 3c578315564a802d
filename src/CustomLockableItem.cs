using UnityEngine;
using System.Collections.Generic; 
using TelraTia;
using TelraTia.PackDefinitionModule;
using TelraTia.Extensions;

/// <summary>
/// Script for displaying a lock
/// </summary>
public class CustomLockableItem : MonoBehaviour
{
    #region Constants

    // path of prefabs
    public const string LOCK_PREFAB = "Prefabs/LockIcon";

    // scale multiplier
    public const float LOCK_SCALE_FACTOR = 1.0f;
    #endregion


    #region public members
    /// <summary>
    /// When false, InitializeLock must be called by the owner, or no store events are subscribed
    /// and the lock never updates.
    /// </summary>
    public bool m_IsLoadedOnAwake = true;
    #endregion

    #region private members
    protected string m_PackName;
    protected GameObject m_Icon;
    #endregion

    #region protected members

    protected ScrollDataItem m_ScrollDataItem;

    /// <summary>
    /// States of the lock.
    /// </summary>
    public enum eStates : int
    {
        UNLOCKED = 0,
        LOCKED
    }
    #endregion

    #region unity methods
    
    
    private void Start()
    {
        if (m_IsLoadedOnAwake)
        {
            InitializeLock();
        }
    }

    /// <summary>
    /// Local offset of the icon when parented under the displayed item.
    /// </summary>
    private static Vector3 DEFAULT_OFFSET = new Vector3(35f, -15f, -4f);
    protected void SetAsIcon(ref GameObject instance, string prefabPath, bool scale = false)
    {
        // Resets the item first, so a newly made icon starts from the unlocked appearance.
        SetAsUnlocked();

        if (instance == null)
        {
            // load the prefab for locks
            Object prefab = Resources.Load(prefabPath);
            if (prefab == null)
            {
                // A missing prefab leaves instance null, and the item stays in the unlocked
                // appearance.
                return;
            }
            instance = Instantiate(prefab) as GameObject;

            // attach the lock as a child of the object that should be locked
            if (m_ScrollDataItem != null)
            {
                instance.transform.parent = m_ScrollDataItem.m_ToBeDisplayed.transform;
                instance.gameObject.layer = m_ScrollDataItem.gameObject.layer;

                // lock position
                instance.transform.localPosition = DEFAULT_OFFSET;
                // LOCK_SCALE_FACTOR is 1, so scale=true keeps the prefab scale while false forces
                // unit scale.
                instance.transform.localScale = scale ?
                    LOCK_SCALE_FACTOR * instance.transform.localScale :
                    Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                instance.transform.parent = this.transform;
                instance.gameObject.layer = this.gameObject.layer;

                // lock position
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = scale ?
                    LOCK_SCALE_FACTOR * instance.transform.localScale :
                    Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }

            prefab = null;
        }
        else
        {
            instance.SetActive(true);
        }
    }

    /// <summary>
    /// Called when the component is destroyed
    /// </summary>
    private void OnDestroy()
    {
        // Guards against the store singleton having been destroyed first during teardown.
        if (!InAppStore.IsInstanceNull)
        {
            InAppStore.Instance.m_PurchaseSucceeded -= HandleOnPurchaseSucceeded;
            InAppStore.Instance.m_RestoreSucceeded -= HandleOnRestoreSucceeded;
        }
        m_Icon = null;
        m_ScrollDataItem = null;
    }
    #endregion

    #region private methods
    
    /// <summary>
    /// Updates the current lock to a state that matches the player settings
    /// </summary>
    public void UpdateLock()
    {
        // A destroyed Unity object compares equal to null, so store events can reach a destroyed
        // item.
        if (this == null || this.gameObject == null)
        {
            return;
        }
        // Inactive items skip updates, so they can show a stale lock until UpdateLock runs again
        // while active.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        // if we have the product unlocked
        if (IsPackUnlocked(m_PackName))
        {
            // we want to remove the lock
            SetAsUnlocked();
        }
        // otherwise
        else
        {
            // we want to put a lock
            SetAsLocked();
        }
    }
    
    /// <summary>
    /// Unlike UpdateLock, this ignores whether the object is active.
    /// </summary>
    public eStates GetState()
    {
        eStates state = eStates.LOCKED;

        // if the pack is unlocked
        if (IsPackUnlocked(m_PackName))
        {
            state = eStates.UNLOCKED;
        }

        return state;
    }
  
    /// <summary>
    /// Set the object as the one locked or unlocked.
    /// </summary>
    protected virtual void SetAsLocked()
    {
        // if the lock has been instatiated
        if (m_Icon != null)
        {
            // set it as inactive
            m_Icon.SetActive(false);
        }
        
        if (m_ScrollDataItem != null)
        {
            // The base locked state hides the icon and leaves full opacity, matching the unlocked
            // state; subclasses supply the visible lock.
            m_ScrollDataItem.m_ToBeDisplayed.ChangeShaderMainColorAlpha(1.0f);
        }
    }

    /// <summary>
    /// Set the object as the one locked or unlocked.
    /// </summary>
    public virtual  void SetAsUnlocked()
    {
        // lock was instantiated, turn off the lock icon
        if (m_Icon != null)
        {
            m_Icon.SetActive(false);
        }
        
        if (m_ScrollDataItem != null)
        {
            m_ScrollDataItem.m_ToBeDisplayed.ChangeShaderMainColorAlpha(1.0f);
        }
    }

    /// <summary>
    /// Initialize default data of the scroll item
    /// </summary>
    public virtual void InitializeLock()
    {
        // subscribe to billing events
        InAppStore.Instance.m_PurchaseSucceeded += HandleOnPurchaseSucceeded;
        // Subscribed before the early return below, so items without an ID still receive store
        // events.
        InAppStore.Instance.m_RestoreSucceeded += HandleOnRestoreSucceeded;

        // get the product info from the scroll data item
        m_ScrollDataItem = this.GetComponentInChildren<ScrollDataItem>();

        if (m_ScrollDataItem == null)
        {
            m_ScrollDataItem = this.gameObject.GetComponentInParent<ScrollDataItem>();
        }

        // An item with an empty ID keeps no pack name and is never locked or unlocked here.
        if (m_ScrollDataItem != null && string.IsNullOrEmpty(m_ScrollDataItem.m_ItemId))
        {
            return;
        }


        if (m_ScrollDataItem != null)
        {
            // Items with no pack fall back to DEFAULT_PACK.
            Pack pack = PackDefinition.Instance.GetPackForItem(m_ScrollDataItem.m_ItemId);

            // default to DEFAULT
            m_PackName = "DEFAULT_PACK";

            // if a pack has been found
            if (pack != null)
            {
                m_PackName = pack.Name;
            }

            UpdateLock();
        }
    }
    
    /// <summary>
    /// Check if item is locked
    /// </summary>
    /// <param name="itemId">Id of the item to check</param>
    public static bool IsItemUnlocked(string itemId)
    {
		// Uses ToString on the returned pack, so an item with no pack throws here.
		string packName = PackDefinition.Instance.GetPackForItem(itemId).ToString();

		bool unlocked = false;
        // if the product is not locked (or free which returns false), or is flagged as being unlocked
        if (!string.IsNullOrEmpty(packName) && IsPackUnlocked(packName))
        {
            // we are in the clear
            unlocked = true;
        }
        return unlocked;
    }
    
    /// <summary>
    /// Allows any class to determine if something is packlocked.
    /// </summary>
    /// <param name="packName">Name of the pack to check</param>
    /// <returns>True if the pack is unlocked, false otherwise</returns>
    public static bool IsPackUnlocked(string packName)
    {
        // Unlocked when the pack is bought, free, has no store product, or is covered by a bought
        // UnlockAll.
        bool unlocked = false;
        // if the product is not locked (or free which returns false), or is flagged as being unlocked
		if (InAppStore.Instance.IsProductUnlocked(packName) || PackDefinition.Instance.GetPack(packName).IsFree ||
            // if Core IAP not available
            InAppStore.Instance.GetProduct(packName) == null ||
            // if UnlockAll flagged as being unlocked because of backup.
            InAppStore.Instance.IsProductUnlocked("UnlockAll") &&
            InAppStore.Instance.GetUnlockableProduct("UnlockAll").ProductNamesToUnlock.Contains(packName))
        {
			unlocked = true;
        }
		// if not all the packs are set as unlocked
		else
		{
			// Buying every paid pack individually unlocks everything, even without UnlockAll.
			bool allPacksUnlocked = true;
			foreach (Pack pack in PackDefinition.Instance.Packs)
            {
				// if the pack is not free
				if (!pack.IsFree)
                {
					// Stops at the first paid pack not owned; with no paid packs the loop leaves
					// true.
					allPacksUnlocked = InAppStore.Instance.IsProductUnlocked(pack.Name);
					// if one of the pack is not unlocked
					if (!allPacksUnlocked)
                    {
						// exit
						break;
					}
				}
			}

			// if all packs are unlocked while the UnlockAll is not bought
			if (allPacksUnlocked)
            {
				// unlock the item
				unlocked = true;
			}
        }
        return unlocked;
    }

    /// <summary>
    /// Updates the pack name from the item of the scroll data item.
    /// </summary>
    public void UpdatePackName()
    {
        // update the item name (in case the object are in an array
        m_PackName = PackDefinition.Instance.GetPackForItem(m_ScrollDataItem.m_ItemId).ToString();
    }
    #endregion

    #region events
    
    /// <summary>
    /// updates the lock
    /// </summary>
    /// <param name="productName"></param>
    protected void HandleOnPurchaseSucceeded(string productName)
    {
        // Any purchase re-evaluates, not only this item's pack.
        UpdateLock();
    }

    /// <summary>
    /// updates the lock
    /// </summary>
    /// <param name="productNames"></param>
    protected void HandleOnRestoreSucceeded(List<string> productNames)
    {
        UpdateLock();
    }
    #endregion
}
