/*
 * Runs the auction detail-search popup, which edits the search criteria held by the AuctionManager
 * singleton instead of a local copy. Open activates the popup, loads it through Apply and stores
 * the search callback. Apply clears the criteria, then wires the position pad and the type, year
 * and team wheels so that each pad press or centered wheel item writes into those criteria.
 * OnClickSearch hides the popup and passes that same criteria object to the callback.
 */
using System;
using UnityEngine;

public class AuctionDetailSearchBoxUI : UIBase
{
	[SerializeField]
	private Unit.StringUIs stringUIs;

	[SerializeField]
	private AuctionDetailSearchPadUI uiPad;

	[SerializeField]
	private AuctionDetailSearchWrapUI uiWarp;

	private bool bLoaded;

	public dgAuctionSearchInfo onClickSearch
	{
		get;
		set;
	}

	private Auction.SearchInfo searchInfo
	{
		get
		{
			return Singleton<AuctionManager>.Inst.searchInfo;
		}
	}

	public override void Init()
	{
		base.Init();
		this.Initialize();
		if (null != this.uiPad)
		{
			this.uiPad.Init();
		}
	}

	public override void Clear()
	{
		base.Clear();
		if (null != this.uiPad)
		{
			this.uiPad.Clear();
		}
	}

	public override bool Shuts()
	{
		AuctionDetailSearchBoxUI.Close();
		return true;
	}

	public bool Initialize()
	{
		Unit.StringUIs.SetLabel(this.stringUIs, 0, 933063);
		Unit.StringUIs.SetLabel(this.stringUIs, 1, 933064);
		Unit.StringUIs.SetLabel(this.stringUIs, 2, 900402);
		Unit.StringUIs.SetLabel(this.stringUIs, 3, 900403);
		Unit.StringUIs.SetLabel(this.stringUIs, 4, 933060);
		Unit.StringUIs.SetLabel(this.stringUIs, 5, 933114);
		if (null != this.uiPad)
		{
			this.uiPad.Init();
		}
		return true;
	}

	public void Apply()
	{
		// bLoaded is never reset here, so on a given instance the criteria are cleared and the
		// wheels filled only on the first Apply.
		if (!this.bLoaded)
		{
			this.bLoaded = true;
			this.searchInfo.Clear();
			this.SetPadUI();
			this.SetWrapUI();
			this.SetInputUI();
		}
	}

	private void SetInputUI()
	{
		this.searchInfo.name = string.Empty;
	}

	private void SetPadUI()
	{
		if (this.uiPad != null)
		{
			this.uiPad.Apply(new dgOnClickPadKey(this.OnClickPadPosition));
		}
		// This runs after the pad's own Apply. That Apply only highlights the All key and does not
		// report to OnClickPadPosition, so the position list is filled here instead.
		this.searchInfo.AllPositionSelect();
	}

	private void SetWrapUI()
	{
		this.uiWarp.onCenterType = new dgOnUIEventArg1(this.SelectKind);
		this.uiWarp.onCenterYear = new dgOnUIEventArg1(this.SelectYear);
		this.uiWarp.onCenterTeam = new dgOnUIEventArg1(this.SelectTeam);
		this.uiWarp.Init();
		this.uiWarp.SetWrapType();
		this.uiWarp.SetWrapYear();
		this.uiWarp.SetWrapTeam();
	}

	public void OnInputName(UIInput input)
	{
		this.searchInfo.name = input.value.Trim();
	}

	private void OnClickPadPosition(PlayerPositionPadKeyUI.KeyType keyType, bool value)
	{
		// All_P keeps only codes 10, 11 and 12. All_B keeps the full selection minus those three
		// codes.
		switch (keyType)
		{
		case PlayerPositionPadKeyUI.KeyType.All:
			if (value)
			{
				this.searchInfo.AllPositionSelect();
			}
			else
			{
				this.searchInfo.lstPosition.Clear();
			}
			break;
		case PlayerPositionPadKeyUI.KeyType.All_P:
			App.Utility.Assert(value);
			this.searchInfo.ClearPosition();
			this.searchInfo.lstPosition.Add(10);
			this.searchInfo.lstPosition.Add(11);
			this.searchInfo.lstPosition.Add(12);
			break;
		case PlayerPositionPadKeyUI.KeyType.All_B:
			App.Utility.Assert(value);
			this.searchInfo.AllPositionSelect();
			this.searchInfo.lstPosition.Remove(10);
			this.searchInfo.lstPosition.Remove(11);
			this.searchInfo.lstPosition.Remove(12);
			break;
		default:
		{
			// A single key adds or removes one position code. The pad reports (All, false) before
			// the first single key after a group key, so the list is emptied before this add.
			PlayerPosition playerPosition = PlayerPositionPadKeyUI.ConvertBy(keyType);
			if (value)
			{
				this.searchInfo.lstPosition.Add((int)playerPosition);
			}
			else
			{
				this.searchInfo.lstPosition.Remove((int)playerPosition);
			}
			break;
		}
		}
	}

	private void SelectKind(int type)
	{
		this.searchInfo.kind = type;
	}

	private void SelectYear(int year)
	{
		this.searchInfo.year = year;
	}

	private void SelectTeam(int team)
	{
		// The league is copied from the wheel on every centering. A team value of 0 comes from the
		// wheel's leading entry and selects every team of that league; the league is 0 while both
		// league toggles are on.
		this.searchInfo.league = this.uiWarp.selectLeague;
		if (team == 0)
		{
			this.searchInfo.AllTeamSelectByLeague(this.uiWarp.selectLeague);
		}
		else
		{
			this.searchInfo.lstTeam.Clear();
			this.searchInfo.lstTeam.Add(team);
		}
	}

	public void OnClickSearch()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// The popup is only deactivated here, not closed through MainUI, so the cancel sound from
		// Close does not play.
		base.SetActive(false);
		if (this.onClickSearch != null)
		{
			this.onClickSearch(this.searchInfo);
		}
	}

	public void OnClickClose()
	{
		AuctionDetailSearchBoxUI.Close();
	}

	public static AuctionDetailSearchBoxUI Open(dgAuctionSearchInfo onSearch)
	{
		AuctionDetailSearchBoxUI auctionDetailSearchBoxUI = MainUI.ActiveUI<AuctionDetailSearchBoxUI>(UI.AuctionDetailSearchPopupUI, new UIResc("PlayerRecruit/AuctionDetailSearchBoxUI"), true, false);
		if (null != auctionDetailSearchBoxUI)
		{
			auctionDetailSearchBoxUI.Apply();
			auctionDetailSearchBoxUI.onClickSearch = onSearch;
		}
		return auctionDetailSearchBoxUI;
	}

	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		MainUI.InactiveUI<AuctionDetailSearchBoxUI>(UI.AuctionDetailSearchPopupUI);
	}
}
