/*
 * Draws one player card in the list: the base card, the name and its selection colour, and one
 * icon per equipment slot. The isPress flag set by a long press decides whether the next click is
 * passed on.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectPlayerInfoItemUI : CardUI
{
	[SerializeField] private UISprite sprite_Selected;

	public Unit.PlayerBaseUI uiPlayerBase;
	public EquipGradeIconItemUI[] uiEquipIcons;

	public bool isPress { get; private set; }

	public override void Apply(PlayerBase player)
	{
		base.Apply(player);

		SetPlayerBase(player);
		SetEquipIcons(player);
	}

	public void SetSelected(bool bActive)
	{
		UIUtil.SetActive(sprite_Selected, bActive);

		if (null != uiPlayerBase)
		{
			// Selected cards use content colour 7 for the name and unselected ones use colour 8.
			uiPlayerBase.SetPlayerNameColor(bActive == false ? ContentsColorTBL.GetColor(8) : ContentsColorTBL.GetColor(7));
		}
	}

	public void OnCardClick()
	{
		// A click that arrives while isPress is set is dropped and clears the flag, so the click
		// ending a long press without a press handler does not also select.
		if (isPress)
		{
			isPress = false;
			return;
		}

		// The sound plays once if either handler is set. Then onClick gets the player id and
		// onClickUID gets the card's unique id.
		if (onClick != null || onClickUID != null)
		{
			AppSound.PlayUISound(UIEffectSound.MenuSelect);
		}

		if (onClick != null) onClick(playerID);
		if (onClickUID != null) onClickUID(uniqueID);
	}

	public void OnLongPress()
	{
		isPress = true;

		if (onPressEvent != null)
		{
			onPressEvent(uniqueID);

			OnLongPressRelease();
		}

		// Re-applies the current highlight state so that the name colour matches it.
		SetSelected(sprite_Selected.isActiveAndEnabled);
	}
	public void OnLongPressRelease()
	{
		if (onReleaseEvent != null)
		{
			onReleaseEvent(uniqueID);
		}

		isPress = false;

		SetSelected(sprite_Selected.isActiveAndEnabled);
	}

	private void SetPlayerBase(PlayerBase player)
	{
		if (player != null && null != uiPlayerBase)
		{
			uiPlayerBase.Apply(player);
		}
	}

	private void SetEquipIcons(PlayerBase player)
	{
		// Each icon's index is mapped to an equipment type by FindEquipUnit, and every icon also
		// gets the player's set-equip state.
		int loop = 0;
		List<EquipUnit> equips = player.GetEquipList();
		foreach(var icon in uiEquipIcons)
		{
			uiEquipIcons[loop].Apply(player.equipment.setEquips,
						                FindEquipUnit(loop, player.isPitcher, equips));
			++loop;
		}
	}

	private EquipUnit FindEquipUnit(int index, bool bPitcher, List<EquipUnit> list)
	{
		// Pitchers and batters use different types for indexes 0 to 5, and batter index 4 takes an
		// ankle guard first, then an elbow guard. An index outside 0 to 5, an empty or null list,
		// or a missing type gives null.
		if (null != list && 0 < list.Count)
		{
			if (bPitcher)
			{
				switch (index)
				{
					case 0: return IsValidEquip(EquipType.PitcherGoggles, list);
					case 1: return IsValidEquip(EquipType.PitcherBubblegum, list);
					case 2: return IsValidEquip(EquipType.PitcherNecklace, list);
					case 3: return IsValidEquip(EquipType.PitcherGlove, list);
					case 4: return IsValidEquip(EquipType.PitcherRosinbag, list);
					case 5: return IsValidEquip(EquipType.PitcherSpikes, list);
				}
			}
			else
			{
				switch (index)
				{
					case 0: return IsValidEquip(EquipType.BatterGoggles, list);
					case 1: return IsValidEquip(EquipType.Bat, list);
					case 2: return IsValidEquip(EquipType.BatterGlove, list);
					case 3: return IsValidEquip(EquipType.BatterDefGlove, list);
					case 5: return IsValidEquip(EquipType.BatterSpikes, list);
					case 4:
						{
							EquipUnit unit = null;
							unit = IsValidEquip(EquipType.AnkleGuard, list);
							if (null != unit) return unit;
							unit = IsValidEquip(EquipType.ElbowGuard, list);
							if (null != unit) return unit;
							return unit;
						}
				}
			}
		}
		return null;
	}

	private EquipUnit IsValidEquip(EquipType type, List<EquipUnit> list)
	{
		// Returns the first unit whose equip type matches, or null.
		foreach (var e in list)
		{
			if (e.equipData.enum_EquipType == type)
				return e;
		}

		return null;
	}
}
