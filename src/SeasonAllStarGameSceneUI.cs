/*
 * Shows the all-star team screen. Init registers the title, roster and team-select parts in the
 * base slots, sets fixed labels and hides the root. Apply then shows the root, loads the user's
 * team and writes how many all-stars the user's team holds. After a 0.1 second delay it plays a
 * 2.3 second intro effect. ApplyTeam is the one path that refreshes the title and roster for a
 * team id, and the default, select and change-team handlers all reach it. The start button only
 * forwards to onStartGame, which the owning scene assigns.
 */
using UnityEngine;
using System;
using Manage;
using Season;
using Unit;

public class SeasonAllStarGameSceneUI : UIManager
{
    public enum UI
    {
        TopTitle,
        TeamRosterUI,
        TeamSelectUI,
        Max,
    }
    //------------------------------------------------------------------------------------//
    [SerializeField]
    private GameObject goRoot;

    [SerializeField]
    private MatchTopTitleUI uiTitle;

    [SerializeField]
    private SeasonAllStarTeamRosterUI uiRoster;

    [SerializeField]
    private SeasonAllStarTeamSelectUI uiSelect;

    [SerializeField]
    private StringUIs stringUIs;

    //------------------------------------------------------------------------------------//
    public System.Action onStartGame;
    //------------------------------------------------------------------------------------//
    public override void Init()
    {
        // The base slots are sized by UI.Max, so each enum value below can index them.
        NewBases((int)UI.Max);

        base.Init();

        uiTitle = MakeUI<MatchTopTitleUI>(goRoot, new UIResc("Match/MatchTopTitleUI"));
        Add<UIBase>((int)UI.TopTitle, uiTitle.gameObject);
        Add<UIBase>((int)UI.TeamRosterUI, uiRoster.gameObject);
        Add<UIBase>((int)UI.TeamSelectUI, uiSelect.gameObject);
        if (null != uiSelect)
        {
            uiSelect.onChangeTeam = OnChageTeam;
        }

        StringUIs.SetLabel(stringUIs, (int)StringUIs.UI.Empty, "-");
        StringUIs.SetLabel(stringUIs, (int)StringUIs.UI.TotalStars, (int)Message.SEASON_TEXT_SELECTED_ALLSTAR);
        StringUIs.SetLabel(stringUIs, (int)StringUIs.UI.TeamInfo, (int)Message.SEASON_INFO_ALLSTAR_TEAM);

        UIUtil.SetActive(goRoot, false);
    }

    public override void Clear()
    {
        base.Clear();
    }
    //------------------------------------------------------------------------------------//
    public void Apply(SeasonManager sMgr)
    {
        UIUtil.SetActive(goRoot, true);
        OnDefaultTeam();
        StringUIs.SetLabel(stringUIs, (int)StringUIs.UI.Empty, GetAllStarDesc());
        uiSelect.Apply();

        // A pending intro call from an earlier Apply is cancelled, so only the latest scheduled
        // intro plays.
        CancelInvoke();
        Invoke("OnPlayAllStarFX", 0.1f);
    }

    void OnPlayAllStarFX()
    {
        // OnShowAllStarTeam runs when the effect finishes and makes sure the root is active.
        ImageFxUI.Active(AppResc.fxAllStarIntro, 2.3f, OnShowAllStarTeam);
    }

    void OnShowAllStarTeam()
    {
        UIUtil.SetActive(goRoot, true);
    }
    //------------------------------------------------------------------------------------//
    SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    int seasonLevel { get { return Singleton<SeasonManager>.Inst.seasonLevel; } }

    Season.AllStarFactory asFactory { get { return Singleton<SeasonManager>.Inst.asFactory; } }

    int aTeamID { get { return SeasonAllStarDefine.aTeamID; } }
    int bTeamID { get { return SeasonAllStarDefine.bTeamID; } }
    /// <summary>
    /// Team id currently shown; ApplyTeam compares against it to skip refreshing the same team.
    /// </summary>
    int selTeamID { get; set; }
    //------------------------------------------------------------------------------------//
    private void ApplyTeam(int teamID, bool force = false)
    {
        // Picking the team already shown does nothing unless force is set; OnDefaultTeam forces
        // it, so Apply always refreshes even when the user team is already selected.
        if (selTeamID == teamID && !force) return;

        selTeamID = teamID;
        uiTitle.ApplyMainTitle(Manage.Utility.GetString(911810), null);
        uiTitle.ApplySubTitle(GetTeamName(selTeamID), GetSeasonLevel());

        // Any id other than aTeamID shows the bTeam roster.
        uiRoster.Apply(selTeamID == aTeamID ? asFactory.aTeam : asFactory.bTeam, seasonMgr.matchDataMgr.teamMgr);
    }

    private string GetTeamName(int teamID)
    {
        // Any id other than aTeamID gets the second team-name string.
        return Manage.Utility.GetString((int)(teamID == aTeamID ? Message.IL_OB_A_TEAMNAME : Message.IL_OB_P_TEAMNAME));
    }

    private string GetSeasonLevel()
    {
        // "-" stays when no difficulty data exists for the season level.
        string levelString = "-";
        SeasonSettingDifficult level = Season.Utility.GetSeasonDifficultData(seasonLevel);
        if (level != null)
        {
            levelString = Manage.Utility.GetString(level.nameStringID);
        }

        return Manage.Utility.GetStringFormat((int)Message.SEASON_FORM_SEASON_LEVEL, levelString);
    }

    private string GetAllStarDesc()
    {
        int count = 0;
        foreach (var item in asFactory.userTeam.players)
        {
            // Counts players whose uniqueID is positive and differs from their playerID; for
            // example, three such players give the formatted text with "3", and none gives the
            // empty-team message.
            if (0 < item.uniqueID && item.uniqueID != item.playerID)
            {
                count++;
            }
        }

        if (0 < count)
        {
            return Manage.Utility.GetStringFormat((int)Message.SEASON_FORM_ALLSTAR_TEAM, count.ToString());
        }
        else
        {
            return Manage.Utility.GetString((int)Message.SEASON_INFO_NULL_ALLSTAR_TEAM);
        }
    }

    //------------------------------------------------------------------------------------//
    public void OnDefaultTeam()
    {
        ApplyTeam(asFactory.userTeamID, true);
    }

    public void OnSelectedTeam(int teamID)
    {
        ApplyTeam(teamID);
    }

    public void OnChageTeam()
    {
        // From aTeamID it switches to bTeamID; from any other id it switches to aTeamID.
        ApplyTeam(selTeamID == aTeamID ? bTeamID : aTeamID);
    }

    public void OnViewLineup()
    {
        // The preview opens only when the team manager has a team for the shown id; otherwise
        // nothing happens, not even a sound.
        Match.TeamInfo team = seasonMgr.matchDataMgr.teamMgr.GetTeam(selTeamID);
        if (team != null)
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            SeasonAllStarTeamPreviewBoxUI.Open(team, true);
        }
    }

    public void OnStartGame()
    {
        if (onStartGame != null)
        {
            onStartGame();
        }
    }
}
