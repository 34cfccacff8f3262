/*
 * Drives the season result sub-scene as a sequence of pages. Enter activates the result UI and
 * opens the first page for the current series type; back and next then walk a fixed order. After
 * the pennant race the order is pitcher and batter rewards, golden glove, best pitcher and best
 * batter (MLB only), then pennant MVP and pennant reward. After the post-season series it is
 * post-season reward and then MVP. After the season it is one final page. Finishing a sequence
 * advances the round, resets the manager and re-enters this scene type, or marks the season ending
 * and sends the end request.
 */
using UnityEngine;

public class SeasonResultScene : SeasonSubScene
{
	#region Enums

	enum Page
	{
		None = -1,

		PitcherReward,

		BatterReward,

		GoldenGlove,

		BestPitcherAward,

		BestBatterAward,

		PennantRaceMVP,

		PennantRaceReward,

		PostSeasonReward,

		PostSeasonMVP,

		SeasonFinal,

		Max
	};

	#endregion

	#region Members

	private SeasonResultSceneUI resultSceneUI = null;

	/// <summary>
	/// Starts at None. Only OnChangePage changes it, and OnPrevPage and OnNextPage both branch on
	/// it.
	/// </summary>
	Page currentPage = Page.None;

	#endregion

	#region Constructor

	public SeasonResultScene(SeasonScene root) : base(root, SeasonSubScene.Type.SeasonResult)
	{
	}

	#endregion

	#region Methods : Base
	
	public override void Enter ()
	{
		base.Enter ();

		resultSceneUI = sceneUI.ActiveSeasonResultUI();
		if (resultSceneUI != null)
		{
			// Forced, so the first page opens even if currentPage already holds that value from an
			// earlier visit. An unknown series type yields Max, which sets currentPage but
			// activates no page.
			OnChangePage(GetFirstPage( seasonMgr.seriesType ), true);
		}
	}
	
	public override void Exit ()
	{
		resultSceneUI = null;

		sceneUI.InactiveSeasonResultUI ();
		MainTopUI.RefreshMyMoney();
		
		base.Exit ();
	}
	
	public override bool OnBack ()
	{
		OnPrevPage ();
		// Always returns true, so back never leaves this scene; leaving happens only when
		// OnNextPage runs past the last page.
		return true;
	}

	#endregion

	#region Methods : UI
	public void OnPrevPage()
	{
		// 이전 페이지를 리턴.
		Page prevPage = Page.None;

		switch(currentPage)
		{
		case Page.PitcherReward:
			prevPage = Page.None;
			break;
		case Page.BatterReward:
			prevPage = Page.PitcherReward;
			break;
		case Page.GoldenGlove:
			prevPage = Page.BatterReward;
			break;
		case Page.BestPitcherAward:
			prevPage = Page.GoldenGlove;
			break;
		case Page.BestBatterAward:
			prevPage = Page.BestPitcherAward;
			break;
		case Page.PennantRaceMVP:
			// Mirrors OnNextPage: outside MLB the best-pitcher and best-batter pages are skipped
			// in both directions.
			prevPage = Config.isMLB ? Page.BestBatterAward : Page.GoldenGlove;
			break;
		case Page.PennantRaceReward:
			prevPage = Page.PennantRaceMVP;
			break;
		case Page.PostSeasonReward:
			prevPage = Page.None;
			break;
		case Page.PostSeasonMVP:
			prevPage =  Page.PostSeasonReward;
			break;
		case Page.SeasonFinal:
			prevPage =  Page.None; // 포스트 시즌 진출도 못한 경우 MVP 없이 마지막 페이지가 나옴.
			break;
		}

		// None marks the first page of a sequence, and also any page not listed above, so the user
		// gets a message instead of a page change.
		if (prevPage != Page.None)
		{
			OnChangePage(prevPage, false);
		}
		else
		{
			// 알림으로 막기.
			MessageUI.Active(911101);
		}
	}

	public void OnNextPage()
	{
		// 다음 페이지를 리턴.
		Page nextPage = Page.None;

		switch(currentPage)
		{
		case Page.PitcherReward:
			nextPage = Page.BatterReward;
			break;
		case Page.BatterReward:
			nextPage = Page.GoldenGlove;
			break;
		case Page.GoldenGlove:
			nextPage = Config.isMLB ? Page.BestPitcherAward : Page.PennantRaceMVP;
			break;
		case Page.BestPitcherAward:
			nextPage = Page.BestBatterAward;
			break;
		case Page.BestBatterAward:
			nextPage = Page.PennantRaceMVP;
			break;
		case Page.PennantRaceMVP:
			nextPage = Page.PennantRaceReward;
			break;
		case Page.PennantRaceReward:
			nextPage = Page.Max;
			break;
		case Page.PostSeasonReward:
			nextPage = Page.PostSeasonMVP;
			break;
		case Page.PostSeasonMVP:
			nextPage = Page.Max;
			break;
		case Page.SeasonFinal:
			nextPage = Page.Max;
			break;
		}

		//월드시리즈 우승자가 없으면 최고의 선수 UI로 넘어가지 않는다.
		if (nextPage == Page.PostSeasonMVP && 
			seasonMgr.playerAwardMgr.GetPlayerAwardInfo(Season.PlayerAwardType.Series_MVP, 1) == null)
		{
			// This check runs after the switch, so it only affects the PostSeasonReward step. With
			// no rank 1 series MVP, that step ends the sequence instead.
			nextPage = Page.Max;
		}

		if (nextPage != Page.Max)
		{
			OnChangePage(nextPage);
		}
		else
		{
			// Max ends the sequence; what follows depends on which series produced it, and any
			// other series type does nothing.
			switch (seasonMgr.seriesType)
			{
				case SeasonSeries.PennantResult:
				{
					scene.OnNextRound(true);
					break;
				}
				case SeasonSeries.SeriesResult:
				{
					if(seasonInfo.nextSeriesType != SeasonSeries.SeasonResult)
					{
						// A mismatch is logged and the editor paused, but the code continues to
						// the reset below.
						Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", seasonInfo.nextSeriesType);
						Debug.Break();
					}

					// 리커버를 위해 어떤 시리즈인지 세팅해 준다.
					seasonMgr.OnStatus(SeasonStatus.Result);
					// The reset comes before the state change, so re-entering this scene starts
					// from the season-result first page.
					seasonMgr.Reset(SeasonSeries.SeasonResult, 0, SeasonMatchStatus.Waiting);
					
					// 마지막 시리즈 결과, 시즌 결과로 넘어감.
					sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
					break;
				}
				case SeasonSeries.SeasonResult:
				{
					seasonMgr.OnStatus(SeasonStatus.Ending);
					// 시즌 종료 프로토콜 전송.
					sceneProtocol.OnSend_R_SEASON_END();
					break;
				}
			}
		}
	}

	private void OnChangePage( Page page, bool forced = false)
	{
		// 같은 페이지이면 무시.
		if (currentPage == page && forced == false)
			return;

		Debug.LogFormat("[SEASON] result page({0} > {1}) change!", currentPage, page);
		// Updated before the switch; None or Max match no case, so currentPage changes but no page
		// is activated.
		currentPage = page;		
		switch(page)
		{
		case Page.PitcherReward:
			resultSceneUI.ActivePitcherRewardResultPage(this);
			break;
		case Page.BatterReward:
			resultSceneUI.ActiveBatterRewardResultPage(this);
			break;
		case Page.GoldenGlove:
			resultSceneUI.ActiveGoldenGloveResultPage(this);
			break;
		case Page.BestPitcherAward:
			resultSceneUI.ActiveBestPitcherAwardResultPage(this);
			break;
		case Page.BestBatterAward:
			resultSceneUI.ActiveBestBatterAwardResultPage(this);
			break;
		case Page.PennantRaceMVP:
			resultSceneUI.ActivePennantRaceMVPResultPage(this);
			break;
		case Page.PennantRaceReward:
			resultSceneUI.ActivePennantRaceResultPage(this);
			break;
		case Page.PostSeasonReward:
			resultSceneUI.ActivePostSeasonResultPage(this);
			break;
		case Page.PostSeasonMVP:
			resultSceneUI.ActivePostSeasonMVPResultPage(this);
			break;
		case Page.SeasonFinal:
			resultSceneUI.ActiveSeasonFinalResultPage(this);
			break;
		}
	}

	/// <summary>
	/// 리졸트의 첫 페이지 받아옴.
	/// </summary>
	private Page GetFirstPage(SeasonSeries sType)
	{
		switch (sType)
		{
			case SeasonSeries.PennantResult:
				return Page.PitcherReward;
			case SeasonSeries.SeriesResult:
				return Page.PostSeasonReward;
			case SeasonSeries.SeasonResult:
				return Page.SeasonFinal;
			default:
				// Max makes Enter's OnChangePage store Max without showing a page; a later next
				// press then ends the sequence.
				return Page.Max;
		}		
	}

	#endregion
}
