/*
 * Root MonoBehaviour of the season screen. Start registers it with AppScene, then builds the
 * protocol, the sub-scene state manager and the UI in that order. AdjustScene then picks the first
 * sub-scene from the status held by the SeasonManager singleton. Every frame is forwarded to the
 * state manager, and back presses go to the current sub-scene. The other public methods are entry
 * points that sub-scenes and message boxes call: advancing rounds and series, starting matches or
 * the home run derby (either by loading the game scene or by switching to a quick-play sub-scene),
 * skipping the all-star break, requesting recharters and listing other teams' results. OnDestroy
 * tears down the protocol, the manager and the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;
using Season;
using Manage;

public partial class SeasonScene : MonoBehaviour, IScene
{
    /// <summary>
    /// These three are set in Initialize and set back to null in Destroy. Sub-scenes read them
    /// through this scene.
    /// </summary>
    public SeasonSceneProtocol sceneProtocol { get; private set; }
    public SeasonSceneUI sceneUI { get; private set; }
    public SeasonSceneManager sceneMgr { get; private set; }

    /// <summary>
    /// These accessors fetch the singletons on every access and store nothing.
    /// </summary>
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    public SeasonInfo seasonInfo { get { return seasonMgr.seasonInfo; } }

    private void Start()
    {
        AppScene.Push(this);

        Initialize();
    }

    private void OnDestroy()
    {
        Destroy();
    }

    private void Update()
    {
        // The guard skips the forward whenever no manager exists.
        if (null != sceneMgr) sceneMgr.Update();
    }

    public bool OnBack()
    {
        // Returns false, meaning the back press was not handled, if there is no manager or the
        // current state is not a SeasonSubScene. Otherwise the sub-scene decides.
        if (null == sceneMgr) return false;
        var subScene = sceneMgr.currentObject as SeasonSubScene;
        if (null == subScene) return false;
        return subScene.OnBack();
    }

    public bool OnMove(int subScene)
    {
        // Always returns true and ignores its argument.
        return true;
    }

    private bool Initialize()
    {
        sceneProtocol = new SeasonSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneMgr = new SeasonSceneManager();
        // The manager's Initialize casts the scene back to SeasonScene and registers every
        // sub-scene state.
        sceneMgr.Initialize(this);

        // sceneUI is assigned before AdjustScene, so the first sub-scene entered can already reach
        // the UI.
        sceneUI = MainUI.ActiveUI<SeasonSceneUI>(UI.SeasonScene, new UIResc("Season/SeasonSceneUI"));

        // Sets the maximum innings for season play from the common data table before any match is
        // started.
        Config.OnGameMaxInning(GameCommonTBL.GetData(GameCommonData.Season_GamePlay_MaxInning));

        // Must come after the manager exists, because it calls ChangeState.
        AdjustScene();

        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915054));

        return true;
    }

    private void Destroy()
    {
        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (null != sceneMgr)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        // The UI is cleaned through MainUI only if it was created. The reference itself is just
        // dropped.
        if (null != sceneUI)
        {
            sceneUI = null;

            MainUI.CleanUIs();
        }
    }

    private void AdjustScene()
    {
        // Maps the saved season status to a sub-scene, so that re-entering the screen resumes
        // where play stopped. For None or Create, a season that is not valid is sent to loading
        // with status Load_Info, and a valid one goes to the main scene with status Playing. Every
        // Load_* status resumes loading, and HRDerbyPlaying returns to the main scene. Any other
        // status logs an error and pauses the editor through Debug.Break.
        var status = seasonMgr.status;

        switch (status)
        {
            case SeasonStatus.None:
            case SeasonStatus.Create:
                if (false == seasonMgr.isValid)
                {
                    seasonMgr.OnStatus(SeasonStatus.Load_Info);
                    sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad);
                }
                else
                {
                    seasonMgr.OnStatus(SeasonStatus.Playing);
                    sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
                }
                break;
            case SeasonStatus.Playing:
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
                break;
            case SeasonStatus.Result:
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult);
                break;
            case SeasonStatus.Load_Info:
            case SeasonStatus.Load_MyRecord:
            case SeasonStatus.Load_AIRecord:
            case SeasonStatus.Load_Schedule:
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad);
                break;
            case SeasonStatus.MatchFinish:
                sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish);
                break;
            case SeasonStatus.MatchResult:
            case SeasonStatus.MatchResultEx:
                sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult);
                break;
            case SeasonStatus.HRDerbyPlaying:
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
                break;
            case SeasonStatus.HRDerbyFinish:
                sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish);
                break;
            case SeasonStatus.HRDerbyResult:
                sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyResult);
                break;
            default:
                {
                    Debug.LogErrorFormat("[SEASON] status({0}) none!!", seasonMgr.status);
                    Debug.Break();
                }
                break;
        }
    }

    /// <summary>
    /// Moves play forward after a round or a series. Without isReset, a PennantResult series only
    /// returns to the main scene. With isReset, each handled transition first calls Reset with the
    /// next series and round. Example: seriesType PennantRace with next PennantResult resets to
    /// PennantResult, marks the PennantRace mission as newly cleared, shows the main scene and
    /// returns. Cases that do not return fall through to the postseason schedule check and then to
    /// ApplyNextRound.
    /// </summary>
    public void OnNextRound(bool isReset = false)
    {
        // A finished series result always ends the season, before any refresh happens.
        if (SeasonSeries.SeriesResult == seasonMgr.seriesType)
        {
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonFinish);
            return;
        }

        // Values above PostSeason_S are only logged, and execution continues.
        if (SeasonSeries.PostSeason_S < seasonMgr.seriesType)
        {
            Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", seasonMgr.seriesType);
            Debug.Break();
        }

        // Missions and award players are refreshed before any branch, so every path below sees
        // current data.
        seasonMgr.RefreshMissionInfo();
        seasonMgr.RefreshAwardPlayers();

        if (false == isReset)
        {
            if (SeasonSeries.PennantResult == seasonInfo.seriesType)
            {
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
                return;
            }
        }
        else
        {
            if (SeasonSeries.PennantRace == seasonInfo.seriesType
            && SeasonSeries.PennantResult == seasonInfo.nextSeriesType)
            {
                seasonMgr.Reset(seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting);
                seasonMgr.missionMgr.NewMissionClear(SeasonMissionType.PennantRace);
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
                return;
            }

            if (SeasonSeries.PennantResult == seasonInfo.seriesType)
            {
                seasonMgr.Reset(seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting);
                if (true == seasonInfo.isHasPostSeason)
                {
                    // Only the request is sent here. The method returns right after, without
                    // changing state.
                    sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
                }
                else
                {
                    // After Reset the series is expected to be SeasonResult. If it is not, the
                    // error is logged and the editor paused, but the season still moves to
                    // SeasonFinish.
                    if (SeasonSeries.SeasonResult != seasonInfo.seriesType)
                    {
                        Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", seasonInfo.seriesType);
                        Debug.Break();
                    }

                    sceneMgr.ChangeState(SeasonSubScene.Type.SeasonFinish);
                }
                return;
            }

            if (SeasonSeries.SeriesResult == seasonInfo.nextSeriesType)
            {
                seasonMgr.Reset(seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting);
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonFinish);
				return;
            }

            // The postseason steps are separate ifs with no return. Each one compares seasonInfo
            // again after the previous Reset may have changed it.
            if (SeasonSeries.PostSeason_C == seasonInfo.seriesType && SeasonSeries.PostSeason_B == seasonInfo.nextSeriesType)
            {
                seasonMgr.Reset(seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting);
                if (false == seasonInfo.isHasPostSeason)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                seasonMgr.ApplyNextSeries(SeasonSeries.PostSeason_B);
            }

            if (SeasonSeries.PostSeason_B == seasonInfo.seriesType && SeasonSeries.PostSeason_A == seasonInfo.nextSeriesType)
            {
                seasonMgr.Reset(seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting);
                if (false == seasonInfo.isHasPostSeason)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                seasonMgr.ApplyNextSeries(SeasonSeries.PostSeason_A);
            }

            if (SeasonSeries.PostSeason_A == seasonInfo.seriesType && SeasonSeries.PostSeason_S == seasonInfo.nextSeriesType)
            {
                seasonMgr.Reset(seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting);
                if (false == seasonInfo.isHasPostSeason)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                seasonMgr.ApplyNextSeries(SeasonSeries.PostSeason_S);
            }
            else
            {
                seasonMgr.Reset(seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting);
            }
        }

        // In the postseason, the series ends for the user if there is no schedule, if it is not a
        // user match, or if the schedule says the series ends while postSeason does not.
        if (false == seasonMgr.isPennantRace)
        {
            var postSeasonSchedule = seasonMgr.postSeason.FindScheduleByUserMatch(seasonMgr.seriesType);
            if (null == postSeasonSchedule || false == postSeasonSchedule.isUserMatch
                || postSeasonSchedule.isSeriesEnding == true && false == seasonMgr.postSeason.IsSeriesEnding(seasonMgr.seriesType))
            {
                sceneMgr.ChangeState(SeasonSubScene.Type.SeriesFinish);
                return;
            }
        }

        if (seasonMgr.ApplyNextRound())
        {
            seasonMgr.OnStatus(SeasonStatus.Playing);
            // true is passed on to ChangeState together with the main scene.
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
        }
        else
        {
            Debug.LogError("!!!--ERROR--!!!");   
            Debug.Break();
        }
    }

    /// <summary>
    /// The status becomes Playing before the scene switch, so AdjustScene on return maps it back to
    /// the main scene.
    /// </summary>
    public void OnMatchStart()
    {
        seasonMgr.OnStatus(SeasonStatus.Playing);
        seasonMgr.OnMatchStatus(SeasonMatchStatus.Playing);

        GameData.OnMatchMode(GameMode.Season);
        // The module type is derived from the current play type before the game scene is loaded.
        seasonMgr.matchDataMgr.SetModuleType(Season.Utility.GetModuleType(seasonMgr.matchDataMgr.playType));
        if (false == seasonMgr.isQuickPlay)
        {
            AppScene.Load(SceneType.GamePlayScene);

            AppSound.StopBGMSound();
        }
        else
        {
            // Quick play shows message 911177 for SeasonAutoStartDelay seconds, then calls
            // OnMatchQuick to run the match as a simulation sub-scene.
            MessageUI.Active(911177, SystemDefine.SeasonAutoStartDelay, true, false, OnMatchQuick);
        }
    }

    public void OnMatchQuick()
    {
        sceneMgr.ChangeState(SeasonSubScene.Type.MatchSimul);
    }

    public void OnHRDerbyOpen()
    {
        SeasonHRDerbyStartBoxUI.Open(OnHRDerbyStart);
    }

    /// <summary>
    /// Callback for the derby start box. Any answer other than Ok is ignored. A waiting derby
    /// starts locally, a derby already playing is reloaded through a server request, and any other
    /// state fails an assert.
    /// </summary>
    public void OnHRDerbyStart(MsgID id)
    {
        if (MsgID.Ok != id) return;

        if (seasonMgr.hrDerbyMgr.info.isWaiting)
        {
            OnHRDerbyStart();
        }
        else if (seasonMgr.hrDerbyMgr.info.isPlaying)
        {
            sceneProtocol.OnSend_R_SEASON_HRDERBY_LOAD();
        }
        else 
        {
            App.Utility.Assert(false);
        }
    }

    public void OnHRDerbyStart()
    {
        seasonMgr.OnStatus(SeasonStatus.HRDerbyPlaying);

        GameData.OnMatchMode(GameMode.Season);
        seasonMgr.matchDataMgr.SetModuleType(PlayModuleType.HomerunDerby);
        if (false == seasonMgr.isQuickHRDerby)
        {
            // The derby manager prepares the match data before the game scene loads.
            seasonMgr.hrDerbyMgr.OnHRDerbyStart(seasonMgr.matchDataMgr, seasonMgr.seasonInfo);
            AppScene.Load(SceneType.GamePlayScene);
            AppSound.StopBGMSound();
        }
        else
        {
            // OnHRDerbyQuick sets HRDerbyPlaying again and switches to the simulation sub-scene.
            OnHRDerbyQuick();
        }
    }

    public void OnHRDerbyQuick()
    {
        seasonMgr.OnStatus(SeasonStatus.HRDerbyPlaying);
        sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbySimul);
    }

    public void OnAllStarBreak()
    {
        // Message 911805 is shown for 3 seconds while the skip is sent.
        MessageUI.Active(911805, 3.0f, true, false);
        
        sceneProtocol.OnSend_N_SEASON_ALLSTAR_SKIP();

        // The round advances locally. The result of ApplyNextRound is not checked here, unlike in
        // OnNextRound.
        seasonMgr.ApplyNextRound();
        sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
    }

    public void OnSendPlayerRecharter(List<int> uIDs)
    {
        // An empty list shows alert 911330 and sends nothing.
        if (0 >= uIDs.Count)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911330);
            return;
        }

        foreach (var uid in uIDs)
        {
            // Cards that cannot be found are skipped. Any card already at max recharter stops the
            // whole request with alert 911329.
            var player = Manage.Utility.FindPlayerCard(uid);
            if (null != player && player.isMaxRecharter)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911329);
                return;
            }
        }

        sceneProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }

    public void OnOpenMatchesResultBox()
    {
        // Collects the finished results of other teams' matches in the current round, keeping only
        // those whose home team is in the user's league. Example: 3 finished non-user matches, 2
        // with a home team in the user's league, give a box with 2 rows.
        int userTeamLeague = seasonMgr.userTeamLeague;

        var lstRecord = new System.Collections.Generic.List<SeasonMatchOtherRecordBoxUI.Result>();
        Season.MatchPlaying playing = seasonMgr.GetMatchPlaying();
        if (null != playing)
        {
            foreach (var match in playing.roundMatches)
            {
                if (false == match.isUserMatch && match.IsExitsResult())
                {
                    SeasonMatchOtherRecordBoxUI.Result result = new SeasonMatchOtherRecordBoxUI.Result();

                    result.awayTeamNo = Manage.Utility.GetTeamNoFromTeamID(match.awayTeamID);
                    result.homeTeamNo = Manage.Utility.GetTeamNoFromTeamID(match.homeTeamID);
                    result.awayScore = match.matchResult.awayScore;
                    result.homeScore = match.matchResult.homeScore;
                    result.winPitcherID = match.matchResult.winPitcherUID;
                    result.losePitcherID = match.matchResult.losePitcherUID;

                    TeamGroupData teamGroupData = Manage.Utility.GetTeamGroupData(result.homeTeamNo);
                    if (userTeamLeague == teamGroupData.teamLeague)
                    {
                        lstRecord.Add(result);
                    }
                }
            }
        }

        // The box opens only when at least one result qualifies.
        if (0 < lstRecord.Count)
        {
            var uiBox = SeasonMatchOtherRecordBoxUI.Open(lstRecord, seasonMgr.roundNumber);
            if (null != uiBox)
            {
            }
        }
    }

    /// <summary>
    /// Ok requests the season list. Any other answer returns to the main menu.
    /// </summary>
    public void OnNextSeason(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            sceneProtocol.OnSend_R_SEASON_LIST();
        }
        else
        {
            AppScene.Load(SceneType.MainMenuScene);
        }
    }
}
