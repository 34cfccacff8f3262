/*
 * Shows one row of the rank history list as either a rank sprite or a reward item, and applying
 * one clears the other.
 */
using UnityEngine;
using System;
using Match;
using Versus;

public class HistoryRankInfoItemUI : UIBase 
{
	[Serializable]
	public struct RankInfoUI
	{
		public GameObject	goItemRoot;
		public UISprite		sprite_Item;
		public UILabel		label_Item;

		public void Apply(string spriteName)
		{
			// A null or empty sprite name hides the root and sets nothing else.
			UIUtil.SetActive(goItemRoot, !string.IsNullOrEmpty(spriteName));
			if (null == goItemRoot || false == goItemRoot.activeSelf)
				return ;

			UIUtil.SetActive(sprite_Item, true);
			UIUtil.SetSprite(sprite_Item, spriteName);
			UIUtil.SetLabel(label_Item, 900151);
		}
	}

	[SerializeField] private RankInfoUI	uiRankInfo = new RankInfoUI();
	[SerializeField] private Unit.ItemUnitUX uxRewardItem = new Unit.ItemUnitUX();
	
	//========================================================
	public void Init(UIResc item_prefab)
	{
		// The reward item is set up only when its root is assigned.
		if (uxRewardItem.goItemRoot != null)
			uxRewardItem.Init(item_prefab, Singleton<ItemToolTip>.Inst);
	}
	
	public void ApplyRank(string spriteName)
	{
		// A "-" name hides the whole row, as does an empty name below.
		if ("-" == spriteName)
		{
			SetActive(false);
			return ;
		}

		UIUtil.SetActive(this, !string.IsNullOrEmpty(spriteName));
		if (false == isActive)	return ;
		uiRankInfo.Apply(spriteName);
		// Applies an empty ItemUnit to clear any reward item shown before.
		uxRewardItem.Apply(new ItemUnit(), true);
	}
	
	//==============================================================
	public void ApplyReward(int itemUID, int count, bool isNameMark)
	{
		ApplyReward(new ItemUnit(itemUID, count), isNameMark);
	}
	
	public void ApplyReward(ItemUnit item, bool isNameMark)
	{
		// Rows for invalid items are hidden, and isNameMark true passes false as the viewer's
		// first flag.
		UIUtil.SetActive(this, item.isValid);
		if (false == isActive)	return ;
		if (null != uxRewardItem.gcItemUnit)
			uxRewardItem.gcItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(!isNameMark, true, 0));
			
		uxRewardItem.Apply(item, true);
		// Passing null hides the rank sprite block.
		uiRankInfo.Apply(null);
	}
}
