/*
 * The schedule panel, built from ten pooled cells. Apply creates the cells once, then takes one of
 * two branches. In the post-season (seriesType at or above PostSeason_S) it shows the series
 * emblem and the player's series matches. In the pennant race it shows rank and record, pages
 * through ten rounds per page, and sets a progress slider with a home-run derby marker. Refresh
 * reads its argument as a series type in the post-season and as a first round number in the
 * pennant race. Clicking a cell opens MatchTeamBoxUI with that round's matches.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class SeasonScheduleUI : MonoBehaviour
{
	[SerializeField] GameObject PennantGroup = null;
	[SerializeField] GameObject PostSeasonGroup = null;

	[SerializeField] GameObject DrawGroup = null;
	[SerializeField]UILabel[]	label = null;
	[SerializeField] UILabel	label_title = null;
	[SerializeField] UILabel	label_rank = null;
	[SerializeField] UILabel	label_record = null;
	[SerializeField] UILabel	label_Currentseries = null;

	[SerializeField] UIScrollView Scroll = null;
	[SerializeField] UIGrid Grid = null;
	[SerializeField] GameObjectPool pool;

	[SerializeField] CommonPageUI		pageUI = null;
	List<SeasonScheduleItemUI> Itemlist = new List<SeasonScheduleItemUI>();

	[SerializeField] UISprite	sprite_PostSeasonEmblem;
	[SerializeField] UILabel[]	label_match;
	[SerializeField] UISlider	slider_match;

	[SerializeField] UILabel	HrDerby;

	void Awake()
	{
		UIUtil.SetLabel(label[0], 911617, UIColor.WHITE);
		UIUtil.SetLabel(label[1], 911618, UIColor.WHITE);
		UIUtil.SetLabel(label[2], 911619, UIColor.WHITE);
		UIUtil.SetLabel(label[3], 911638, UIColor.WHITE);
		UIUtil.SetLabel(HrDerby, 911623, UIColor.WHITE);

		// Draws are not shown for MLB, which also matches the record format without draws below.
		UIUtil.SetActive(DrawGroup, !Config.isMLB);
	}
	void Start ()
	{
	}
	public void Apply()
	{
		// The cells are built only on the first Apply. The count of 10 matches the page size and
		// the loops in Refresh.
		if (Itemlist.Count == 0)
		{
			for (int i = 0; 10 > i; ++i)
			{
				GameObject item = pool.AddChild(Grid.gameObject);
				Itemlist.Add(item.GetComponent<SeasonScheduleItemUI>());
				Itemlist[i].onclick = OnOpenMatchTeamBox;
			}
			Grid.Reposition();
			Scroll.ResetPosition();
		}

		// This relies on enum order: every series value at or above PostSeason_S counts as
		// post-season.
		if( Singleton<SeasonManager>.Inst.seriesType >= SeasonSeries.PostSeason_S )
		{
			UIUtil.SetLabel(label_title, 911616, UIColor.WHITE);
			ApplySeriesState(Singleton<SeasonManager>.Inst.seriesType);
			// Here the int argument to Refresh is the series type itself.
			Refresh((int)Singleton<SeasonManager>.Inst.seriesType);

			PennantGroup.SetActive(false);
			PostSeasonGroup.SetActive(true);
		}
		else
		{
			Season.Team userteam = Singleton<SeasonManager>.Inst.userTeam;

			UIUtil.SetLabel(label_title, 911622, UIColor.WHITE);
			UIUtil.SetLabel(label_rank, Manage.Utility.GetStringFormat(911014, userteam.ranking), UIColor.WHITE);
			if (Config.isMLB)
				UIUtil.SetLabel(label_record, Manage.Utility.GetStringFormat(911015, userteam.rankInfo.winCount, userteam.rankInfo.loseCount), UIColor.WHITE);
			else
				UIUtil.SetLabel(label_record, Manage.Utility.GetStringFormat(911206, userteam.rankInfo.winCount, userteam.rankInfo.loseCount, userteam.rankInfo.drawCount), UIColor.WHITE);

			// Integer math gives 1-based pages of ten rounds. For example, max round 144 gives
			// 143/10+1 = 15 pages, and round 23 gives 22/10+1 = 3. Round 0 gives -1/10 = 0, so it
			// lands on page 1.
			int maxpage = (Singleton<SeasonManager>.Inst.pennantRace.maxRoundNumber-1)/10 + 1;
			int currentpage = (Singleton<SeasonManager>.Inst.roundNumber-1)/10 + 1;
			
			pageUI.Init(1, maxpage, OnPageAction);
			pageUI.SetPage(currentpage);
			// Fills the cells for the starting page. Note that OnPageAction also plays the menu
			// sound.
			OnPageAction(currentpage);

 			// The slider uses pennantRace.roundNumber, while the page above uses
 			// SeasonManager.roundNumber.
 			ApplySeriesState(0, Singleton<SeasonManager>.Inst.pennantRace.maxRoundNumber, Singleton<SeasonManager>.Inst.pennantRace.roundNumber, Singleton<SeasonManager>.Inst.pennantRace.bHomerunDerby);

			PennantGroup.SetActive(true);
			PostSeasonGroup.SetActive(false);
		}
	}

	void Refresh(int value)
	{
		if( Singleton<SeasonManager>.Inst.seriesType >= SeasonSeries.PostSeason_S )
		{
			Season.PostSeasonSchedule ps = Singleton<SeasonManager>.Inst.postSeason.FindScheduleByUserMatch((SeasonSeries)value);

			// With no schedule found for the series, all ten cells stay empty.
			if( ps == null )
			{
				for( int i = 0; i < 10; ++i )
				{
					Itemlist[i].Hide();
				}
			}
			else
			{
				for ( int i = 0; i < 10; ++i )
				{
					// Cells past the series length are hidden. Cell roundNumber-1 is the current
					// round (round 3 gives cell 2). When the series is ending, that cell is shown
					// as waiting rather than playable.
					if( ps.matchSchedule.matchInfos.Count <= i )
						Itemlist[i].Hide();
					else if( ps.isSeriesEnding && Singleton<SeasonManager>.Inst.roundNumber-1 == i )
						Itemlist[i].Apply(ps.matchSchedule.matchInfos[i], Singleton<SeasonManager>.Inst.userTeamID, false, false);
					else
						Itemlist[i].Apply(ps.matchSchedule.matchInfos[i], Singleton<SeasonManager>.Inst.userTeamID, Singleton<SeasonManager>.Inst.roundNumber-1 == i, false);
				}
			}
		}
		else
		{
			List<Season.MatchInfo> listmatch = new List<Season.MatchInfo>();
			
			// Cell i shows round value+i. It starts hidden and is filled only if the round
			// qualifies.
			for (int i = 0; i < 10; ++i)
			{
				listmatch.Clear();
				Itemlist[i].Hide();

				Singleton<SeasonManager>.Inst.pennantRace.matchSchedule.GatherRoundMatches(value + i, ref listmatch);

				bool bSet = true;
				int currRoundNubmer = 0;

				// If no match is gathered, currRoundNubmer stays 0. Otherwise it keeps the round
				// of the last match scanned.
				for (int imatch = 0; imatch < listmatch.Count; ++imatch)
				{
					currRoundNubmer = listmatch[imatch].roundNumber;
					if (listmatch[imatch].isUserMatch)
					{
						bSet = false;
						Itemlist[i].Apply(listmatch[imatch], Singleton<SeasonManager>.Inst.userTeamID, Singleton<SeasonManager>.Inst.roundNumber == value + i);
						break;
					}
				}

				// A round within the season that has no player match is shown as a break cell,
				// using a placeholder MatchInfo. Rounds past the maximum stay hidden unless a
				// player match was found.
				if (value + i <= Singleton<SeasonManager>.Inst.pennantRace.maxRoundNumber)
				{
					if (bSet)
					{
						Itemlist[i].Apply(new Season.MatchInfo(currRoundNubmer, 0, 0, 0,false, 0, 0, 0), Singleton<SeasonManager>.Inst.userTeamID, Singleton<SeasonManager>.Inst.roundNumber == value + i, true );
					}
				}
				
			}
		}
	}
	void OnPageAction(int value)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// Turns a page into its first round. For example, page 3 gives 21, and the label reads
		// 21-30.
		value = (value-1) *10  + 1;

		UIUtil.SetLabel(label_Currentseries, Manage.Utility.GetStringFormat(911621, value.ToString() + "-" +(value+9).ToString()), UIColor.WHITE);
		Refresh(value);
	}

	/// <summary>
	/// Gathers the clicked round's matches from the current series or the pennant schedule. If
	/// nothing is gathered, no box opens.
	/// </summary>
	void OnOpenMatchTeamBox(int RoundNumber)
	{
		List<Season.MatchInfo> listmatch = new List<Season.MatchInfo>();
		if( Singleton<SeasonManager>.Inst.seriesType >= SeasonSeries.PostSeason_S ) {
			Singleton<SeasonManager>.Inst.postSeason.GatherDisplayMatches(Singleton<SeasonManager>.Inst.seriesType, RoundNumber, ref listmatch);
		} else {
			Singleton<SeasonManager>.Inst.pennantRace.matchSchedule.GatherRoundMatches(RoundNumber, ref listmatch);
		}

		if (listmatch.Count == 0) {
			return;
		}

		MatchTeamBoxUI.Open(listmatch);
	}

	/// <summary>
	/// For the post-season, sets the emblem from the series match data. If there is no data, it
	/// logs an error and leaves the emblem as it is.
	/// </summary>
	void ApplySeriesState(SeasonSeries currSeriseType)
	{
		PostSeasonMatchData matchData = Season.Utility.GetPostSeasonMatchData(currSeriseType);
		if (matchData == null) {
			Debug.LogErrorFormat("PostSeasonMatchData is NULL...!!! Season Series Type : {0}", currSeriseType);
			return;
		}

		UIUtil.SetSprite(sprite_PostSeasonEmblem, matchData.emblemName);
		UIUtil.SetActive(sprite_PostSeasonEmblem, true);
	}

	void ApplySeriesState(int min, int max, int current, bool bhomerunderby)
	{
		UIUtil.SetLabel(label_match[0], min.ToString(), UIColor.WHITE);
		UIUtil.SetLabel(label_match[1], max.ToString(), UIColor.WHITE);

		// The float division gives infinity or NaN when max is 0; it does not throw.
		slider_match.value = (float)current/max;

		SetHrDerbyPos(max, bhomerunderby);
	}

	/// <summary>
	/// The marker's x is the slider's local x plus the bar width times index/max. For example,
	/// width 600, index 72 and max 144 give an offset of 300. Its y is kept, and its z becomes 0.
	/// </summary>
	void SetHrDerbyPos(int seasonRoundMax, bool bhomerunderby)
	{
		HrDerby.gameObject.SetActive(bhomerunderby);
		if (bhomerunderby)
		{
			float fPosY;
			Vector3 pos = slider_match.transform.localPosition;
			fPosY = pos.x;
			int index = Season.Utility.GetSeasonHomerunDerbyRoundIndex();
			int sliderBarWidth =  slider_match.backgroundWidget.width;
			float rate = sliderBarWidth * ((float)index/seasonRoundMax);
			HrDerby.transform.localPosition = new Vector3(fPosY + rate, HrDerby.transform.localPosition.y);
		}
	}
}
