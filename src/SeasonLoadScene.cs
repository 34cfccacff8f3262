/*
 * Sub-scene state that drives one season loading step per entry, by SeasonManager's status. It
 * sends the season info, own record or AI record request, or at the schedule step it either starts
 * the next pennant-race round or requests post-season info. A status outside these four does
 * nothing on entry.
 */
using UnityEngine;



public class SeasonLoadScene : SeasonSubScene
{
    public SeasonLoadScene(
        SeasonScene root)
        :
        base(root, SeasonSubScene.Type.SeasonLoad)
    {
    }

    // -------------------------------------------------

    public override void Enter()
    {
        base.Enter();

        switch (seasonMgr.status)
        {
            case SeasonStatus.Load_Info:
                sceneProtocol.OnSend_R_SEASON_INFO();
                break;
            case SeasonStatus.Load_MyRecord:
                sceneProtocol.OnSend_R_SEASON_RECORD_I();
                break;
            case SeasonStatus.Load_AIRecord:
                sceneProtocol.OnSend_R_SEASON_RECORD_AI();
                break;
            case SeasonStatus.Load_Schedule:
                // At the schedule step the series decides the path. Pennant series call
                // scene.OnNextRound(false) and send no request. Post-season series and
                // SeriesResult send the post-season info request. SeasonEnd or any unlisted series
                // logs an error and pauses the editor.
                switch (seasonMgr.seriesType)
                {
                    case SeasonSeries.PennantRace:
                    case SeasonSeries.PennantResult:
                        scene.OnNextRound(false);
                        break;

                    case SeasonSeries.PostSeason_C:
                    case SeasonSeries.PostSeason_B:
                    case SeasonSeries.PostSeason_A:
                    case SeasonSeries.PostSeason_S:
                    case SeasonSeries.SeriesResult:
                        sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
                        break;

                    case SeasonSeries.SeasonEnd:
                    default:
                        Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", seasonMgr.seriesType);
                        Debug.Break();
                        break;
                }
                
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
}
