/*
 * List entry for one turn-versus match against another team. Apply stores the MatchInfo and, by
 * bPlay, shows either the in-progress group or the finished history group. The in-progress group
 * has the inning, scores, state, play/push buttons and next reward; the history group has the
 * final score and result icon. The three Action fields are assigned by the owner and invoked by
 * the click handlers with the stored info. While it is not the player's turn, Update re-runs the
 * button setup each frame once the push window opens. Update reads info directly, so Apply with a
 * non-null match is expected first.
 */
using UnityEngine;

public class TurnVersusMatchItemUI : UIDragScrollView
{
    public System.Action<TurnVersus.MatchInfo> OnPlay = null;
    public System.Action<TurnVersus.MatchInfo> OnInfo = null;
    public System.Action<TurnVersus.MatchInfo> OnPush = null;

    #region SERIALIZED_FIELD

    [SerializeField] private Unit.StringUIs stringUIs;

    [SerializeField] private UITexture texture_TeamEmblem = null;
    [SerializeField] private UISprite sprite_Nation;
    [SerializeField] private UILabel label_TeamName = null;
    [SerializeField] private UILabel label_TurnRewardValue = null;

    [SerializeField] private GameObject go_MatchGroup = null;
    [SerializeField] private UILabel label_AwayScore = null;
    [SerializeField] private UILabel label_HomeScore = null;
    [SerializeField] private UILabel label_MatchInning = null;
    [SerializeField] private UISprite sprite_TopInning = null;
    [SerializeField] private UISprite sprite_BotInning = null;

    [SerializeField] private UILabel Label_MatchState = null;
    [SerializeField] private ToolTip tooltip_MatchState;

    [SerializeField] private UIButton button_Play = null;
    [SerializeField] private UIButton button_Push = null;

    [SerializeField] private GameObject go_HistoryGroup = null;
    [SerializeField] private UILabel label_HistoryScore = null;
    [SerializeField] private UISprite sprite_AwayTeam = null;
    [SerializeField] private UISprite sprite_HomeTeam = null;
    [SerializeField] private UISprite sprite_ResultImage = null;

    #endregion

    private TurnVersus.MatchInfo info;

    /// <summary>
    /// The threshold is read from the define table on every access and compared with the push
    /// timer's remaining seconds.
    /// </summary>
    private float pushActivateTime { get { return TurnVersusDefineTBL.GetData(TurnVersusDefineTBL.Type.Push_Activation_Time); } }
    private bool isPushActivate { get { return GetIsPushAcivate(); } }



    #region UNITY_CALLBACK

    public void Awake()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 915062); // 보상
        Unit.StringUIs.SetLabel(stringUIs, 1, 915013); // 순위상승
        Unit.StringUIs.SetLabel(stringUIs, 2, 915007); // 순위하락
    }

    private void Update()
    {
        if (!info.isMyTurn)
        {
            // This re-applies the buttons every frame while the window is open, so the push button
            // turns enabled once the timer crosses the threshold and reflects isPushed changes.
            if (isPushActivate)
                SetItemButton();
        }
    }

    #endregion

    public void Apply(TurnVersus.MatchInfo _info, bool bPlay)
    {
        // A null match is ignored, and the previously stored info and display stay in place.
        if (_info == null)
            return;

        info = _info;

        SetTeamInfo(bPlay);
        SetMatchInfo(bPlay);
    }


    private void SetTeamInfo(bool isPlay)
    {
        if (Config.isMLB)
        {
            Manage.Utility.SetNationIcon(sprite_Nation, info.countryCode, true);
        }
        else
        {
            sprite_Nation.gameObject.SetActive(false);
        }

        TeamListData teamData = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO(info.otherTeamID));
        if (teamData != null)
        {
            UIUtil.SetTexture(texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(teamData.teamLogo_Temp02));
        }

        UIUtil.SetLabel(label_TeamName, info.otherTeamName);

        string strReward = "-";
        if (isPlay)
        {
            // The reward shown is for the inning the player plays next: the current inning on the
            // player's turn, otherwise the next one. Inning 4 while waiting shows inning 5's
            // reward.
            TurnVersusInningResultItem resultItem = TurnVersusInningResultItemTBL.GetData(info.isMyTurn ? info.inning : (info.inning + 1));
            if (resultItem != null)
            {
                // Gold takes priority whenever RewardGold is positive; otherwise the table's item
                // and amount are named.
                if (0 < resultItem.RewardGold)
                {
                    int item_id = Manage.App.Utility.GetDefaultGoldItemID();

                    ItemUnit item = new ItemUnit(item_id, resultItem.RewardGold);

                    strReward = Manage.Utility.GetItemName(item);
                }
                else
                {
                    strReward = Manage.Utility.GetItemName(new ItemUnit(resultItem.RewardItem, resultItem.RewardItemValue));
                }
            }
        }

        // "-" remains when not in play mode or when no table row exists; the label is visible only
        // in play mode.
        UIUtil.SetLabel(label_TurnRewardValue, strReward);

        UIUtil.SetActive(label_TurnRewardValue, isPlay);
    }

    private void SetMatchInfo(bool isPlay)
    {
        SetMatchGroup(isPlay);
        SetHistoryGroup(!isPlay);
    }

    private void SetMatchGroup(bool isActive)
    {
        UIUtil.SetActive(go_MatchGroup, isActive);
        if (!isActive)
            return;

        SetInningInfo();

        // away 기준으로 user team 판단.
        bool isHomeScore = TurnVersus.Utility.IsMyHome(info.awayUserIDx, info.homeUserIDx);

        // Only the user team's score shows its star marker; IsMyHome decides whether that is the
        // home or the away score.
        SetScore(label_AwayScore, info.awayTeamScore, !isHomeScore ? true : false);
        SetScore(label_HomeScore, info.homeTeamScore, !isHomeScore ? false : true);

        SetMatchState();

        SetItemButton();
    }

    private void SetItemButton()
    {
        UIUtil.SetActive(button_Play, info.isMyTurn);
        UIUtil.SetActive(button_Push, !info.isMyTurn);

        // The push button exists only on the opponent's turn. Inside the activation window it is
        // enabled until the match is pushed, with text 915087. Before the window it is disabled,
        // with text 915004.
        if (button_Push.gameObject.activeSelf)
        {
            if (isPushActivate)
            {
                UIUtil.SetButton(button_Push, !info.isPushed, Manage.Utility.GetString(915087));
            }
            else
            {
                UIUtil.SetButton(button_Push, false, Manage.Utility.GetString(915004));
            }
        }
    }

    private void SetScore(UILabel ui, int score, bool isUserTeam)
    {
        UIUtil.SetLabel(ui, score);
        // The star is the first UISprite found under the score label; labels without one just get
        // the score.
        UISprite SPO_Star = GameObjectUtil.FindChildInComponent<UISprite>(ui.transform);
        if (SPO_Star != null)
        {
            UIUtil.SetActive(SPO_Star, isUserTeam);
        }
    }

    private void SetInningInfo()
    {
        UIUtil.SetLabel(label_MatchInning, info.inning.ToString());
        // The current half-inning's marker gets Color_07 and the other gets Color_09.
        UIUtil.SetColor(sprite_TopInning, (info.inningType != Match.InningType.Top) ? CustomColor.Color_09 : CustomColor.Color_07);
        UIUtil.SetColor(sprite_BotInning, (info.inningType != Match.InningType.Bottom) ? CustomColor.Color_09 : CustomColor.Color_07);
    }

    private void SetMatchState()
    {
        string strState = string.Empty;
        string strTooltip = string.Empty;

        // With no state string, both the label and the tooltip are hidden.
        if(!TurnVersus.Utility.GetStringByMatchState(info, out strState, out strTooltip) )
        {
            UIUtil.SetActive(Label_MatchState, false);
            UIUtil.SetActive(tooltip_MatchState, false);
        }
        else
        {
            UIUtil.SetActive(Label_MatchState, true);
            UIUtil.SetLabel(Label_MatchState, strState);

            if (tooltip_MatchState != null)
            {
                UIUtil.SetActive(tooltip_MatchState, info != null);
                tooltip_MatchState.SetString(strTooltip);
            }
        }
    }

    private void SetHistoryGroup(bool isActive)
    {
        UIUtil.SetActive(go_HistoryGroup, isActive);
        if (!isActive)
            return;

        UIUtil.SetLabel(label_HistoryScore, info.awayTeamScore + " : " + info.homeTeamScore);

        // away 기준으로 user team 판단.
        bool isHomeScore = TurnVersus.Utility.IsMyHome(info.awayUserIDx, info.homeUserIDx);
        UIUtil.SetActive(sprite_AwayTeam, !isHomeScore ? true : false);
        UIUtil.SetActive(sprite_HomeTeam, !isHomeScore ? false : true );

        string strResultImageName = string.Empty;
        // The icon depends on whether the player's side scored more. Away 5 : home 3 with the
        // player away gives TV_ICON_001. The same score with the player at home gives TV_ICON_002.
        // Equal scores always give TV_ICON_003.
        if (info.awayTeamScore > info.homeTeamScore)
        {
            strResultImageName = !info.isMyHome ? "TV_ICON_001" : "TV_ICON_002";
        }
        else if (info.awayTeamScore < info.homeTeamScore)
        {
            strResultImageName = !info.isMyHome ? "TV_ICON_002" : "TV_ICON_001";
        }
        else
        {
            strResultImageName = "TV_ICON_003"; // 무승부 카드
        }

        UIUtil.SetSprite(sprite_ResultImage, strResultImageName, true);
    }

    #region INPUT_HANDLER

    /// <summary>
    /// The handlers invoke their delegates without a null check, so the owner must assign all
    /// three.
    /// </summary>
    public void OnClick_Play()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        OnPlay(info);
    }

    public void OnClick_Info()
    {
        OnInfo(info);
    }

    public void OnClick_Push()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        OnPush(info);
    }

    #endregion

    #region UTILITY

    /// <summary>
    /// False without a match. With a threshold of 60 and 45 seconds left it returns true, and with
    /// 61 left it returns false.
    /// </summary>
    private bool GetIsPushAcivate()
    {
        if (info == null) return false;
        return info.pushTimer.totalSeconds <= pushActivateTime ? true : false;
    }

    #endregion
}
