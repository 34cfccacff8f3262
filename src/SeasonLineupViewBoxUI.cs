/*
 * Shows the user's season lineup from roster A or B, either pitchers or batters, with or without
 * DH. It also lets the player tick players to use condition or stamina recovery items on them.
 * setInfo holds the roster number, lineup type, DH flag and selected players, and every step reads
 * it. Apply picks the roster and fills the team, deck, uniform and toggle panels, then calls
 * RefreshBoxUI. RefreshBoxUI redraws the roster button and toggles, rebuilds the player list
 * through ApplyPlayers, and closes the roster selector. The recovery buttons check owned items and
 * hand the selected IDs and an item unique ID to caller-set callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Unit;

public class SeasonLineupViewBoxUI : UIBase
{
    #region member variable
    /// <summary>
    /// Created in Init, so Init must run before Apply or any handler touches it.
    /// </summary>
    public LineupBoxSetInfo setInfo { get; private set; }

    public dgOnUIEvent onChangeLineup;
    /// <summary>
    /// Receives the selected player unique IDs and the unique ID of the item stack to spend.
    /// </summary>
    public System.Action<List<int>, int> onRecoveryStamina;
    public System.Action<List<int>, int> onRecoveryCondition;
    /// <summary>
    /// Invoked only by the static Refresh, and only while the box is active.
    /// </summary>
    public dgOnUIEvent onRefresh;

    [SerializeField] private UIButton button_Roster;
    [SerializeField] private RosterSelectBoxUI uiRosterSelectBox;
    [SerializeField] private TeamInfoUI unit_TeamInfo;
    [SerializeField] private LineupViewPlayerListUI uiLineupList;
    [SerializeField] private TeamDeckIDsInfoUI uiTeamDeckInfo;
    [SerializeField] private UniformInfoItemUI uiUniformInfo;
    [SerializeField] private UILabel label_MinCondition;
    [SerializeField] private UILabel label_MinStamina;
    [SerializeField] private UILabel label_CouditionItemCount;
    [SerializeField] private UILabel label_StaminaItemCount;
    [SerializeField] private UIButtonEx buttonEx_CouditionEnable;
    [SerializeField] private UIButtonEx buttonEx_StaminaEnable;
    [SerializeField] private GameObject goStaminaRoot;
    [SerializeField] private UIButtonEx buttonEx_MoveChangeLineup;
    public LineupToggleGroupUI uiToggleGroup;

    #endregion

    #region property
    public Roster roster { get; private set; }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    public Match.TeamInfo teamInfo { get; private set; }
    public Season.Team seasonTeam { get; private set; }

    public List<PlayerBase> lstPlayers
    {
        get
        {
            if (null == uiLineupList)
                return null;

            return uiLineupList.lstPlayers;
        }
    }
    #endregion

    #region base override function
    public override void Init()
    {
        base.Init();

        // Built with select type Only and then switched to MultyToggle so several players can be
        // ticked at once; the DH default comes from the user's team number.
        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.Season, false, LineupBoxSetInfo.SelectType.Only);
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.MultyToggle);
        setInfo.SetDHTypeByTeamNo(userBase.TeamNo);

        if (null != uiTeamDeckInfo)
        {
            uiTeamDeckInfo.Init();
        }
        
        if(null != uiUniformInfo)
        {
            uiUniformInfo.Init();
        }

        if(uiToggleGroup != null)
        {
            uiToggleGroup.Init();
        }

        if(null != uiRosterSelectBox)
        {
            uiRosterSelectBox.Init();
            // The roster selector starts closed and is reopened through SetActiveRosterSelectBox.
            uiRosterSelectBox.OnClose();
        }

        if (null != uiLineupList)
        {
            uiLineupList.Init();
            // Card clicks update the selection in setInfo through OnClickPlayer.
            uiLineupList.onClickCard = OnClickPlayer;
        }

        BoxBaseFrameUI frameUI = GetComponent<BoxBaseFrameUI>();
        if (null != frameUI)
        {
            frameUI.SetTitleString(900169);
        }

        SetStaticUI();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_MinConditionDecs", 911183);
        UIUtil.SetLabel(transform, "Label_MinStaminaDecs", 911184);
        UIUtil.SetLabel(transform, "Label_ConditionButton", 911185);
        UIUtil.SetLabel(transform, "Label_StaminaButton", 911186);
        UIUtil.SetButton(buttonEx_MoveChangeLineup, true, 911201);
    }
    #endregion

    /// <summary>최초 초기화 및 로스터 번호 상시 체크.</summary>
    public void Apply(int _rosterNo, Match.TeamInfo _teamInfo, Season.Team _team)
    {
        // The roster number is stored in setInfo first because FindRoster and all later steps read
        // it from there. If no roster is found, the team panels keep their old content, but
        // RefreshBoxUI still runs.
        setInfo.SetRosterNo(_rosterNo);
        teamInfo = _teamInfo;
        seasonTeam = _team;
        roster = rosterMgr.FindRoster(setInfo.rosterNo);

        if (null != roster)
        {
            Manage.Utility.RefreshUniformToRoster(roster);

            if (null != unit_TeamInfo)
            {
                unit_TeamInfo.SetTeamSymbolFromTeamID(userBase.TeamID);
                unit_TeamInfo.SetUserName(userBase.TeamName);
                unit_TeamInfo.SetUserNation(userBase.nNation, true);
            }

            if(null != uiTeamDeckInfo)
            {
                uiTeamDeckInfo.Apply(roster.teamDeckIDs);
            }

            if(null != uiUniformInfo)
            {
                uiUniformInfo.Apply(userBase.TeamID, roster.uniformItemID);
            }

            uiToggleGroup.Apply(setInfo);
        }

        RefreshBoxUI();
    }

    /// <summary>
    /// Clears the selection on every rebuild, so switching roster, lineup type or DH drops all
    /// ticks.
    /// </summary>
    public void ApplyPlayers(Match.TeamInfo _teamInfo, Season.Team _team)
    {
        setInfo.SelPlayersClear();
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (null != roster)
        {
            List<PlayerBase> lstSetPlayers;
            // Pitcher view takes lineup pitchers. Batter view takes all lineup batters with DH,
            // and without DH the batters for setInfo.starterNo.
            if (setInfo.isPitcherType)
            {
                lstSetPlayers = roster.GetLineupPitchers();
            }
            else
            {
                if (setInfo.isDH)
                {
                    lstSetPlayers = roster.GetLineupBatters();
                }
                else
                {
                    lstSetPlayers = roster.GetLineupBatters(setInfo.starterNo);
                }
            }

            SetInfo(lstSetPlayers);
            SetItemCount();
            // Stamina controls are shown only in the pitcher view.
            SetActiveStaminaRoot(setInfo.isPitcherType);
            SetEnableButtonEx();
            uiLineupList.Apply(setInfo, lstSetPlayers, _team, true);
            uiLineupList.SetSelectActive(setInfo);
        }
    }


    #region local function
    private void RefreshBoxUI()
    {
        SetRosterButton(setInfo);
        SetToggleGroup(setInfo);
        // Rebuilds with the teamInfo and seasonTeam stored by the last Apply.
        ApplyPlayers(teamInfo, seasonTeam);

        UIUtil.SetActive(uiRosterSelectBox, false);
    }

    /// <summary>
    /// Roster 1 maps to "A" and every other number, including 0, maps to "B".
    /// </summary>
    private string GetRosterName(int _rosterNo)
    {
        if (_rosterNo == 1) return "A";
        else return "B";
    }

    private void SetRosterButton(LineupBoxSetInfo _setInfo)
    {
        UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, GetRosterName(_setInfo.rosterNo)));
    }

    private void SetToggleGroup(LineupBoxSetInfo _setInfo)
    {
        if (uiToggleGroup != null)
        {
            uiToggleGroup.Apply(_setInfo);
        }
    }

    private void SetInfo(List<PlayerBase> lstPlayers)
    {
        if (null != lstPlayers)
        {
            int maxCount = 0, maxStamina = 0;
            foreach (PlayerBase player in lstPlayers)
            {
                // Counts players below Normal condition and players at or below half stamina; for
                // example, stamina rates 0.4, 0.5 and 0.8 give 2. The labels are left unchanged
                // for a null list.
                if (player.condition < ConditionState.Normal) maxCount++;
                if (player.staminaRate <= 0.5f) maxStamina++;
            }

            UIUtil.SetLabel(label_MinCondition, Manage.Utility.GetStringFormat(911181, maxCount));
            UIUtil.SetLabel(label_MinStamina, Manage.Utility.GetStringFormat(911182, maxStamina));
        }
    }

    private void SetItemCount()
    {
        int myItemCount;

        myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
        // The shown count is capped at 99, so owning 150 items shows 99.
        UIUtil.SetLabel(label_StaminaItemCount, Mathf.Min(99, myItemCount).ToString());

        myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
        UIUtil.SetLabel(label_CouditionItemCount, Mathf.Min(99, myItemCount).ToString());
    }

    private void SetEnableButtonEx()
    {
        int myItemCount;

        myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
        // Each button is enabled only when at least one matching item is owned; the click handlers
        // check the count again.
        UIUtil.SetButtonEnable(buttonEx_CouditionEnable, 0 < myItemCount);

        myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
        UIUtil.SetButtonEnable(buttonEx_StaminaEnable, 0 < myItemCount);
    }

    private void SetActiveStaminaRoot(bool bActive)
    {
        UIUtil.SetActive(goStaminaRoot, bActive);
    }
    #endregion

    #region event handler

    private void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
    {
        // Picking the current type returns early without a redraw.
        if (setInfo.lineupType == type) return;
        setInfo.SetLineupType(type);
        if (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)
        {
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.MultyToggle);
        }
        else
        {
            setInfo.SetSelectType(LineupBoxSetInfo.SelectType.MultyToggle);
        }

        RefreshBoxUI();
    }

    private void OnChange_DH(bool bDHo)
    {
        // Picking the current DH state returns early without a redraw.
        if (setInfo.isDH == bDHo) return;
        setInfo.SetDHType(bDHo);
        RefreshBoxUI();
    }

    private void OnClickPlayer(int uID)
    {
        // Passes the clicked ID to setInfo, then redraws the selection marks from setInfo.
        setInfo.SetPlayer(uID);
        uiLineupList.SetSelectActive(setInfo);
    }

    #endregion

    public void OnClose()
    {
        // Sends the Season_LineupView_Close refresh before hiding, so its listeners run while the
        // box is still active.
        RefreshUI.Action(RefreshType.Season_LineupView_Close);
        SetActive(false);
    }

    public void OnClickRoster()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if(null != uiRosterSelectBox)
        {
            SetActiveRosterSelectBox(true);
        }
    }

    public void OnClick_RosterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != uiRosterSelectBox)
        {
            SetActiveRosterSelectBox(true);
        }
    }

    public void OnClick_SelectRoster(int _rosterNo)
    {
        if (null != uiRosterSelectBox)
        {
            uiRosterSelectBox.SetActive(false);
        }

        // The selector closes even when the current roster is picked again, but then nothing is
        // re-applied.
        if (setInfo.rosterNo == _rosterNo)
            return;

        Apply(_rosterNo, teamInfo, seasonTeam);
    }

    private void SetActiveRosterSelectBox(bool bActive)
    {
        if(null != uiRosterSelectBox)
        {
            // Re-initialized and re-applied on each opening, so it marks the current roster and
            // the select callback is bound again.
            uiRosterSelectBox.Init();
            uiRosterSelectBox.Apply(setInfo.rosterNo);
            uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
            uiRosterSelectBox.SetActive(bActive);
        }
    }

    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Pitcher);
    }

    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_Lineup(LineupBoxSetInfo.LineupType.Batter);
    }

    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(true);
    }

    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        OnChange_DH(false);
    }

    public void OnClickMoveChangeLineup()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onChangeLineup != null)
        {
            onChangeLineup();
        }
    }

    public void OnClickConditionUp()
    {
        int myItemCount;
        myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
        // The item count is checked before any sound plays; with none owned, a timed message shows
        // for 1.5 seconds and the method returns.
        if(0 >=myItemCount)
        {
            MessageUI.Active(911187, 1.5f);
            return;
        }
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != setInfo.selPlayers && 0 < setInfo.selPlayers.Count)
        {
            if (null != onRecoveryCondition)
            {
                List<ItemData> itemData = null;
                // Only the first gathered entry's stack count is compared with the selection, so
                // three selected players against a first stack of 2 shows the message instead.
                // Nothing happens when no player is selected or the callback is unset.
                if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(10, out itemData) &&
                    setInfo.selPlayers.Count <= itemData[0].nStackCount)
                {
                    onRecoveryCondition(setInfo.selPlayers, itemData[0].nUniqueID);
                }
                else
                {
                    MessageUI.Active(911187, 1.5f);
                }            
            }
        }
    }

    public void OnClickStaminaUp()
    {
        int myItemCount;
        myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
        if (0 >= myItemCount)
        {
            MessageUI.Active(911188, 1.5f);
            return;
        }
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != setInfo.selPlayers && 0 < setInfo.selPlayers.Count)
        {
            if (null != onRecoveryStamina)
            {
                List<ItemData> itemData = null;
                // Same flow as the condition button, using the stamina category and its own
                // message.
                if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(11, out itemData) &&
                    setInfo.selPlayers.Count <= itemData[0].nStackCount)
                {
                    onRecoveryStamina(setInfo.selPlayers, itemData[0].nUniqueID);
                }
                else
                {
                    MessageUI.Active(911188, 1.5f);
                }
            }
        }
    }

    #region static function
    /// <summary>
    /// Activates the box through MainUI and then applies the roster and team data.
    /// </summary>
    public static SeasonLineupViewBoxUI Open(int _rosterNo, Match.TeamInfo _teamInfo, Season.Team _team)
    {
        SeasonLineupViewBoxUI ui = MainUI.ActiveUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBox, new UIResc("BoxUI/SeasonLineupViewBoxUI"), true);
        if (ui != null)
        {
            ui.Apply(_rosterNo, _teamInfo, _team);
        }

        return ui;
    }

    /// <summary>
    /// Runs onRefresh and returns the box only when it exists and is active; otherwise it returns
    /// null.
    /// </summary>
    public static SeasonLineupViewBoxUI Refresh()
    {
        SeasonLineupViewBoxUI ui = MainUI.GetUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBox);
        if (null != ui && ui.isActive)
        {
            if(ui.onRefresh != null)
            {
                ui.onRefresh();
            }
            return ui;
        }        
        return null;
    }
    #endregion
}
