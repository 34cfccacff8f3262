/*
 * Sub-scene state that closes out a season on entry, choosing its path by SeasonManager's series
 * type. SeasonResult shows a message above level 1 and switches to the SeasonResult state. Each
 * other listed series shows a message and then simulates whatever post-season series remain,
 * PostSeason_C through PostSeason_S, round by round in SeasonManager. After that it awards the
 * final series MVP, resets to SeriesResult and sends the post-season reward request.
 */
using UnityEngine;


public class SeasonFinishScene : SeasonSubScene
{
    public SeasonFinishScene(
        SeasonScene root)
        :
        base(root, SeasonSubScene.Type.SeasonFinish)
    {
    }

    // -------------------------------------------------

    public override void Enter()
    {
        base.Enter();

        // Each listed series value maps to one handler; a value not listed, such as PennantRace,
        // makes Enter do nothing further.
        switch (seasonMgr.seriesType)
        {
            case SeasonSeries.SeasonResult:
                OnFailedPostSeason();
                break;

            case SeasonSeries.PostSeason_C:
                OnFailedWildCard();
                break;

            case SeasonSeries.PostSeason_B:
                OnFailedPlayOff();
                break;

            case SeasonSeries.PostSeason_A:
                OnFailedKoreanSeries();
                break;

            case SeasonSeries.PostSeason_S:
                OnFinishKoreanSeries();
                break;

            case SeasonSeries.SeriesResult:
                OnFinishPostSeason();
                break;
        }
    }

    public override void Exit()
    {
        base.Exit();
    }

    public override bool OnBack()
    {
        return true;
    }



    // -------------------------------------------------
    // Failed PostSeason
    // -------------------------------------------------
    private void OnFailedPostSeason()
    {
        // The message is skipped at season level 1, but the result state is entered at every
        // level.
        if (1 < seasonMgr.seasonInfo.seasonLevel)
        {
            MessageUI.Active(911136, 3f);
        }

        OnFinishSeason();
    }

    private void OnFailedWildCard()
    {
        MessageUI.Active(911137, 3f);
        OnFinishPostSeason();
    }

    private void OnFailedPlayOff()
    {
        MessageUI.Active(911138, 3f);
        OnFinishPostSeason();
    }

    private void OnFailedKoreanSeries()
    {
        MessageUI.Active(911139, 3f);
        OnFinishPostSeason();
    }



    // -------------------------------------------------
    // Finish PostSeason
    // -------------------------------------------------
    private void OnFinishKoreanSeries()
    {
        // seriesRank is cast to SeasonSeries. SeriesResult and PostSeason_S each pick a different
        // message and both continue to the post-season finish; any other rank logs an error and
        // pauses the editor without finishing.
        switch ((SeasonSeries)seasonInfo.seriesRank)
        {
            case SeasonSeries.SeriesResult:
                MessageUI.Active(911140, 3f);
                OnFinishPostSeason();
                break;
            case SeasonSeries.PostSeason_S:
                MessageUI.Active(911141, 3f);
                OnFinishPostSeason();
                break;
            default:
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                break;
        }
    }

    private void OnFinishSeason()
    {
        sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult);
    }

    private void OnFinishPostSeason()
    {
        if (!seasonMgr.isValid)
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        // With no valid post season yet, team ranks are made unique and the manager is reset to
        // PostSeason_C before ApplyPostSeason builds it.
        if (!seasonMgr.postSeason.isValid)
        {
            seasonMgr.teamRanking.ApplyUniqueRank();
            seasonMgr.Reset(SeasonSeries.PostSeason_C);

            if (!seasonMgr.ApplyPostSeason())
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }

        // The series are resolved in the order C, B, A, S. A failure is only logged and paused on,
        // so the later series, the MVP award and the reward request still run.
        if (!OnResultWildCard())
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (!OnResultSemiPlayOff())
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (!OnResultPlayOff())
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (!OnResultKoreanSeries())
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        OnSeasonResult();
    }

    private bool OnResultWildCard()
    {
        return OnResultSeries(SeasonSeries.PostSeason_C);
    }

    private bool OnResultSemiPlayOff()
    {
        return OnResultSeries(SeasonSeries.PostSeason_B);
    }

    private bool OnResultPlayOff()
    {
        return OnResultSeries(SeasonSeries.PostSeason_A);
    }

    private bool OnResultKoreanSeries()
    {
        return OnResultSeries(SeasonSeries.PostSeason_S);
    }



    private bool OnResultSeries(SeasonSeries type, bool isRandom = true)
    {
        Season.PostSeason postSeason = seasonMgr.postSeason;
        if (!postSeason.isValid)
            return false;

        // A series that has already ended is not replayed; a series not yet enabled is first set
        // up with ApplyNextSeries.
        if (postSeason.IsSeriesEnding(type))
            return true;

        if (!postSeason.IsSeriesEnable(type))
        {
            if (!seasonMgr.ApplyNextSeries(type))
                return false;
        }

        int round = 0;
        // round restarts at 0 on every call and is handed to Reset. Each pass plays the next
        // round, finishes it with isRandom (true by default) and applies its result; any failed
        // step returns false at once.
        while (!postSeason.IsSeriesEnding(type))
        {
            seasonMgr.Reset(type, round++);

            if (!seasonMgr.ApplyNextRound())
                return false;

            if (!seasonMgr.ApplyRoundFinish(false, isRandom))
                return false;

            if (!seasonMgr.ApplyRoundResult())
                return false;
        }

        return true;
    }


    private void OnSeasonResult()
    {
        // The team with result 1 in PostSeason_S receives the final series MVP; a failed award
        // only logs a warning with the season year.
        int teamID = seasonMgr.postSeason.GetTeamIDByResult(SeasonSeries.PostSeason_S, 1, true);

        if (!seasonMgr.playerAwardMgr.ApplyFinalSerisMVP(seasonMgr.teamMgr.FindTeam(teamID)))
            Debug.LogWarningFormat("[SEASON] ({0}) ApplyFinalSerisMVP is failed!", seasonMgr.seasonYear);

        seasonMgr.Reset(SeasonSeries.SeriesResult);

        // This is the last step of every post-season path, and no sub-scene state change is made
        // here after the request is sent.
        sceneProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
    }

}
