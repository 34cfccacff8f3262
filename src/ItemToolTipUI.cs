/*
 * Panel that shows one line of text for an item and follows a target GameObject. Show sets the
 * target, fills the label from the item's table data and resizes the frame around it. Update then
 * copies the target's position and scale each frame, and hides the panel once the target is gone
 * or inactive. The text depends on the item kind: player pieces are checked first, then equipment,
 * money-like filters, or a default name-and-count line.
 */
using UnityEngine;

public class ItemToolTipUI : UIBase
{
	public const float defaultShowTime = 2.0f;

	[SerializeField]
	GameObject go_attached;
	[SerializeField]
	UILabel label_tooltip;

	UISprite sprite_BG;
	UISprite sprite_Edge;

	Vector2 spacing = new Vector2(20, 20);

	public override void Init()
	{
		base.Init();

		sprite_BG = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_BG");
		sprite_Edge = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_Edge");
	}

	public override void Clear()
	{
		base.Clear();
	}

    public override bool Shuts()
    {
        return false;
    }

	public void Show(ItemUnit item, GameObject go, float showTime = defaultShowTime)
	{
		SetActive(true);

		go_attached = go;

		UIUtil.SetLabel(label_tooltip, GetItemToolTip(item));

		// The frame is sized after the label is set, so it uses the new text's width and height.
		CalcFrame();
		// Calling Update directly places the panel on the target at once instead of waiting for
		// the next frame.
		Update();
	}

	public void Hide()
	{
		go_attached = null;
		SetActive(false);
	}

	void Update()
	{
		if (null == go_attached || !go_attached.activeInHierarchy)
		{
			UIUtil.SetActive(this, false);
			return;
		}

		transform.position = go_attached.transform.position;
		transform.localScale = go_attached.transform.localScale;
	}

	string GetItemToolTip(ItemUnit item)
	{
		var data = Manage.Utility.GetItemData(item.itemID);

		if (null == data)
		{
			return "--NONE--";
		}

		// Player pieces are checked before the filter switch, so they never reach the equipment or
		// money branches.
		if (data.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
		{
			return GetPlayerPieceToolTip(data, item);
		}

		switch (data.filter)
		{
			case ITEM_FILTER.Equip:
				{
					return GetEquipItemToolTip(data, item);
				}
			case ITEM_FILTER.GameMoney:
			case ITEM_FILTER.Cash:
			case ITEM_FILTER.Mileage:
				{
					return GetGameMoneyToolTip(data, item);
				}
			default:
				{
					return GetDefaultItemToolTip(data, item);
				}
		}

	}

	string GetPlayerPieceToolTip(ItemTBLData data, ItemUnit item)
	{
		// The item count is used as the key into PlayerTBL here; with no matching row the tooltip
		// is just a dash.
		PlayerData player = PlayerTBL.GetData(item.itemCount);

		if (null != player)
		{
			return Manage.Utility.GetStringFormat(900078,
				PlayerDefineKindTBL.GetKindNameKor(player.kind),
				Card.Utility.GetPlayerYearAndName(player));
		}

		return "-";
	}

	string GetDefaultItemToolTip(ItemTBLData data, ItemUnit item)
	{
		if (!item.isValid)
		{
			return Manage.Utility.GetString(data.itemName);
		}

		return Manage.Utility.GetStringFormat(900072, Manage.Utility.GetString(data.itemName), Manage.Utility.GetMoneyText(item.itemCount));
	}

	string GetGameMoneyToolTip(ItemTBLData data, ItemUnit item)
	{
		if (!item.isValid)
		{
			return Manage.Utility.GetString(data.itemName);
		}

		return Manage.Utility.GetStringFormat(900071, Manage.Utility.GetString(data.itemName), Manage.Utility.GetMoneyText(item.itemCount));
	}

	string GetEquipItemToolTip(ItemTBLData data, ItemUnit item)
	{
		PlayerEquipData equip = EquipListTBL.GetData((EQUIP_ITEM_ID)data.itemEffectValue);
		if (null == equip)
		{
			return GetDefaultItemToolTip(data, item);
		}

		int StringId = 900074;

		string[] ArrAbility = new string[3];
		int iCount = 0;
		// Only the first three valid stats are kept; any later valid ones are skipped.
		foreach (AddStatData addData in equip.addStat)
		{
			if (addData.isValid && iCount < 3)
			{
				ArrAbility[iCount++] = Manage.Utility.GetStringFormat(900073,
					Manage.Utility.GetAddStatName(addData.statType),
					addData.statValue.ToString());
			}
		}
		// The format is picked by how many stats were filled: 0 keeps 900074, 1 gives 900075, 2
		// gives 900076 and 3 gives 900077; empty slots print a dash.
		if (2 < iCount)
		{
			StringId = 900077;
		}
		else if (1 < iCount)
		{
			StringId = 900076;
		}
		else if (0 < iCount)
		{
			StringId = 900075;
		}

		return Manage.Utility.GetStringFormat(StringId,
			GetDefaultItemToolTip(data, item),
			!string.IsNullOrEmpty(ArrAbility[0]) ? ArrAbility[0] : "-",
			!string.IsNullOrEmpty(ArrAbility[1]) ? ArrAbility[1] : "-",
			!string.IsNullOrEmpty(ArrAbility[2]) ? ArrAbility[2] : "-");
	}

	void CalcFrame()
	{
		if (null != sprite_BG && null != sprite_Edge)
		{
			// Example: a label of 100 by 40 gives a background of 120 by 60 and an edge of 121 by
			// 61.
			sprite_BG.width = label_tooltip.width + (int)spacing.x;
			sprite_BG.height = label_tooltip.height + (int)spacing.y;

			sprite_Edge.width = sprite_BG.width + 1;
			sprite_Edge.height = sprite_BG.height + 1;
		}
	}
}
