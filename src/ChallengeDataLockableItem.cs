using UnityEngine;
using TelraTia;
using TelraTia.PackDefinitionModule;
using TelraTia.Extensions;

/// <summary>
/// Script for displaying a lock
/// </summary>
public class ChallengeDataLockableItem : CustomLockableItem
{
    #region Constants

    private const string CUTE_LOCK_SPRITE_NAME = "LockBigCute";
    private const string STYLISH_LOCK_SPRITE_NAME = "LockBigStylish";
    private const string SMILE_LOCK_SPRITE_NAME = "LockBigSmile";
    private const string SWEET_LOCK_SPRITE_NAME = "LockBigSweet";

    private const string CUTE_TEXT_BOX_SPRITE_NAME = "TextBoxCute";
    private const string STYLISH_TEXT_BOX_SPRITE_NAME = "TextBoxStylish";
    private const string SMILE_TEXT_BOX_SPRITE_NAME = "TextBoxSmile";
    private const string SWEET_TEXT_BOX_SPRITE_NAME = "TextBoxSweet";

    private const string CUTE_LOCALIZED_KEY_SPRITE_NAME = "STORE_PACK_CUTE";
    private const string STYLISH_LOCALIZED_KEY_SPRITE_NAME = "STORE_PACK_COOL_ALT1";
    private const string SMILE_LOCALIZED_KEY_SPRITE_NAME = "STORE_PACK_SMILE";
    private const string SWEET_LOCALIZED_KEY_SPRITE_NAME = "STORE_PACK_SWEET";
    #endregion


    #region private members
    
    /// <summary>
    /// Null until SetLockableInfo is called; both overrides then leave the lock sprite untouched.
    /// </summary>
    private HandScrollDataItem.LockSpritesAndText m_LockSpritesAndText;

    /// <summary>
    /// Sets the lock sprite and text used to display the lock.
    /// </summary>
    public void SetLockableInfo(HandScrollDataItem.LockSpritesAndText lockSpritesAndText)
    {
        m_LockSpritesAndText = lockSpritesAndText;
    }
    #endregion

    #region private members

    /// <summary>
    /// Set the object as the one locked or unlocked.
    /// </summary>
    public override void SetAsUnlocked()
    {
        // lock was instantiated, turn off the lock icon
        if (m_LockSpritesAndText != null)
        {
            // Hides only the sprite; the base m_Icon is never touched by this override.
            m_LockSpritesAndText.m_LockSprite.gameObject.SetActive(false);
        }

        if (m_ScrollDataItem != null)
        {
            m_ScrollDataItem.m_ToBeDisplayed.ChangeShaderMainColorAlpha(1.0f);
        }
    }

    /// <summary>
    /// Set the object as the one locked or unlocked.
    /// </summary>
    protected override void SetAsLocked()
    {
        // if the lock has been instatiated
        if (m_LockSpritesAndText != null)
        {
            m_LockSpritesAndText.m_LockSprite.gameObject.SetActive(true);

            // Only the UnlockAll pack gets a specific sprite; the other packs' sprite and text box
            // names are not used.
            if (m_PackName == "UnlockAll")
            {
                m_LockSpritesAndText.m_LockSprite.SwitchSprite(SWEET_LOCK_SPRITE_NAME);
            }

            // Refreshed on every lock so the label follows the current language.
            m_LockSpritesAndText.m_LockLocalizedText.RefreshText();
        }
    }
    #endregion
}
