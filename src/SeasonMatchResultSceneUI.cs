/// <summary>
/// Holds the five panels of the match-result screen and shows one page at a time for
/// SeasonMatchResultScene. Init creates each panel in the slot given by the UI enum, then hides
/// them all. Each Active method hides every panel and shows the top title for its page. It then
/// fills that page's panel from the SeasonManager and makes it visible. It returns false when the
/// panel is missing or cannot be filled, so the scene can skip the page.
/// </summary>
public class SeasonMatchResultSceneUI : UIManager
{
	// Property
	public SeasonMatchTopTitleUI	uiTopTitle		{ get; private set; }
	public SeasonMatchResultViewUI	uiResultView	{ get; private set; }
	public SeasonMatchRewardPickUI	uiRewardPick	{ get; private set; }
	public SeasonMatchRewardViewUI	uiRewardView	{ get; private set; }
	public SeasonMatchResultGrowUI	uiResultGrow	{ get; private set; }

	/// <summary>
	/// Slot order here differs from SeasonMatchResultScene.Page, where RewardPick comes before
	/// ResultGrow, so values of the two enums must not be cast into one another.
	/// </summary>
	public enum UI
	{
		SeasonTitle,
		ResultView,
		ResultGrow,
		RewardPick,
		RewardView,
		Max,
	}

	public override void Init()
	{
		// Slots for all UI.Max entries are allocated before base.Init and before the Active calls
		// that fill them.
		NewBases((int)UI.Max);
		
		base.Init();

		uiTopTitle		= this.Active<SeasonMatchTopTitleUI>((int)UI.SeasonTitle,
			new UIResc("SeasonMatchTopTitleUI"), null, true, false);
		uiResultView	= this.Active<SeasonMatchResultViewUI>((int)UI.ResultView,
			new UIResc("SeasonMatchResultViewUI"), null, true, false);
		uiRewardPick	= this.Active<SeasonMatchRewardPickUI>((int)UI.RewardPick,
			new UIResc("SeasonMatchRewardPickUI"), null, true, false);
		uiRewardView	= this.Active<SeasonMatchRewardViewUI>((int)UI.RewardView,
			new UIResc("SeasonMatchRewardViewUI"), null, true, false);
		uiResultGrow	= this.Active<SeasonMatchResultGrowUI>((int)UI.ResultGrow,
			new UIResc("SeasonMatchResultGrowUI"), null, true, false);

		// Every panel starts hidden; the scene's forced first page change shows the first one.
		SetActiveAll(false);
	}

	public override void Clear()
	{
		uiTopTitle		= null;
		uiResultView	= null;
		uiRewardPick	= null;
		uiRewardView	= null;
		uiResultGrow	= null;

		base.Clear();
	}

	private bool ActiveTopTitle(SeasonManager seasonMgr, SeasonMatchResultScene.Page page)
	{
		if (null != uiTopTitle)
		{
			uiTopTitle.SetActive(true);
			uiTopTitle.Apply(seasonMgr, page);
			return true;
		}

		return false;
	}

	public bool ActiveResultView(SeasonManager seasonMgr)
	{
		SetActiveAll(false);

		// The title's result is ignored, so a page can still show without a title.
		ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.ResultView);

		if (null != uiResultView && true == uiResultView.Apply(seasonMgr))
		{
			uiResultView.SetActive(true);
			return true;
		}

		return false;
	}

	public bool ActiveRewardPick(SeasonManager seasonMgr)
	{
		SetActiveAll(false);

		ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.RewardPick);

		if (null != uiRewardPick)
		{
			// The pick page needs the user's match and its reward; if either is null, or Apply
			// fails, the panel stays hidden and false lets the scene skip the page.
			var userMatch = seasonMgr.GetUserMatchPlay();
			if (null != userMatch && null != userMatch.matchReward &&
				true == uiRewardPick.Apply(userMatch.matchReward))
			{
				uiRewardPick.SetActive(true);
				return true;
			}
		}
		return false;
	}

	public bool ActiveRewardView(SeasonManager seasonMgr)
	{
		SetActiveAll(false);

		ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.RewardView);

		if (null != uiRewardView)
		{
			// This page returns true whenever its panel exists, because its Apply returns nothing;
			// unlike the other pages, the panel is made visible before it is filled.
			uiRewardView.SetActive(true);
			uiRewardView.Apply(seasonMgr);
			return true;
		}

		return false;
	}

	public bool ActiveResultGrow(SeasonManager seasonMgr)
	{
		SetActiveAll(false);
		
		ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.ResultGrow);

		if (null != uiResultGrow)
		{
			var userMatch = seasonMgr.GetUserMatchPlay();
			if (null != userMatch && null != userMatch.matchReward &&
				true == uiResultGrow.Apply(userMatch.matchReward))
			{
				uiResultGrow.SetActive(true);
				return true;
			}
		}

		return false;
	}
}
