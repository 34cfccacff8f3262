/*
 * Drives the stat-training panel for one player. Apply loads the player into a PlayerTraining
 * model, binds each row item to its list entry and routes row clicks to OnAbilityAction.
 * OnAbilityAction updates the model and re-runs Refresh, which enables or disables the up buttons
 * and the confirm button. Confirming passes only raised stats to AbilityAction. Clearing checks
 * cash against a cost looked up by card kind, asks for confirmation and then calls
 * AbilityClearAction.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class PlayerAbilityUI : MonoBehaviour
{
	[SerializeField]
	UILabel[]					label;

	[SerializeField]
	PlayerAbilityItem[]			AbilityItem;

	[SerializeField]
	UIButton					Button_AbilityOk;

	[SerializeField]
	UIButton					Button_AbilityClear;

	[SerializeField]
	UILabel						label_AbilityPoint;

	[SerializeField]
	UILabel						label_Lv;
	
	[SerializeField]
	UISlider					slider_Lv;

	public Action<int, List<TrainingPoint>>	AbilityAction;
	public Action<int>						AbilityClearAction;
	public Action							LvAction;

	PlayerTraining trainingData = new PlayerTraining();

	public int buttonTypeNo { get; private set; }

	public void Start()
	{
		UIUtil.SetLabel( label[0], 921002 );
		UIUtil.SetLabel( label[1], 921003 );
		UIUtil.SetLabel( label[2], 921004 );
		UIUtil.SetLabel( label[3], 921006 );
		UIUtil.SetLabel( label[4], 921007 );
		UIUtil.SetLabel( label[5], 921005 );
		UIUtil.SetLabel( label[6], 900081 );
	}

	public void Apply(PlayerBase player, int btntype)
	{
		trainingData.Apply(player);
		trainingData.SetNeedPoint();
		buttonTypeNo = btntype;

		// Rows are indexed by the model's list, so AbilityItem needs at least as many entries as
		// trainingData.list.
		for (int i = 0; i < trainingData.list.Count; ++i)
		{
			AbilityItem[i].Apply(i, trainingData.list[i]);
			AbilityItem[i].ClickAction = new Action<int,int>(OnAbilityAction);
		}

		Refresh();
		SetEnabelClearButton(trainingData);

		slider_Lv.value = Utility.GetExpRateAtPlayerLevel(player.cardKind, player.trainingEXP, player.playerLevel);
		UIUtil.SetLabel(label_Lv, string.Format(Utility.GetString(900209), player.playerLevel.ToString()));
	}

	public void OnAbilityOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		List<TrainingPoint> list = new List<TrainingPoint>();
		for (int i = 0; i < trainingData.list.Count; ++i)
		{
			// Only stats raised in this session are sent; for example, added values 2, 0, 1 send
			// the first and third entries.
			if (0 < trainingData.list[i].stat.statAddValue)
			{
				list.Add(trainingData.list[i]);
			}
		}
		
		AbilityAction( trainingData.playerBase.uniqueID, list );
	}

	public void OnAbilityClear()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// The cost is looked up by the player's card kind and compared with the user's cash
		// balance. When cash is short, the dialog's Ok opens the shop instead of resetting.
		int requireGold = ManageLevelupResetPointTBL.GetData(trainingData.playerBase.cardKind);
		// 필요한 캐시보다 유저의 캐시가 적을때
		if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < requireGold)
		{
			MessageBoxUI.Open(MsgType.OkCancel, OnMsgShopRefreshCash, NotiType.Question, 921005, 900305);
		}
		else
		{
			MessageBoxUI.Open(MsgType.OkCancel, OnTrainingClearCheck, NotiType.Question,
				923004, 923005, 0, 0, ManageLevelupResetPointTBL.GetData(trainingData.playerBase.cardKind));
		}
				
	}

	void OnMsgShopRefreshCash(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			ShopPopUp.Open(6, 0);
		}
	}

	public void OnLv()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		LvAction();
	}

	void Refresh()
	{
		for (int i = 0; i < trainingData.list.Count; ++i)
		{
			// An up button is disabled when the stat has reached the common maximum or the
			// remaining points are below its cost. For example, 3 points left with a cost of 5
			// disables it.
			if (GameCommonTBL.GetData(GameCommonData.DefaultStatMax) <= trainingData.list[i].stat.statTotalValue)
			{
				AbilityItem[i].UpdateBtnState(PlayerAbilityItem.ButtonType.Up, false);
				continue;
			}
			else if (trainingData.subtractionUsePoint < trainingData.list[i].needPoint)
			{
				AbilityItem[i].UpdateBtnState(PlayerAbilityItem.ButtonType.Up, false);
				continue;
			}

			AbilityItem[i].UpdateBtnState(PlayerAbilityItem.ButtonType.Up, true);
		}

		// Confirm is enabled only while some points have been spent.
		UIUtil.SetButton(Button_AbilityOk, trainingData.totalUsePoint == 0 ? false : true);
		label_AbilityPoint.text = trainingData.subtractionUsePoint.ToString();
	}

	void OnAbilityAction(int index, int value)
	{
		// The result of applying the +1 or -1 to the model decides whether this row's down button
		// stays enabled.
		AbilityItem[index].UpdateBtnState(PlayerAbilityItem.ButtonType.Down, trainingData.CalculateInformation(index, value));
		AbilityItem[index].Refresh(trainingData.list[index]);
		Refresh();
	}

	void SetEnabelClearButton(PlayerTraining pData)
	{
		// Clear is enabled as soon as any trained stat of the player is nonzero.
		for (int i = 0; i < (int)PlayerAddStat.Max; ++i)
		{
			// 능력치 증가가 있는지 검사함
			if (pData.playerBase.trainingStatus.Get((PlayerAddStat)i) != 0)
			{
				UIUtil.SetButton(Button_AbilityClear, true);
				return;
			}
		}

		UIUtil.SetButton(Button_AbilityClear, false);
	}

	void OnTrainingClearCheck(MsgID id)
	{
		if (id != MsgID.Ok)
			return;

		// Level 1 players and players without any trained stat return silently. Cash is checked
		// once more before AbilityClearAction is called.
		if (trainingData.playerBase.playerLevel == 1)
			return;

		bool bAddStat = false;
		for (int i = 0; i < (int)PlayerAddStat.Max; ++i)
		{
			// 능력치 증가가 있는지 검사함
			if (trainingData.playerBase.trainingStatus.Get((PlayerAddStat)i) != 0)
			{
				bAddStat = true;
				break;
			}
		}

		if (!bAddStat)
			return;

		long requireGold = ManageLevelupResetPointTBL.GetData(trainingData.playerBase.cardKind);
		if ( requireGold > Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) )
		{
			MessageBoxUI.Open(MsgType.OkCancel, OnChangeShopScene, NotiType.Question, 0, 900305);
			return;
		}

		AbilityClearAction(trainingData.playerBase.uniqueID);
	}

	void OnChangeShopScene(MsgID id)
	{
	}
}
