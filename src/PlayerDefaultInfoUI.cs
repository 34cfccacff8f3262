/*
 * Shows a player's basic-info page: detail panel, record year, favorite icon, auction price graph
 * and a record table with four tabs. Apply resets the graph and the records, builds the real
 * record from the player itself and shows it. The season, action and simul records arrive later
 * through ApplyRecord; until then their tab handlers call SendRecordAction instead of showing
 * data.
 */
using UnityEngine;
using System;
using Auction;
using UnitEnum;

public class PlayerDefaultInfoUI : MonoBehaviour
{
	public enum Record
	{
		Real,
		Season,
		Action,
		Simul,
		Max,
	};

	[SerializeField]	UILabel[]					label;
	[SerializeField]	Unit.PlayerRecordUI			recordUI;
	[SerializeField]	public PlayerDetailStateUI	DetailStateUI;
	[SerializeField]	AuctionGraphUI				auctionGraphUI;
	[SerializeField]	UILabel						label_RecodeYear;
	[SerializeField]	UISprite					sprite_FavoriteIcon;
	[SerializeField]	UIToggle[]					toggle_record;

	public Action	SendRecordAction;

	public PlayerBase playerBase { get; private set; }

	/// <summary>
	/// One slot per Record value; null means that record has not been received yet.
	/// </summary>
	IRecord[] record = new IRecord[(int)Record.Max];	

	void Awake()
	{
		UIUtil.SetLabel(label[0], 900202);
		UIUtil.SetLabel(label[1], 900148);
		UIUtil.SetLabel(label[2], 900301);
		UIUtil.SetLabel(label[3], 900302);
		UIUtil.SetLabel(label[4], 900303);
		UIUtil.SetLabel(label[5], 900304);
		auctionGraphUI.SetStaticUI();
	}

	public void Adjust()
	{
		DetailStateUI.Adjust();
	}

	public void Apply(PlayerBase _player, bool bMyPlayer, DetailBox.DetailButton _detailButton)
	{
		playerBase = _player;

		DetailStateUI.Apply(_player, bMyPlayer, _detailButton);
		SetRecodeYear(playerBase);
		SetFavoriteIcon(playerBase.playerID);

		ResetAuctionGraph();

		InitRecord(bMyPlayer);
	}

	public void RefreshPrice()
	{
		DetailStateUI.SetPrice();
	}

	void ResetAuctionGraph()
	{
		// Only clears data that already exists, so the graph can be reused for the next player.
		if (auctionGraphUI != null && auctionGraphUI.curData != null)
		{
			auctionGraphUI.curData.ClearList();
		}
	}
	
	public void ApplyAuction(WeeklyPrice graphData)
	{
		// Today's info is appended to the weekly data before the graph draws it.
		graphData.AddAuctionInfo(graphData.todayInfo);

		auctionGraphUI.Apply(graphData);
	}

	void SetRecodeYear(PlayerBase _player)
	{
		// A year of zero or less shows a fixed string instead of a number.
		if (_player.year <= 0)
		{
			UIUtil.SetLabel(label_RecodeYear, 900309);
		}
		else
		{
			UIUtil.SetLabel(label_RecodeYear, _player.year.ToString());
		}
	}

	void SetFavoriteIcon(int _playerID)
	{
		SetFavoriteIcon(Auction.App.Utility.IsFavorite(_playerID));
	}

	void SetFavoriteIcon(bool bActive)
	{
		// Color_13 marks a favorite and Color_07 a non-favorite.
		UIUtil.SetColor(sprite_FavoriteIcon, !bActive ? CustomColor.Color_07 : CustomColor.Color_13);
	}
	
	public void OnBookMark()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// The value returned by ApplyFavoritePlayer is used as the new favorite state for the
		// icon.
		bool result = Auction.App.Utility.ApplyFavoritePlayer(playerBase.playerID);
		SetFavoriteIcon(result);
	}
	
	public void ApplyRecord(Net.PlayerRecordInfo info)
	{
		record[(int)Record.Season] = info.seasonRecord;
		record[(int)Record.Action] = info.actionRecord;
		record[(int)Record.Simul] = info.simulRecord;

		// The toggle index is used as the Record index, so the toggles must be ordered Real,
		// Season, Action, Simul. Only the tab that is on is redrawn.
		for (int i = 0; i < toggle_record.Length; ++i)
		{
			if (toggle_record[i].value)
			{
				recordUI.Apply(record[i]);
			}
		}
	}

	void InitRecord(bool bMyPlayer)
	{
		if (playerBase.IsPitcher())
			SetPitcherData();
		else
			SetBatterData();

		// Clearing every slot stops a new player from showing the previous player's records; the
		// server tabs request them again.
		for (int i = 0; i < record.Length; ++i)
			record[i] = null;

		toggle_record[0].value = true;

		record[(int)Record.Real] = new RealRecord(playerBase);

		// The three server-record tabs receive bMyPlayer, while the real tab is left as set above.
		UIUtil.SetToggle(toggle_record[(int)Record.Season], bMyPlayer, null);
		UIUtil.SetToggle(toggle_record[(int)Record.Action], bMyPlayer, null);
		UIUtil.SetToggle(toggle_record[(int)Record.Simul], bMyPlayer, null);

		OnRealRecord();
	}

	public void OnRealRecord()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		recordUI.Apply(record[(int)Record.Real]);
	}

	public void OnSeason()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (record[(int)Record.Season] == null)
		{
			SendRecordAction();
			return;
		}

		recordUI.Apply(record[(int)Record.Season]);
	}

	/// <summary>
	/// This handler shows the Simul record, and OnVersusAction shows the Action record.
	/// </summary>
	public void OnVersus()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (record[(int)Record.Simul] == null)
		{
			SendRecordAction();
			return;
		}

		recordUI.Apply(record[(int)Record.Simul]);
	}

	public void OnVersusAction()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (record[(int)Record.Action] == null)
		{
			SendRecordAction();
			return;
		}

		recordUI.Apply(record[(int)Record.Action]);
	}

	void SetPitcherData()
	{
		// Fills the nine record columns for a pitcher, from ERA through balls; SetBatterData fills
		// the same nine columns for a batter.
		recordUI.SetType(0, PlayerRecord.P_ERA);
		recordUI.SetType(1, PlayerRecord.P_Win);
		recordUI.SetType(2, PlayerRecord.P_Lose);
		recordUI.SetType(3, PlayerRecord.P_Save);
		recordUI.SetType(4, PlayerRecord.P_Hold);
		recordUI.SetType(5, PlayerRecord.P_Inning);
		recordUI.SetType(6, PlayerRecord.P_WHIP);
		recordUI.SetType(7, PlayerRecord.P_PStrikeOut);
		recordUI.SetType(8, PlayerRecord.P_Balls);
	}

	void SetBatterData()
	{
		recordUI.SetType(0, PlayerRecord.B_AB);
		recordUI.SetType(1, PlayerRecord.B_AVG);
		recordUI.SetType(2, PlayerRecord.B_HIT);
		recordUI.SetType(3, PlayerRecord.B_Homerun);
		recordUI.SetType(4, PlayerRecord.B_RBI);
		recordUI.SetType(5, PlayerRecord.B_Runs);
		recordUI.SetType(6, PlayerRecord.B_StealSuccess);
		recordUI.SetType(7, PlayerRecord.B_Balls);
		recordUI.SetType(8, PlayerRecord.B_OBP);
	}
}
