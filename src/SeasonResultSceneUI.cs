/*
 * Shows the season-end result pages one at a time. Init must run first: it creates one slot per
 * page index and hides them all. Each Active…Page method then hides every slot, shows one page
 * prefab in its own slot, points the page's onNextPage at the scene's OnNextPage, and has the page
 * fill itself through ApplyResult. The scene moves through the sequence by calling the next
 * Active… method from OnNextPage. Several pages reuse a prefab, and the argument passed to
 * ApplyResult tells the page which result to show.
 */
using UnityEngine;

public class SeasonResultSceneUI : UIManager
{
    /// <summary>
    /// Slot indices for the pages. The values run consecutively from 0, and Max is the slot count,
    /// so a new page must be inserted before Max.
    /// </summary>
    public enum UI
    {
        /// <summary>
        /// 투수 시상
        /// </summary>
        PitcherReward = 0,
        /// <summary>
        /// 타자 시상
        /// </summary>
        BatterReward,
        /// <summary>
        /// 골든글러브 시상
        /// </summary>
        GoldenGlove,
        /// <summary>
        /// 최고투수 시상
        /// </summary>
        BestPitcherAward,
        /// <summary>
        /// 최고타자 시상
        /// </summary>
        BestBatterAward,
        /// <summary>
        /// MVP 시상
        /// </summary>
        MVPAward,
        /// <summary>
        /// 페넌트 레이스
        /// </summary>
        PennantRace,
        /// <summary>
        /// 포스트시즌
        /// </summary>
        PostSeason,
        /// <summary>
        /// 시즌 최종 결과
        /// </summary>
        SeasonFinal,
        /// <summary>
        /// Max
        /// </summary>
        Max
    }

    public SeasonResultSceneUI() { }

    public override void Init()
    {
        // Allocates UI.Max slots, which is nine for the values above, so every index from
        // PitcherReward (0) to SeasonFinal (8) is usable.
        NewBases((int)UI.Max);
        base.Init();

        // No page is visible until the scene calls one of the Active… methods.
        SetActiveAll(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ActivePitcherRewardResultPage(SeasonResultScene scene)
    {
        // Hides whatever page was showing, so only the requested page stays on screen.
        SetActiveAll(false);

        // The pitcher and batter pages share this prefab. Only the flag given to ApplyResult
        // differs: true here for pitchers, false in the batter method.
        var page_ui = Active<SeasonResultPlayerAwardPageUI>((int)UI.PitcherReward, new UIResc("Season/SeasonResultPlayerAwardPageUI"), null, false, true);
        // Active can return null. In that case the page gets no callback and no data, and nothing
        // more happens.
        if (null != page_ui)
        {
            // When the page asks to move on, control returns to the scene, which picks the next
            // page.
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult(true);
        }
    }

    public void ActiveBatterRewardResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // Same prefab as the pitcher page, in its own slot.
        var page_ui = Active<SeasonResultPlayerAwardPageUI>((int)UI.BatterReward, new UIResc("Season/SeasonResultPlayerAwardPageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            // false selects the batter results.
            page_ui.ApplyResult(false);
        }
    }

    public void ActiveGoldenGloveResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // The golden glove page needs no argument and fills itself from its own data.
        var page_ui = Active<SeasonResultGoldenGlovePageUI>((int)UI.GoldenGlove, new UIResc("Season/SeasonResultGoldenGlovePageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult();
        }
    }

    public void ActiveBestPitcherAwardResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // Best pitcher, best batter and both MVP pages all use the MVP prefab. The award type
        // given to ApplyResult selects which winner is shown.
        var page_ui = Active<SeasonResultMVPAwardPageUI>((int)UI.BestPitcherAward, new UIResc("Season/SeasonResultMVPAwardPageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult(Season.PlayerAwardType.Best_Pitcher);
        }
    }

    public void ActiveBestBatterAwardResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // Uses its own slot, separate from the best pitcher page.
        var page_ui = Active<SeasonResultMVPAwardPageUI>((int)UI.BestBatterAward, new UIResc("Season/SeasonResultMVPAwardPageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult(Season.PlayerAwardType.Best_Batter);
        }
    }

    public void ActivePennantRaceMVPResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // The pennant race MVP and the postseason MVP both use the MVPAward slot, so they can
        // never be on screen at the same time.
        var page_ui = Active<SeasonResultMVPAwardPageUI>((int)UI.MVPAward, new UIResc("Season/SeasonResultMVPAwardPageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            // Season_MVP selects the pennant race MVP.
            page_ui.ApplyResult(Season.PlayerAwardType.Season_MVP);
        }
    }

    public void ActivePennantRaceResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // The pennant race standings page, which needs no argument.
        var page_ui = Active<SeasonResultPennantRacePageUI>((int)UI.PennantRace, new UIResc("Season/SeasonResultPennantRacePageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult();
        }
    }

    public void ActivePostSeasonMVPResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // Reuses the MVPAward slot that the pennant race MVP also uses. Series_MVP selects the
        // postseason winner.
        var page_ui = Active<SeasonResultMVPAwardPageUI>((int)UI.MVPAward, new UIResc("Season/SeasonResultMVPAwardPageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult(Season.PlayerAwardType.Series_MVP);
        }
    }

    public void ActivePostSeasonResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // The postseason bracket page.
        var page_ui = Active<SeasonResultPostSeasonPageUI>((int)UI.PostSeason, new UIResc("Season/SeasonResultPostSeasonPageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult();
        }
    }

    public void ActiveSeasonFinalResultPage(SeasonResultScene scene)
    {
        SetActiveAll(false);

        // Even the final page gets onNextPage, so the scene still decides what comes after it.
        var page_ui = Active<SeasonResultFinalPageUI>((int)UI.SeasonFinal, new UIResc("Season/SeasonResultFinalPageUI"), null, false, true);
        if (null != page_ui)
        {
            page_ui.onNextPage = scene.OnNextPage;
            page_ui.ApplyResult();
        }
    }
}
