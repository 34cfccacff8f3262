/*
 * Shows one club buff slot: its locked, empty or equipped state, the buff icon with an item
 * tooltip, the club level that unlocks the slot, and a countdown until the buff expires. Apply
 * with a slot stores it and clears the expired flag. Update then refreshes the time label every
 * frame while the equipped group is visible. When the slot reports expiry, it raises onExpire once
 * and stops updating. Clicking the row, or the item icon wired to the same handler, selects the
 * toggle and passes the slot to onAction unless the slot is locked.
 */
using UnityEngine;
using Manage;
using System;
using Utility = Manage.Utility;
public class ClubBuffItemUI : UIBase
{
    public Club.BuffSlot buffSlot { get; private set; }
    public Action<Club.BuffSlot> onAction { get; set; }
    public Action onExpire { get; set; }


    [SerializeField] private GameObject object_LockGroup;
    [SerializeField] private GameObject object_EmptyGroup;
    [SerializeField] private GameObject object_BuffGroup;

    [SerializeField] private UITexture texture_BuffIcon;
    [SerializeField] private UIToggle toggle;

    [SerializeField] private UILabel label_Time;
    [SerializeField] private UILabel label_Level;
    [SerializeField] private Unit.ItemUnitUI uiItem;

    /// <summary>
    /// Set once an equipped slot's timer reports expiry, which halts the per-frame refresh; only
    /// the slot overload of Apply clears it again.
    /// </summary>
    private bool isExpire;

    #region Unity Functions
    private void Update()
    {
        // SetTime itself does nothing when no slot is stored or the buff group is hidden, so this
        // costs little for empty or locked rows.
        if (isExpire == false)
            SetTime();
    }
    #endregion

    #region Apply
    public void Apply(int buffID)
    {
        buffSlot = null;
        // Preview form with no slot: it is drawn as equipped and unlocked, so only the buff group
        // is visible and no level or timer is shown.
        SetActiveUIs(false, true);
        SetToggle();
        SetIcon(buffID);
    }

    public void Apply( Club.BuffSlot buffSlot, int idx)
    {
        if ( buffSlot == null ) return;

        this.buffSlot = buffSlot;
        isExpire = false;

        SetActiveUIs(buffSlot.isLock, buffSlot.isEqiup);
        SetToggle();
        SetIcon(buffSlot.buffID);
        SetLevel(idx);
    }

    private void SetActiveUIs( bool isLock, bool isEquip )
    {
        if( null != object_LockGroup )
        {
            UIUtil.SetActive( object_LockGroup, isLock );
        }

        if( null != object_EmptyGroup )
        {
            // The empty group appears only when the slot is neither locked nor equipped; the lock
            // and buff groups follow their own flags independently.
            UIUtil.SetActive( object_EmptyGroup, false == isLock && false == isEquip );
        }

        if( null != object_BuffGroup )
        {
            UIUtil.SetActive( object_BuffGroup, isEquip );
        }
    }

    private void SetLevel( int idx )
    {
        var maxLevel = Singleton<ClubLevelUpTBL>.Inst.maxLevel;
        // Scans levels 1 to maxLevel and labels the slot with the first level whose buffSlotCount
        // equals idx. For example, if level 3 is the first with buffSlotCount 2, idx 2 shows level
        // 3. If nothing matches, the label keeps its previous text.
        for( int i = 0; i < maxLevel; ++i )
        {
            var Lvdata = ClubLevelUpTBL.GetData( i + 1 );
            if( Lvdata != null )
            {
                if( idx == Lvdata.buffSlotCount )
                {
                    UIUtil.SetLabel( label_Level, Utility.GetStringFormat( 970249, Lvdata.level ) );
                    break;
                }
            }
        }
    }

    private void SetToggle()
    {
        if (null != toggle)
        {
            toggle.Set(false);
            UIUtil.SetEnable(toggle, !buffSlot.isLock);
        }
    }

    private void SetIcon(int buffID)
    {
        if ( null != texture_BuffIcon)
        {
            UIUtil.SetTexture(texture_BuffIcon, Club.Utility.GetBuffIcon(buffID));
        }

        if (null != uiItem)
        {
            // The icon texture above is still set for buffID 0, but the item widget is left as it
            // was.
            if (buffID == 0) return;
            var bufftda = ClubBuffTBL.GetData(buffID);
            if(bufftda!=null)
            {
                ItemTBLData itemTData = ItemTBL.GetData(bufftda.itemUID);

                if(itemTData !=null)
                {
                    uiItem.SetToolTip(Singleton<ItemToolTip>.Inst);
                    uiItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon42));
                    uiItem.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
                    uiItem.Apply(new ItemUnit(bufftda.itemUID));
                    // Clicking the item icon goes through the same lock check and onAction path as
                    // clicking the row.
                    uiItem.onClick = OnClickAction;
                }
            }
        }
    }
    #endregion

    private void SetTime()
    {
        // The timer runs only for a stored slot whose buff group is active, which in practice
        // means an equipped slot.
        if (buffSlot != null && object_BuffGroup.activeSelf)
        {
            OnTimer();
            OnExpire();
        }
    }

    #region On Time
    private void OnTimer()
    {
        // Shows the two largest units that are both nonzero, otherwise a single unit. Traced: 1
        // day 2 hours shows days and hours. 2 days 0 hours falls through to days only. 0 days 3
        // hours 0 minutes shows hours only. All zeros shows the fixed text 970248.
        if( 1 <= buffSlot.expireTimer.days && 1 <= buffSlot.expireTimer.hours )
        {
            UIUtil.SetLabel( label_Time, string.Format( "{0}{1}", Utility.GetStringFormat( 970085, buffSlot.expireTimer.days ), Utility.GetStringFormat( 970084, buffSlot.expireTimer.hours ) ) );
        }
        else if( 1 <= buffSlot.expireTimer.hours && 1 <= buffSlot.expireTimer.minutes )
        {
            UIUtil.SetLabel( label_Time, string.Format( "{0}{1}", Utility.GetStringFormat( 970084, buffSlot.expireTimer.hours ), Utility.GetStringFormat( 901021, buffSlot.expireTimer.minutes ) ) );
        }
        else if( buffSlot.expireTimer.days < 1 && 1 <= buffSlot.expireTimer.hours )
        {
            UIUtil.SetLabel( label_Time, Utility.GetStringFormat( 970084, buffSlot.expireTimer.hours ) );
        }
        else if( buffSlot.expireTimer.days < 1 && buffSlot.expireTimer.hours < 1 && 1 <= buffSlot.expireTimer.minutes )
        {
            UIUtil.SetLabel( label_Time, Utility.GetStringFormat( 901021, buffSlot.expireTimer.minutes ) );
        }
        else if( 1 <= buffSlot.expireTimer.days )
        {
            UIUtil.SetLabel( label_Time, Utility.GetStringFormat( 970085, buffSlot.expireTimer.days ) );
        }
        else
        {
            UIUtil.SetLabel( label_Time, Utility.GetString( 970248 ) );
        }
    }

    private void OnExpire()
    {
        // Only equipped slots raise expiry. The flag is set before the callback, so the callback
        // fires once even if it takes a frame to react.
        if (buffSlot.isEqiup && buffSlot.expireTimer.isExpire)
        {
            isExpire = true;
            if (null != onExpire)
            {
                onExpire();
            }
        }
    }
    #endregion

    #region On Click
    public void OnClickAction()
    {
        if(null != buffSlot)
        {
            // Locked slots ignore clicks completely: the toggle is not selected and onAction is
            // not called.
            if (buffSlot.isLock) return;

            if ( null != toggle )
            {
                toggle.Set( true );
            }

            if ( null != onAction )
            {
                onAction( buffSlot );
            }
        }
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion
}
