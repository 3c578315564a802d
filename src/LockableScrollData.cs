/*
 * Rebuilds the scroll list from child ScrollDataItem components, destroying items that are
 * inactive or, in one game mode, locked, and then sorts the rest by the chosen eSorting. The
 * comparers put unlocked items before locked ones and break ties by a pack rank from GetPackIndex,
 * then by GameObject name. Highlighting a color item hides its bottle cap, and unhighlighting
 * shows it again.
 */
using UnityEngine;
using TelraTia.PackDefinitionModule;

public class LockableScrollData : ScrollData
{
    public enum eSorting
    {
        UNLOCKED_FIRST_BY_PACK, // Unlocked items first, ordered by pack, locked items last, ordered by pack, then name
        UNLOCKED_FIRST_LOCKED_ONLY_BY_PACK, // Unlocked items first, ordered by name, lock items ordered by pack then name
        BY_NAME // ordered by name
    }

    /// <summary>
    /// Locked items are removed only when this is set, the MatchThis_HideLockedItems configuration
    /// value is true and the game mode is MATCH_THIS.
    /// </summary>
    public bool m_DeleteLockedItems = false;

    public LockableScrollData.eSorting m_Sorting = eSorting.UNLOCKED_FIRST_BY_PACK;

    public override void FeedComponentList ()
    {
        this.m_ComponentList.Clear();

        bool removeLockedItems = this.m_DeleteLockedItems && 
                                 ConfigurationManager.Instance.GetBoolValue("MatchThis_HideLockedItems", true) &&
                                 PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.MATCH_THIS;
                                 
        // Called with no argument, Unity's GetComponentsInChildren skips components on inactive
        // GameObjects, so those never enter the list.
        ScrollDataItem[] scrollDataItems = this.GetComponentsInChildren<ScrollDataItem>();
        foreach (ScrollDataItem scrollDataItem in scrollDataItems)
        {
            if (ActiveItemManager.Instance.IsInactive(scrollDataItem.m_ItemId) || (removeLockedItems && !CustomLockableItem.IsItemUnlocked(scrollDataItem.m_ItemId)))
            {
                // Unity destroys the object at the end of the frame; it is already kept out of the
                // list.
                Destroy(scrollDataItem.gameObject);
            }
            else
            {
                this.m_ComponentList.Add(scrollDataItem);
            }
        }
        
        // Sort list
        switch (m_Sorting)
        {
            // Any value not listed falls through to the unlocked-first, by-pack ordering.
            default:
            case eSorting.UNLOCKED_FIRST_BY_PACK:
                this.m_ComponentList.Sort(CompareItemsByIsLocked);
                break;
            case eSorting.UNLOCKED_FIRST_LOCKED_ONLY_BY_PACK:
                this.m_ComponentList.Sort(CompareItemsUnlockedFirstLockedOnlyByPack);
                break;
            case eSorting.BY_NAME:
                m_ComponentList.Sort(CompareItemsByName);
                break;
        }                                    
    }//EOM
    
    protected override void HighlightData(ScrollDataItem dataItem)
    {
        base.HighlightData(dataItem);

        if (dataItem is ColorScrollDataItem)
        {
            GameObject bottleCapGameObject = (dataItem as ColorScrollDataItem).m_BottleCap.gameObject;
            bottleCapGameObject.SetActive(false);
        }
    }//EOM
    
    protected override void UnhighlightData(ScrollDataItem dataItem)
    {
        base.UnhighlightData(dataItem);

        if (dataItem is ColorScrollDataItem && (dataItem as ColorScrollDataItem).m_BottleCap != null && (dataItem as ColorScrollDataItem).m_BottleCap.gameObject != null)
        {
            GameObject bottleCapGameObject = (dataItem as ColorScrollDataItem).m_BottleCap.gameObject;
            bottleCapGameObject.SetActive(true);
        }
    }//EOM

    private static int CompareItemsByIsLocked(ScrollDataItem scrollDataItem1, ScrollDataItem scrollDataItem2)
    {
        return CompareItemsByIsLocked(scrollDataItem1, scrollDataItem2, true);
    }//EOM
    /// <summary>
    /// Same as CompareItemsByIsLocked, except that unlocked items are ordered by name alone.
    /// </summary>
    private static int CompareItemsUnlockedFirstLockedOnlyByPack(ScrollDataItem scrollDataItem1, ScrollDataItem scrollDataItem2)
    {
        return CompareItemsByIsLocked(scrollDataItem1, scrollDataItem2, false);
    }//EOM
    
    private static int CompareItemsByName(ScrollDataItem scrollDataItem1, ScrollDataItem scrollDataItem2)
    {
        return scrollDataItem1.name.CompareTo(scrollDataItem2.name);
    }//EOM

    /// <summary>
    /// Returns a negative value when the first item sorts earlier. An unlocked item always precedes
    /// a locked one; two unlocked items compare by pack rank only when orderUnlockedItemByPack is
    /// set, two locked items always do, and name breaks any tie. Example: unlocked items in the
    /// default pack (rank 0) and the UnlockAll pack (rank 1) give 0.CompareTo(1) = -1, so the
    /// default-pack item comes first. A null on either side yields 0.
    /// </summary>
    private static int CompareItemsByIsLocked(ScrollDataItem scrollDataItem1, ScrollDataItem scrollDataItem2, bool orderUnlockedItemByPack)
    {
        int comparison = 0;
        
        if(scrollDataItem1 != null && scrollDataItem2 != null)
        {
            bool unlockedItem1 = CustomLockableItem.IsItemUnlocked(scrollDataItem1.m_ItemId);
            bool unlockedItem2 = CustomLockableItem.IsItemUnlocked(scrollDataItem2.m_ItemId);
    
            if (unlockedItem1 && unlockedItem2)
            {
                if(orderUnlockedItemByPack)
                {
                    comparison = GetPackIndex(scrollDataItem1.m_ItemId).CompareTo(GetPackIndex(scrollDataItem2.m_ItemId));
                }
                
                if (comparison == 0)
                {
                    comparison = scrollDataItem1.name.CompareTo(scrollDataItem2.name);
                }
            }
            else if (!unlockedItem1 && !unlockedItem2)
            {
                comparison = GetPackIndex(scrollDataItem1.m_ItemId).CompareTo(GetPackIndex(scrollDataItem2.m_ItemId));
                if (comparison == 0)
                {
                    comparison = scrollDataItem1.name.CompareTo(scrollDataItem2.name);
                }
            }
            else if (unlockedItem1 && !unlockedItem2)
            {
                comparison = -1;
            }
            else if (!unlockedItem1 && unlockedItem2)
            {
                comparison = 1;
            }
        }
        
        return comparison;
    }//EOM 

    /// <summary>
    /// Ranks packs for sorting: no pack or the default pack is 0, the pack named UnlockAll is 1 and
    /// any other pack is 2, so all other packs tie and fall back to name order.
    /// </summary>
    private static int GetPackIndex(string itemId)
    {
		Pack pack = PackDefinition.Instance.GetPackForItem(itemId);
		if(pack == null || pack.IsDefaultPack)
        {
            return 0;
        }
		else if(pack.Name == "UnlockAll")
        {
            return 1;
        }
        
        return 2;
    }//EOM
}//EOC
