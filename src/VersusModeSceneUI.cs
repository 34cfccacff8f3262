/*
 * Screen-level UI for the versus mode. Init builds the top bar, detail panel and rank list, wires
 * their events and the mode tab into this class, and sets fixed labels. Apply redraws the detail
 * panel, rank list and tabs from a VersusMode.SetInfo. User actions leave through the public
 * Action fields, which VersusModeScene binds in Enter, and each is invoked only when set. The
 * friendly, hall-of-fame, in-game-start and ticket buttons play a UI sound first.
 */
using UnityEngine;
using System;

public class VersusModeSceneUI : UIManager
{
    // contents command
    public System.Action<VersusMode.ModeMoveType> onClickMode;
    public System.Action<Match.GameRule, Versus.eInningType> onInningRule;
    public System.Action<IVersusMode> onRosterChange;
    public System.Action onHistory;
    public System.Action onRankHistory;
    public System.Action onInGameStart;

    // property
    public VersusTopbarBoxUI uiTopBarBox { get; private set; }
    public VersusModeInfoUI uiVersusModeInfo { get; private set; }

    // member
    [SerializeField]
    private VersusModeDetailInfoUI uiModeDetailInfo;
    [SerializeField] 
    private VersusModeRankListUI uiModeRankList;
    [SerializeField]
    private ModeTabUI uiModeTab;
    [SerializeField]
    private UIButtonEx buttonEx_InGameStart;

    public enum UI
    {
        TopbarBox,
        ModeDetailInfo,
        ModeRankList,

        Max,
    }

    //constructor

    // method - UI
    public override void Init()
    {
        // NewBases gets 3, the number of UI enum entries before Max, and is called before
        // base.Init runs.
        NewBases(3);
        base.Init();
        {
            // Slot 0 holds the top bar, which uiTopBarBox exposes for the scene's per-frame date
            // and ticket updates.
            uiTopBarBox = Active<VersusTopbarBoxUI>(0, new UIResc("VersusTopbarBox"), null, true);
            if (uiTopBarBox != null)
            {
                uiTopBarBox.Init();
                uiTopBarBox.SetActive(true);
            }

            // The result of Active is not stored. The serialized uiModeDetailInfo is the reference
            // that is initialised and wired below, and the same applies to the rank list.
            Active<VersusModeDetailInfoUI>(1, new UIResc("VersusModeDetailInfoUI"), null, true);
            if (null != uiModeDetailInfo)
            {
                uiModeDetailInfo.Init();
                uiModeDetailInfo.SetActive(true);

                uiModeDetailInfo.onInningRule = OnClickInningRule;
                uiModeDetailInfo.onRosterChange = OnClickRosterChange;
                uiModeDetailInfo.onHistory = OnClickRecordHistory;
            }

            Active<VersusModeRankListUI>(1, new UIResc("VersusModeRankListUI"), null, true);
            if (null != uiModeRankList)
            {
                uiModeRankList.Init();
                uiModeRankList.SetActive(true);

                uiModeRankList.onRankHistory = OnClickRankHistory;
            }

            // uiModeTab is a serializable plain class rather than a component. Its clicks go to
            // OnClickMoveMode and then on to onClickMode.
            if (uiModeTab != null)
            {
                uiModeTab.Init();
                uiModeTab.onClickMode = OnClickMoveMode;
            }

            SetStaticUI();
        }
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_ModeFriendlyName", 913054);
        UIUtil.SetLabel(transform, "Label_ModeHallofFameName", 913055);
        UIUtil.SetButton(buttonEx_InGameStart, true, 912011);
    }
        
    /// <summary>
    /// Redraws the detail info, then the rank list, then the tabs, and each step skips a panel that
    /// is not assigned.
    /// </summary>
    public void Apply(VersusMode.SetInfo setInfo)
    {
        SetModeDetailInfo(setInfo);
        SetModeRankList(setInfo);
        SetModeTab(setInfo);
    }

    public void SetInningRule(VersusMode.SetInfo setInfo)
    {
        // Redraws only the inning toggles from setInfo.vsInfo and needs uiModeDetailInfo to be
        // assigned.
        uiModeDetailInfo.SetInningToggle(setInfo.vsInfo);
    }

    private void SetModeDetailInfo(VersusMode.SetInfo setInfo)
    {
        if (null != uiModeDetailInfo)
        {
            uiModeDetailInfo.Apply(setInfo.vsInfo);
        }
    }

    private void SetModeRankList(VersusMode.SetInfo setInfo)
    {
        if( null != uiModeRankList )
        {
            uiModeRankList.Apply(setInfo);
        }
    }

    private void SetModeTab(VersusMode.SetInfo setInfo)
    {
        if (uiModeTab != null)
        {
            uiModeTab.Apply(setInfo);
        }
    }

    // tab button
    private void OnClickMoveMode( VersusMode.ModeMoveType type )
    {
        if (this.onClickMode != null)
        {            
            this.onClickMode(type);
        }
    }

    // show detail interactive
    private void OnClickInningRule(Match.GameRule rule, Versus.eInningType inning)
    {
        if (this.onInningRule != null)
        {
            this.onInningRule(rule,inning);
        }
    }

    private void OnClickRosterChange(IVersusMode iModes)
    {
        if (this.onRosterChange != null)
        {
            this.onRosterChange(iModes);
        }
    }

    public void OnClickRecordHistory()
    {
        if (this.onHistory != null)
        {
            this.onHistory();
        }
    }

    private void OnClickRankHistory()
    {
        if (this.onRankHistory != null)
        {
            this.onRankHistory();
        }
    }

    /// <summary>
    /// These buttons raise Friendly and HallofFame directly rather than through the tab, and play
    /// the Ok sound even when no listener is set.
    /// </summary>
    public void OnClickMoveFriendly()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (this.onClickMode != null)
        {
            this.onClickMode(VersusMode.ModeMoveType.Friendly);
        }
    }

    public void OnClickMoveHallofFame()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (this.onClickMode != null)
        {
            this.onClickMode(VersusMode.ModeMoveType.HallofFame);
        }
    }

    public void OnClickInGameStart()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (this.onInGameStart != null)
        {
            this.onInGameStart();
        }
    }


    public void OnClickVerusTicket()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Opens the ticket shop directly without passing through the scene.
        ShopPopUp.Open(3, 0);
    }

    /// <summary>
    /// Apply redraws each button for the current mode and also rebinds each button's onClickMode to
    /// this tab, so clicks only reach the screen after an Apply.
    /// </summary>
    [System.Serializable]
    public class ModeTabUI
    {
        public System.Action<VersusMode.ModeMoveType> onClickMode;

        public VersusModeSelectButtonUI[] selectButton;

        public void Init()
        {
            // A null or empty array makes both Init and Apply do nothing.
            if( null != selectButton && 0 < selectButton.Length )
            {
                for (int i = 0; i < selectButton.Length; ++i)
                {
                    selectButton[i].Init();
                }
            }
        }

        public void Apply(VersusMode.SetInfo setInfo)
        {
            if (null != selectButton && 0 < selectButton.Length)
            {
                for (int i = 0; i < selectButton.Length; ++i)
                {
                    selectButton[i].Apply(setInfo.modeType);
                    selectButton[i].onClickMode = OnClickMode;
                }
            }
        }

        private void OnClickMode(VersusMode.ModeMoveType type)
        {
            if (this.onClickMode != null)
            {
                this.onClickMode(type);
            }
        }
    }
}
