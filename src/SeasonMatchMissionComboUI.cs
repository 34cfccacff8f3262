/*
 * Lays out the combo-reward strip for a mission level. The progress bar doubles as a ruler: it is
 * set to each reward tier's share of the last tier's combo, and its thumb position is copied to
 * that tier's item slot. After the slots are placed, the bar and the thumb label are set to the
 * player's own combo. View colours by the current combo, and Result uses the previous combo when
 * the mission failed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;
using Card;
using Unit;

public class SeasonMatchMissionComboUI : UIBase
{
	//----------
	// attribute 
	//----------
	// label
	[SerializeField] private UILabel label_ComboCount;	//	combo 달성수치 표기

	// progress bar
	[SerializeField] private UISprite	  sprite_ThumbBox;									//	progress thumb
	[SerializeField] private UISprite	  sprite_ThumbArrow;								//	progress thumb 밑 화살표
	[SerializeField] private UnityEngine.Transform			thumb						{ get { return progressBar_Rate.thumb; } }		//	progress thumb
	[SerializeField] private UISprite	  sprite_ProgressBox;								//	progress 바 Box
	[SerializeField] private UIProgressBar progressBar_Rate;								//	progress 바


	// item slot
	[SerializeField] private SeasonMatchMissionItemSlotUI[] uiItem;
	
	
	//-----------
	// setting ui
	//-----------
	public void Apply(SeasonMatchMissionBoxUI.Type type, Season.MatchMission matchMission, int level)
	{
		switch (type)
		{
			case SeasonMatchMissionBoxUI.Type.View:		SetViewItemSlot(level, matchMission.comboCount);						break;
			case SeasonMatchMissionBoxUI.Type.Result:	SetResultItemSlot(level, matchMission);									break;
		}
	}
	
	//-----------
	// method
	//-----------
	private void SetViewItemSlot(int level, int comboCount)
	{
		SetColorThumbBox(CustomColor.Color_20);

		List<SeasonGameMissionComboRewardData> lstData = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
		if (null != lstData)
		{
			// The last entry's combo is the bar's full length. For example, tiers 3, 5 and 10
			// place slots at rates 0.3, 0.5 and 1.0.
			int mCombo = lstData[lstData.Count - 1].missionCombo;
			for (int i = 0; i < lstData.Count; ++i)
			{
				// Tiers beyond the number of slot objects are not shown.
				if (uiItem.Length <= i)
				{
					break;
				}
				SetProgressRate(lstData[i].missionCombo, mCombo);
				uiItem[i].ApplyView(comboCount, lstData[i], GetThumbPosition());
			}
			// isSuccess is true, so SetLabelThumbBox takes its success branch and the -1 never
			// appears.
			SetLabelThumbBox(-1, comboCount, true);
			// This runs last so the bar ends at the player's combo instead of the last tier's
			// position; for example, combo 4 of 10 gives 0.4.
			SetProgressRate(comboCount, mCombo);
		}
	}
	
	private void SetResultItemSlot(int level, Season.MatchMission matchMission)
	{
		// A failed result tints the thumb, arrow and bar box with Color_12, and a success tints
		// them with Color_20.
		SetColorThumbBox(!matchMission.isSucceeded ? CustomColor.Color_12 : CustomColor.Color_20);

		List<SeasonGameMissionComboRewardData> lstData = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
		if (null != lstData)
		{
			int mCombo = lstData[lstData.Count - 1].missionCombo;
			for (int i = 0; i < lstData.Count; ++i)
			{
				if (uiItem.Length <= i)
				{
					break;
				}
				SetProgressRate(lstData[i].missionCombo, mCombo);
				uiItem[i].ApplyResult(i, matchMission, lstData, GetThumbPosition());
			}

			SetLabelThumbBox(matchMission.prevMission.comboCount, matchMission.playMission.comboCount, matchMission.isSucceeded);
			// A failed mission keeps the bar at the previous combo, and a success moves it to the
			// new combo.
			SetProgressRate(!matchMission.isSucceeded ? matchMission.prevMission.comboCount : matchMission.comboCount, mCombo);
		}
	}

	private void SetProgressRate(int currCombo, int maxRound)
	{
		// A zero or negative combo gives rate 0.
		float rate = 0 >= currCombo ? 0 : (float)currCombo / maxRound;

		UIUtil.SetProgressBar(progressBar_Rate, rate, true);
		progressBar_Rate.Start();
	}

	private void SetLabelThumbBox(int prevCombo, int currCombo, bool isSuccess)
	{
		// On failure the label shows the previous combo plus one, so 2 becomes 3. On success it
		// shows the current combo.
		UIUtil.SetLabel(label_ComboCount, !isSuccess ? Manage.Utility.GetStringFormat(911202, new object[]{ prevCombo + 1 }) : Manage.Utility.GetStringFormat(911033, new object[]{ currCombo }));
	}

	private void SetColorThumbBox(UIColor color)
	{
		UIUtil.SetColor(sprite_ThumbBox,	color);
		UIUtil.SetColor(sprite_ThumbArrow,	color);
		UIUtil.SetColor(sprite_ProgressBox, color);
	}

	private Vector3 GetThumbPosition()
	{
		return thumb.localPosition;
	}
}
