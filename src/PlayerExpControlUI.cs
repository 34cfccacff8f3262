/*
 * Lets the user plan how many exp items to use on one card, then send the plan. Apply loads the
 * card into a PlayerExp model and rebuilds one pooled row per item gathered for effect category
 * 12. Row clicks change the planned counts in that model, and Refresh redraws the buttons, level,
 * percent, points and sliders from it. OK sends the card's uniqueID and the planned list through
 * ExpAction. Cancel resets the plan, and the shop button passes the card's uniqueID to ShopAction.
 */
using Auction;
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;
public class PlayerExpControlUI : UIBase
{
	/// <summary>
	/// Init fills nine labels, so the array needs at least nine entries.
	/// </summary>
	[SerializeField]
	private UILabel[] label;

	[SerializeField]
	private UILabel label_lv;

	[SerializeField]
	private UILabel label_lvPercent;

	[SerializeField]
	private UILabel label_point;

	[SerializeField]
	private UISlider slider_lv;

	/// <summary>
	/// Shows the rate with nothing planned; Refresh hides it once the planned level differs from
	/// the card's level.
	/// </summary>
	[SerializeField]
	private UISlider slider_oldlv;

	[SerializeField]
	private UIButton BtnOk;

	[SerializeField]
	private UIButton BtnCancel;

	[SerializeField]
	private GameObjectPool pool;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private GameObject EmptyGroup;

	[SerializeField]
	private GameObject EnableGroup;

	[SerializeField]
	private UIScrollView scrollview;

	public Action<int, List<ExpPoint>> ExpAction;

	public Action<int> ShopAction;

	private PlayerBase player;

	/// <summary>
	/// Card plus planned item counts; reloaded from the card by Apply, Apply_ItemList and OnCancel.
	/// </summary>
	private PlayerExp expData = new PlayerExp();

	public int buttonTypeNo
	{
		get;
		private set;
	}

	public override void Init()
	{
		this.pool.Init();
		UIUtil.SetLabel(this.label[0], 921008, null);
		UIUtil.SetLabel(this.label[1], 921009, null);
		UIUtil.SetLabel(this.label[2], 921010, null);
		UIUtil.SetLabel(this.label[3], 900081, null);
		UIUtil.SetLabel(this.label[4], 900082, null);
		UIUtil.SetLabel(this.label[5], 921006, null);
		UIUtil.SetLabel(this.label[6], 921012, null);
		UIUtil.SetLabel(this.label[7], 923000, null);
		UIUtil.SetLabel(this.label[8], 923001, null);
	}

	public void Apply(PlayerBase _player, int btntype)
	{
		this.player = _player;
		this.expData.Apply(this.player);
		this.buttonTypeNo = btntype;
		this.Apply_ItemList();
	}

	public void Apply_ItemList()
	{
		List<ItemData> list;
		Singleton<ItemManager>.Inst.GatherItemByEffCategory(12, out list);
		if (list.Count == 0)
		{
			this.EmptyGroup.SetActive(true);
			this.EnableGroup.SetActive(false);
		}
		else
		{
			this.EmptyGroup.SetActive(false);
			this.EnableGroup.SetActive(true);
		}
		// Returns every existing row to the pool before new ones are added, so rows do not pile up
		// between calls.
		this.pool.Remove(this.grid.gameObject);
		int num = 0;
		// Reloads the model from the card before rows are bound to its entries by index.
		this.expData.Apply(this.player);
		foreach (ItemData current in list)
		{
			GameObject gameObject = this.pool.AddChild(this.grid.gameObject);
			PlayerExpControlItem component = gameObject.GetComponent<PlayerExpControlItem>();
			if (!(null == component))
			{
				component.Apply(num, current, this.expData.GetExpPoint(num));
				component.ClickAction = new Action<int, PlayerExpControlItem.ButtonType>(this.OnExpAction);
				// num counts only rows that have a PlayerExpControlItem and is the index each row
				// reports back to OnExpAction.
				num++;
			}
		}
		this.Refresh();
		this.grid.Reposition();
		this.scrollview.ResetPosition();
		// Set after Refresh, from the just-reloaded model, so it marks the level with no items
		// planned.
		this.slider_oldlv.value = Utility.GetExpRateAtPlayerLevel(this.expData.playerBase.cardKind, this.expData.totalExp, this.expData.nextLevel);
	}

	private void Refresh()
	{
		bool state = false;
		for (int i = 0; i < this.expData.listExpPoint.Count; i++)
		{
			ExpPoint expPoint = this.expData.GetExpPoint(i);
			Transform transform = (!(null != this.grid)) ? null : this.grid.GetChild(i);
			PlayerExpControlItem playerExpControlItem = (!(null != transform)) ? null : transform.GetComponent<PlayerExpControlItem>();
			if (!(null == playerExpControlItem))
			{
				// Up stays on while the planned level is below maxLevelData and fewer of this item
				// are planned than owned. For example, with 3 owned and 3 planned, Up turns off
				// and Down stays on.
				if (this.expData.nextLevel < this.expData.maxLevelData && expPoint.itemUseCount < expPoint.itemCurCount)
				{
					playerExpControlItem.UpdateBtnState(PlayerExpControlItem.ButtonType.Up, true);
				}
				else
				{
					playerExpControlItem.UpdateBtnState(PlayerExpControlItem.ButtonType.Up, false);
				}
				if (expPoint.itemUseCount > 0)
				{
					playerExpControlItem.UpdateBtnState(PlayerExpControlItem.ButtonType.Down, true);
					state = true;
				}
				else
				{
					playerExpControlItem.UpdateBtnState(PlayerExpControlItem.ButtonType.Down, false);
				}
				playerExpControlItem.Refresh(expPoint);
			}
		}
		// OK and Cancel are enabled only when at least one row has a planned count above zero.
		UIUtil.SetButton(this.BtnOk, state, null, null);
		UIUtil.SetButton(this.BtnCancel, state, null, null);
		UIUtil.SetLabel(this.label_lv, Utility.GetStringFormat(900209, new object[]
		{
			this.expData.nextLevel
		}), null);
		float expRateAtPlayerLevel = Utility.GetExpRateAtPlayerLevel(this.expData.playerBase.cardKind, this.expData.totalExp, this.expData.nextLevel);
		UIUtil.SetLabel(this.label_lvPercent, Utility.GetPercentString(expRateAtPlayerLevel, 1), null);
		UIUtil.SetLabel(this.label_point, Utility.GetMoneyText(this.expData.trainingPoint), null);
		this.slider_lv.value = expRateAtPlayerLevel;
		// The old-level bar is shown only while the planned level still equals the card's current
		// level.
		this.slider_oldlv.gameObject.SetActive(this.expData.nextLevel == this.player.playerLevel);
	}

	private void OnExpAction(int index, PlayerExpControlItem.ButtonType type)
	{
		if (type == PlayerExpControlItem.ButtonType.Up)
		{
			this.expData.CalculateAdd(index);
		}
		else
		{
			this.expData.CalculateSub(index);
		}
		this.Refresh();
	}

	public void OnOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// ExpAction is called without a null check, so it must be assigned before OK is pressed.
		this.ExpAction(this.expData.playerBase.uniqueID, this.expData.listExpPoint);
	}

	public void OnCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// Clears the plan and reloads it from the stored card; rows are not rebuilt, so items are
		// not gathered again.
		this.expData.Reset();
		this.expData.Apply(this.player);
		this.Refresh();
	}

	public void OnShop()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.ShopAction != null)
		{
			this.ShopAction(this.player.uniqueID);
		}
	}
}
