using System.Collections.Generic;
using TelraTia.PackDefinitionModule;
using UnityEngine;

public class LockableActionUIButton : ActionUIButton
{
    [SerializeField]
    protected string m_ItemID;
    [SerializeField]
    protected LandanoSprite m_Lock;
    [SerializeField]
    protected string m_LockedActionKey = "GO_TO_STORE";

    /// <summary>
    /// Use this for initialization
    /// </summary>
    protected override void Start()
    {
        base.Start();
        InitializeLock();
    }//EOM

    protected override void OnDestroy()
    {
        // Skip unsubscribing when the store instance no longer exists.
        if (!InAppStore.IsInstanceNull)
        {
            InAppStore.Instance.m_PurchaseSucceeded -= HandleOnPurchaseSucceeded;
            InAppStore.Instance.m_RestoreSucceeded -= HandleOnRestoreSucceeded;
        }

        base.OnDestroy();
    }//EOM

    public override void OnButtonFire()
    {
        // While the item is locked, the press runs the locked action key, by default sending the
        // player to the store; the button's own action comes back for the next press.
        string actionKey = this.m_ActionKey;
        if (!CustomLockableItem.IsItemUnlocked(this.m_ItemID))
        {
            this.m_ActionKey = this.m_LockedActionKey;
        }

        base.OnButtonFire();
        this.m_ActionKey = actionKey;
    }//EOM

    /// <summary>
    /// The item the button is for, when a screen chooses it.
    /// </summary>
    public string ItemID
    {
        set
        {
            this.m_ItemID = value;
            UpdateLock();
        }
    }//EOM

    public void UpdateLock()
    {
        if (this.m_Lock != null)
        {
            bool show = CustomLockableItem.IsItemUnlocked(this.m_ItemID) == false;
            this.m_Lock.gameObject.SetActive(show);
        }
    }//EOM

    protected void HandleOnPurchaseSucceeded(string productName)
    {
        UpdateLock();
    }//EOM
    
    protected void HandleOnRestoreSucceeded(List<string> productNames)
    {
        UpdateLock();
    }

    public virtual void InitializeLock()
    {
        // Any purchase or restore refreshes the lock icon, whatever the product. These handlers
        // are removed in OnDestroy.
        InAppStore.Instance.m_PurchaseSucceeded += HandleOnPurchaseSucceeded;
        InAppStore.Instance.m_RestoreSucceeded += HandleOnRestoreSucceeded;

        // With no item ID, the lock icon keeps its scene state.
        if (!string.IsNullOrEmpty(this.m_ItemID))
        {
            UpdateLock();
        }
    }
}//EOC
