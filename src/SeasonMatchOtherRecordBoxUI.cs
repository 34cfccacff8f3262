/*
 * Shows a popup listing the scores of a season round's other games. Open activates it and passes a
 * list of Result rows and the round number. Apply builds one pooled list item per Result under the
 * grid and then shows the round number. Result holds one game's team numbers, scores, pitcher IDs
 * and league, and derives the winner and each side's background colour.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using Card;
using Unit;
using Match;


public class SeasonMatchOtherRecordBoxUI : UIBase
{
	[SerializeField] private StringUIs				stringUIs;
	
	[SerializeField] private	UILabel				label_Games;
	[SerializeField] private	UIScrollView		sv;
	[SerializeField] private	UIGrid				grid;
	
	[SerializeField] private	GameObjectPool		goPool;
	[SerializeField] private	GameObject			goPrefab;
	
	//------------------------
	// setting ui 
	//------------------------
	public override void Init()
	{
		base.Init();
		Initialize();
		
		// GameObject Pool
		if (null == goPool)
		{
			// A pool is created only when none was assigned in the inspector.
			goPool = GameObjectPool.MakeComponent(this.gameObject, goPrefab, 10, 10);
		}
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		Close();
		return true;		
	}
	
	public class Result
	{
		public int awayTeamNo;
		public int awayScore;
		
		public int homeTeamNo;
		public int homeScore;

		public int winPitcherID;
		public int losePitcherID;
		public int savePitcherID;

		public int league;
		public string leagueName
		{
			get
			{
				// Only 1 and 2 map to a league name; any other value gives an empty label.
				if (1 == league)
				{
					return "AL";
				}
				else if (2 == league)
				{
					return "NL";
				}
				return string.Empty;
			}
		}

		public bool isWinAway
		{
			get
			{
				// This is true only when the away score is strictly higher, so a tie makes both
				// isWinAway and isWinHome false.
				return homeScore >= awayScore ? false : true;
			}
		}

		public bool isWinHome
		{
			get
			{
				return awayScore >= homeScore ? false : true;
			}
		}

		public UIColor isWinAwaySpriteColor
		{
			get
			{
				// A side that did not win, including either side of a tie, gets the first colour,
				// and the winner gets the second.
				return false == this.isWinAway ? new UIColor(214, 84, 84) : new UIColor(80, 140, 179);
			}
		}

		public UIColor isWinHomeSpriteColor
		{
			get
			{
				return false == this.isWinHome ? new UIColor(214, 84, 84) : new UIColor(80, 140, 179);
			}
		}
	}


	//-------------------
	// setting ui 
	//-------------------
	public bool Initialize()
	{
		StringUIs.SetLabel(stringUIs, 0,	910903);
		StringUIs.SetLabel(stringUIs, 1,	925806);
		StringUIs.SetLabel(stringUIs, 2,	929204);
		StringUIs.SetLabel(stringUIs, 3,	911512);
		StringUIs.SetLabel(stringUIs, 4,	929204);
		StringUIs.SetLabel(stringUIs, 5,	925806);
		StringUIs.SetLabel(stringUIs, 6,	910901);
		return true;
	}
	
	public void Apply(List<Result> results, int roundNo)
	{
		// A null list changes nothing, including the round label.
		if (null != results)
		{
			SetList(results);
			SetGameIndex(roundNo);
		}
	}

	private void SetList(List<Result> results)
	{
		// Rows come from goPool: Remove is called on the grid first, then AddChild makes one row
		// per Result.
		goPool.Remove(grid.gameObject);

		for (int i = 0; i < results.Count; ++i)
		{
			GameObject goTemp = goPool.AddChild(grid.gameObject);
			if (null != goTemp)
			{
				SeasonMatchOtherRecordListItemUI item = goTemp.GetComponent<SeasonMatchOtherRecordListItemUI>();
				if (null != item)
				{
					item.Apply(results[i]);
				}
				// Reposition runs after each row and ResetPosition after the loop, so the scroll
				// view is reset once the grid is laid out.
				grid.Reposition();
			}
		}
		sv.ResetPosition();
	}

	private void SetGameIndex(int index)
	{
		UIUtil.SetLabel(label_Games, Manage.Utility.GetStringFormat(911021, new object[]{ index }));
	}
	
	//------------------
	// event
	//------------------
	public void OnClickOk()
	{
		Close();
	}
	
	public void OnClickClose()
	{
		Close();
	}
	
	
	//-------------------
	// static
	//-------------------
	public static SeasonMatchOtherRecordBoxUI Open(List<Result> results, int roundNo)
	{
		SeasonMatchOtherRecordBoxUI ui =  MainUI.ActiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI, new UIResc("Season/SeasonMatchOtherRecordBoxUI"));
		if (null != ui)
		{
			ui.Apply(results, roundNo);
		}
		return ui;
	}

	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI);
	}
}
