/*
 * Shows roster status for the season screen and passes roster, lineup and recovery actions to
 * outside handlers. Apply and Refresh both redraw the condition and stamina warning counts and the
 * roster button from SeasonManager, and Apply also rebuilds the roster select box in a hidden
 * state. Choosing a roster and the lineup view's recovery requests leave through the public
 * delegates rather than being handled here. A lineup change asks for confirmation and then loads
 * the team management scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonCommonInfoUI : UIBase
{
    // ----------------------------------------------
    // [EventHandler]
    // ----------------------------------------------    
    public dgOnChangePlayRoster onRosterChange;
    /// <summary>
    /// Raised with the list and the single ID that the lineup view box supplies for a stamina
    /// recovery; while null, the request is dropped.
    /// </summary>
    public System.Action<List<int>, int> onRecoveryStamina;
    public System.Action<List<int>, int> onRecoveryCondition;



    // ----------------------------------------------
    // [UI]
    // ----------------------------------------------
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_ConditionInfo;
    [SerializeField]
    private UILabel label_StaminaInfo;    
    [SerializeField]
    private UIButton button_Roster;
    [SerializeField]
    private RosterSelectBoxUI uiRosterSelectBox;



    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    // =============================================
    // 내부 데이터
    // =============================================

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Title, 911013);
    }



    // ----------------------------------------------
    // 외부 요청 처리
    // ----------------------------------------------
    public void Apply()
    {
        SetRosterConditionInfo();
        SetRosterStaminaInfo();
        SetRoster(seasonMgr.playRoster);
        SetRosterSelectBox(false);
    }

    public void Refresh()
    {
        SetRosterConditionInfo();
        SetRosterStaminaInfo();
        SetRoster(seasonMgr.playRoster);
    }

    private void SetRosterConditionInfo()
    {
        int cnt = Season.Utility.GetWarningConditionPlayerCount();
        // During the all-star game or the home run derby, the shown count is forced to zero
        // whatever the utility returned.
        if (seasonMgr.isPlayAllStar || seasonMgr.isPlayHRDerby)
            cnt = 0;

        UIUtil.SetLabel(label_ConditionInfo, Manage.Utility.GetStringFormat(911019, cnt));
    }

    private void SetRosterStaminaInfo()
    {
        int cnt = Season.Utility.GetWarningStaminaPitcherCount();
        if (seasonMgr.isPlayAllStar || seasonMgr.isPlayHRDerby)
            cnt = 0;

        UIUtil.SetLabel(label_StaminaInfo, Manage.Utility.GetStringFormat(911020, cnt));
    }

    public void SetRoster(int roster)
    {
        string str = string.Empty;
        // Roster 1 shows as "A"; any other value, including 0 or 3, shows as "B".
        if (roster == 1)
            str = "A";
        else
            str = "B";

        UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, str));
    }

    private void SetRosterSelectBox(bool bActive)
    {
        if (uiRosterSelectBox != null)
        {
            // The box is reinitialised and re-applied each time it is shown or hidden, so it
            // reflects the current playRoster and gets its select handler assigned again.
            uiRosterSelectBox.Init();
            uiRosterSelectBox.Apply(seasonMgr.playRoster);
            uiRosterSelectBox.onSelectRoster = new dgOnSelectRoster(OnClick_SelectRoster);

            uiRosterSelectBox.SetActive(bActive);
        }
    }

    public void OnClick_RosterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (uiRosterSelectBox != null)
            SetRosterSelectBox(true);
    }

    public void OnClick_SelectRoster(int roster)
    {
        if (uiRosterSelectBox != null)
            uiRosterSelectBox.SetActive(false);

        // Reselecting the active roster only closes the box; onRosterChange is not raised.
        if (seasonMgr.playRoster == roster)
            return;

        // The value passed on is computed from the current playRoster by GetChangeRoster, not
        // taken from the roster argument.
        OnChangePlayRoster(Manage.Utility.GetChangeRoster(seasonMgr.playRoster));
    }

    private void OnChangePlayRoster(int roster)
    {
        if (onRosterChange != null)
            onRosterChange(roster);
    }

    public void OnClick_ChangeLineup()
    {
        // Lineup changes are refused while a match is playing.
        if (seasonMgr.seasonInfo.isMatchPlaying)
        {
            MessageUI.Active(911152);
            return;
        }

        MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(OnChangeLineup), NotiType.Alert, 912097, 912098);
    }

    private void OnChangeLineup(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            WaitingUI.Active(true);

            if (seasonMgr != null)
                AppScene.Load(SceneType.TeamManageScene, seasonMgr.playRoster != 1 ? 2 : 1);

        }
    }

    public void OnLineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The checks run in order: home run derby, then all-star, then a playing match. Each one
        // shows its own message and returns before the view opens.
        if (seasonMgr.isPlayHRDerby)
        {
            MessageUI.Active(911733);
            return;
        }

        if (seasonMgr.isPlayAllStar)
        {
            MessageUI.Active(911809);
            return;
        }

        if (seasonMgr.seasonInfo.isMatchPlaying)
        {
            MessageUI.Active(911152);
            return;
        }

        SeasonLineupViewBoxUI uiView = SeasonLineupViewBoxUI.Open(seasonMgr.playRoster, seasonMgr.matchDataMgr.userTeamInfo, seasonMgr.userTeam);
        if (null != uiView)
        {
            // The view's lineup button goes back through OnClick_ChangeLineup, so the
            // playing-match check and the confirmation apply there too; recovery callbacks are
            // forwarded to this panel's delegates.
            uiView.onChangeLineup = new dgOnUIEvent(OnClick_ChangeLineup);
            uiView.onRecoveryCondition = new System.Action<List<int>, int>(OnRecoveryCondition);
            uiView.onRecoveryStamina = new System.Action<List<int>, int>(OnRecoveryStamina);
        }
    }

    private void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (onRecoveryCondition != null)
            onRecoveryCondition(uIDs, _uID);
    }

    private void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (onRecoveryStamina != null)
            onRecoveryStamina(uIDs, _uID);
    }
}
