/*
 * Draws one row of the set collection: background color, set name, grade icon, one bonus view per
 * set tier and icons of the set's equipment pieces. Apply calls five setters in order. Each
 * EquipSetStatViewUI selects one tier by using enum_SetType as an index into setDatas. Its second
 * Apply overload also colors the tier by comparing it with the player's equipped set count. The
 * icons come from PlayerEquip items in the item table, keeping one item per equip type for the
 * set's id.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class EquipSetCollectionItemListUI : UIBase
{
	#region UIControls
	[SerializeField] UISprite sprite_BackImg;
	[SerializeField] UILabel label_SetName;
	[SerializeField] UISprite sprite_GradeIcon;

	// 스탯 뷰 
	[System.Serializable]
	public class EquipSetStatViewUI
	{
		/// <summary>
		/// The values are used as indices into setDatas: First is 0 and Secound is 1.
		/// </summary>
		public enum SetNoType
		{
			First,
			Secound,
		}

		public SetNoType enum_SetType;

		public UIGrid uiGrid;

		public UILabel label_SetName;
		public GameObject goRootStat1;
		public UILabel label_Stat1;
		public UISprite sprite_StatBG1;

		public GameObject goRootStat2;
		public UILabel label_Stat2;
		public UISprite sprite_StatBG2;

		/// <summary>
		/// The tier chosen by the last Apply. It is null when the data is missing or the index is
		/// past the end of setDatas.
		/// </summary>
		EquipSetUnit setUnit;

		/// <summary>
		/// Reset runs first, so a missing tier leaves the name empty and the stats hidden. Both
		/// backgrounds use color 9.
		/// </summary>
		public void Apply(EquipSetData setData)
		{
			Reset();

			// Example: with one entry in setDatas, Secound gives index 1, 1 >= 1 is true, and
			// setUnit is null.
			setUnit = (setData == null || (int)enum_SetType >= setData.setDatas.Count) ? null : setData.setDatas[(int)enum_SetType];

			if (setUnit != null)
			{
				UIUtil.SetLabel(label_SetName, Utility.GetStringFormat(932108, setData.setDatas[(int)enum_SetType].setCount));

				SetOption1(setData);

                UIUtil.SetColor(sprite_StatBG1, ContentsColorTBL.GetColor(9));
                UIUtil.SetColor(sprite_StatBG2, ContentsColorTBL.GetColor(9));
			}
		}

		/// <summary>
		/// The background is color 9 while this tier's setCount is above the player's equipped
		/// setCount, and color 20 otherwise. With a tier of 4, an equipped count of 2 gives 9, and
		/// 4 or more gives 20.
		/// </summary>
		public void Apply(PlayerBase player , EquipSetData _eqSet)
		{
			Reset();

			setUnit = (_eqSet == null || (int)enum_SetType >= _eqSet.setDatas.Count) ? null : _eqSet.setDatas[(int)enum_SetType];

			if (setUnit != null)
			{
				UIUtil.SetLabel(label_SetName, Utility.GetStringFormat(932108, _eqSet.setDatas[(int)enum_SetType].setCount));
				SetOption1(_eqSet);
				SetEquip equipSet = player.equipment.GetSetEquip(_eqSet.uID);
				if (equipSet != null && setUnit != null)
				{
					UIUtil.SetColor(sprite_StatBG1, setUnit.setCount > equipSet.setUnitData.setCount ? ContentsColorTBL.GetColor(9) : ContentsColorTBL.GetColor(20));
                    UIUtil.SetColor(sprite_StatBG2, setUnit.setCount > equipSet.setUnitData.setCount ? ContentsColorTBL.GetColor(9) : ContentsColorTBL.GetColor(20));
				}
				else
				{
                    UIUtil.SetColor(sprite_StatBG1, ContentsColorTBL.GetColor(9));
                    UIUtil.SetColor(sprite_StatBG2, ContentsColorTBL.GetColor(9));
				}
			}
		}

		/// <summary>
		/// Clears the name and hides both stat roots. Only SetOption1 turns goRootStat1 back on.
		/// </summary>
		void Reset()
		{
			UIUtil.SetLabel(label_SetName, string.Empty);

			UIUtil.SetActive(goRootStat1, false);
			UIUtil.SetActive(goRootStat2, false);
		}

		/// <summary>
		/// Checks the list and the index again, then writes the stat name and value into
		/// label_Stat1.
		/// </summary>
		void SetOption1(EquipSetData _eqSet)
		{
			if (_eqSet != null)
			{
				bool bValid = _eqSet.setDatas != null && (int)enum_SetType < _eqSet.setDatas.Count;
				UIUtil.SetActive(goRootStat1, bValid);

				if (bValid)
				{
					EquipSetUnit statUnit = _eqSet.setDatas[(int)enum_SetType];
					UIUtil.SetLabel(label_Stat1, Utility.GetStringFormat(932127, GetAddStatName(statUnit.addStats.statType),  statUnit.addStats.statValue));
				}
			}
		}

		/// <summary>
		/// Maps an AddStatType to its localized name. Any type not listed returns an empty string.
		/// </summary>
		public static string GetAddStatName(AddStatType statType)
		{
			switch(statType)
			{
			case AddStatType.P_Power: return Utility.GetString(932110);
			case AddStatType.P_Control: return Utility.GetString(932111);
			case AddStatType.P_Movement: return Utility.GetString(932112);
			case AddStatType.P_Speed: return Utility.GetString(932113);
			case AddStatType.P_Stamina: return Utility.GetString(932114);
			case AddStatType.P_Spirits: return Utility.GetString(932115);
			case AddStatType.P_Recovery: return Utility.GetString(932116);
			case AddStatType.B_Contact: return Utility.GetString(932117);
			case AddStatType.B_Power: return Utility.GetString(932118);
			case AddStatType.B_BattingEye: return Utility.GetString(932119);
			case AddStatType.C_Speed: return Utility.GetString(932120);
			case AddStatType.C_Defense: return Utility.GetString(932121);
			case AddStatType.C_Throw: return Utility.GetString(932122);
			case AddStatType.B_AllStat: return Utility.GetString(932123);
			case AddStatType.P_AllStat: return Utility.GetString(932124);
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// One view per tier slot, each with its own enum_SetType.
	/// </summary>
	[SerializeField] public EquipSetStatViewUI[] uiSetStatViews;
	#endregion

	#region UIProperties
    /// <summary>
    /// Icons spawned by SetEquipIconList. The list is cleared on every call.
    /// </summary>
    public List<EquipmentEquipInfoItemUI> equipInfoItems { get; private set; }
	[SerializeField] UIGrid uiGrid_EquipIcon;
	#endregion

	[SerializeField] UIBase goPrefab;

	GameObjectPool goPool;

	#region UIBase
	public override void Init()
	{
		base.Init();
	}
	#endregion

	/// <summary>
	/// Every setter takes the same set, and setData must not be null.
	/// </summary>
	public void Apply(EquipSetData setData)
	{
		SetBackImg(setData);
		SetSetName(setData);
		SetGradeIcon(setData);
		SetSetStat(setData);
		SetEquipIconList(setData);
	}

	/// <summary>
	/// Uses a fixed color whatever the set is.
	/// </summary>
	void SetBackImg(EquipSetData setData)
	{
		UIUtil.SetColor(sprite_BackImg, ContentsColorTBL.GetColor(2));
	}

	void SetSetName(EquipSetData setData)
	{
		UIUtil.SetLabel(label_SetName, setData.nameNO);
	}

	void SetGradeIcon(EquipSetData setData)
	{
		// If the grade is unknown, the sprite is left as it was.
		EquipGradeData gradeData = EquipGradeTBL.GetData(setData.equupGrade);
		if(gradeData != null)
		{
			UIUtil.SetSprite(sprite_GradeIcon, gradeData.gradeIcon);
		}
	}

	void SetSetStat(EquipSetData setData)
	{
		if(uiSetStatViews != null && 0 < uiSetStatViews.Length)
		{
			foreach(var views in uiSetStatViews)
				views.Apply(setData);
		}
	}

	/// <summary>
	/// Returns the old icons to the pool, then spawns one icon per unit. Each icon is initialized
	/// before Apply, and an icon whose unit is null is still added to the list.
	/// </summary>
	void SetEquipIconList(EquipSetData setData)
	{
		ClearPool();

        ItemUnitsEx itemUnits = GetItemTBLDatasBySetEquip(setData.uID);
		for(int idx=0; idx<itemUnits.count; idx++)
		{
			GameObject spawnObj = goPool.AddChild(uiGrid_EquipIcon.gameObject);
			if(spawnObj != null)
			{
                EquipmentEquipInfoItemUI equipItemUI = spawnObj.GetComponent<EquipmentEquipInfoItemUI>();
				if (equipItemUI != null)
				{
					equipItemUI.Init();
                    ItemUnitEx item = itemUnits.At(idx);
					if (item != null)
					{
						equipItemUI.Apply(item);
					}

					equipInfoItems.Add(equipItemUI);
				}
			}

			uiGrid_EquipIcon.Reposition();
		}
	}

    /// <summary>
    /// Goes through PlayerEquip items, looks up each item's equipment by itemEffectValue and keeps
    /// the items whose setID matches, each with quantity 1. setEquipType collects the equip types
    /// already added, and a new item is kept only when BinarySearch reports its type as absent.
    /// </summary>
    ItemUnitsEx GetItemTBLDatasBySetEquip(int setID)
	{
        ItemUnitsEx unitsEx = new ItemUnitsEx();
		List<ItemTBLData> items = ItemTBL.GetDataListByCategory( ITEM_EFFECT_CATEGORY.PlayerEquip );
		if(items != null && 0 < items.Count)
		{
			List<int> setEquipType = new List<int>();
			foreach(ItemTBLData data in items)
			{
				PlayerEquipData equip = EquipListTBL.GetData(data.itemEffectValue);
				if(equip != null && equip.setID == setID && setEquipType.BinarySearch(equip.equipType) < 0)
				{
                    // The unit and its type are recorded only when the unit is valid.
                    ItemUnitEx unitEx = new ItemUnitEx(data.uID, 1);
					if(unitEx.isValid)
					{
						unitsEx.Add(unitEx);
                        setEquipType.Add(equip.equipType);
					}
				}
			}
		}

        return unitsEx;
	}

	/// <summary>
	/// Creates the icon pool on first use, returns the icons under the grid, asks for a relayout
	/// only when something was removed, and resets the tracked list.
	/// </summary>
	void ClearPool()
	{
		if(null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject,UIManager.LoadOBJ(new UIResc(goPrefab)),11,11);
		}

		if (goPool.Remove(uiGrid_EquipIcon.gameObject))
		{
			uiGrid_EquipIcon.repositionNow = true;
		}

		if (equipInfoItems == null)
			equipInfoItems = new List<EquipmentEquipInfoItemUI>();

		equipInfoItems.Clear();		
	}
}
