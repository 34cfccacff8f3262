/*
 * Screen manager for the homerun start screen. Init sizes a slot table from the UI enum, activates
 * one prefab per slot, points the lineup and buff panels' callbacks at its own relay methods,
 * hides the buff tooltip, and fills static labels and ticket info. The owning sub-scene assigns
 * the public delegates and calls the Refresh and Update methods. The relay and button methods pass
 * clicks on to those delegates, most after playing a sound, and each pitcher button does nothing
 * when its hand is already selected.
 */
using System.Collections.Generic;
using UnityEngine;
using TeamManage;

public class HomerunStartSceneUI : UIManager
{
    /// <summary>
    /// Slot indexes for Active run from TopInfo at 0 to BuffTooltip at 4; Max (5) is the slot
    /// count, not a panel.
    /// </summary>
    public enum UI
    {
        TopInfo = 0,
        LineupInfo,
        SelectPlayerInfo,
        BuffItemInfo,
        BuffTooltip,

        Max,
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public HomerunTopInfoUI             uiTopInfo { get; private set; }
    public HomerunLineupInfoUI          uiLineupInfo { get; private set; }
    public HomerunSelectPlayerInfoUI    uiSelectPlayerInfo { get; private set; }
    public HomerunBuffItemInfoUI        uiBuffItemInfo { get; private set; }
    public HomerunBuffTooltipUI         uiBuffToolTip { get; private set; }

//--------------------------------------------------------------------------------------------------------------------------------------
    [SerializeField] private UILabel    label_LeftHand;
    [SerializeField] private UILabel    label_RightHand;
    [SerializeField] private UILabel    label_StartGame;
    [SerializeField] private UILabel    label_SelectPitcherDesc;

    //--------------------------------------------------------------------------------------------------------------------------------------
    public                              dgOnUIEvent onClickRosterChange;
    public                              dgOnUIEventArg1 onClickLineupCard;
    public                              dgOnClickBuffItem onClickSelectBuff;
    public                              dgOnUIEvent onClickPitcherRightHand;
    public                              dgOnUIEvent onClickPitcherLeftHand;
    public                              dgOnUIEvent onClickStartGame;
    //--------------------------------------------------------------------------------------------------------------------------------------
    public override void Init()
    {
        // The slot table is sized to UI.Max before any Active call fills an index.
        NewBases((int)UI.Max);
        
        base.Init();
        uiTopInfo = Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("HomerunTopInfoUI"));
        uiLineupInfo = Active<HomerunLineupInfoUI>((int)UI.LineupInfo, new UIResc("HomerunLineupInfoUI"));
        if (uiLineupInfo != null)
        {
            // Lineup taps pass through OnClickLineupCard here and then to whichever handler the
            // scene assigned.
            uiLineupInfo.onClickLineupCard = OnClickLineupCard;
        }

        uiSelectPlayerInfo = Active<HomerunSelectPlayerInfoUI>((int)UI.SelectPlayerInfo, new UIResc("HomerunSelectPlayerInfoUI"));

        uiBuffItemInfo = Active<HomerunBuffItemInfoUI>((int)UI.BuffItemInfo, new UIResc("HomerunBuffItemInfoUI"));
        if (uiBuffItemInfo != null)
        {
            uiBuffItemInfo.onClickSelectBuff = OnClickSelectBuff;
        }

        uiBuffToolTip = Active<HomerunBuffTooltipUI>((int)UI.BuffTooltip, new UIResc("HomerunBuffTooltipUI"));
        if(uiBuffToolTip != null)
        {
            // The tooltip starts hidden and is filled when a buff is tapped.
            uiBuffToolTip.SetActive(false);
        }

        SetDefaultLabel();

        // Ticket info is shown once at Init, and later updates come through SetHomerunTicketInfo.
        SetHomerunTicketInfo();
    }

    public override void Clear()
    {
        base.Clear();
    }
    // ---------------------------------------------------------------------------------------------
    private void SetDefaultLabel()
    {
        UIUtil.SetLabel(label_LeftHand, 914016);
        UIUtil.SetLabel(label_RightHand, 914015);
        UIUtil.SetLabel(label_StartGame, 914018);
        UIUtil.SetLabel(label_SelectPitcherDesc, 914014);
    }

    public void UpdateDateInfo()
    {
        if (uiTopInfo != null)
        {
            uiTopInfo.ApplyDateInfo();
        }
    }

    public void SetHomerunTicketInfo()
    {
        if (uiTopInfo != null)
        {
            uiTopInfo.ApplyTicketInfo();
        }
    }
    public void RefreshTopInfo(HomerunManager homerunMgr)
    {
        if (uiTopInfo != null)
        {
            uiTopInfo.ApplyBaseInfo(homerunMgr);
        }
    }

    public void RefreshPlayerInfo(TeamManage.SetInfo setInfo, List<PlayerBase> pBaseList)
    {
        if (uiLineupInfo != null)
        {
            // The lineup goes first: rebuilding it selects the first player, which can change
            // setInfo.destUID before the selected player panel reads it.
            uiLineupInfo.RefreshLineup(pBaseList);
        }

        if (uiSelectPlayerInfo != null)
        {
            uiSelectPlayerInfo.Apply(setInfo.destUID);
        }
    }

    public void RefreshBuffItemInfo()
    {
        if (uiBuffItemInfo != null)
        {
            uiBuffItemInfo.Apply();
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------------------------------------------

    public void OnClickChargeTicket()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Opens the shop directly, without going through the scene.
        ShopPopUp.Open(3);
    }

    public void OnClickLineupCard(int nUniqueID)
    {
        if (onClickLineupCard != null)
        {
            onClickLineupCard(nUniqueID);
        }
    }

    private void OnClickSelectBuff(int buffID, bool bActive)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The tooltip is filled for the tapped buff before the scene records whether that buff is
        // active.
        if (uiBuffToolTip != null)
        {
            uiBuffToolTip.Apply((BuffItemEffectType)buffID);
        }

        if (onClickSelectBuff != null)
        {
            onClickSelectBuff(buffID, bActive);
        }
    }

    public void OnClickPitcherRightHand()
    {
        // If the manager singleton is missing, the already-selected check is skipped and the click
        // is forwarded anyway.
        HomerunManager homerunMgr = Singleton<HomerunManager>.Inst;
        if (homerunMgr != null)
        {
            Homerun.GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
            // Tapping the hand that is already selected returns before the sound and callback, so
            // repeated taps change nothing.
            if (setInfo.selectPitcherType == Homerun.SelectPitcherType.Right_Hand)
            {
                return;
            }
        }
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickPitcherRightHand != null)
        {
            onClickPitcherRightHand();
        }
    }

    public void OnClickPitcherLeftHand()
    {
        HomerunManager homerunMgr = Singleton<HomerunManager>.Inst;
        if (homerunMgr != null)
        {
            Homerun.GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
            // The left hand follows the same already-selected rule as the right.
            if (setInfo.selectPitcherType == Homerun.SelectPitcherType.Left_Hand)
            {
                return;
            }
        }
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickPitcherLeftHand != null)
        {
            onClickPitcherLeftHand();
        }
    }

    public void OnClickStartGame()
    {
        // Ticket checks happen in the scene's handler, not here.
        if (onClickStartGame != null)
        {
            onClickStartGame();
        }
    }
}
