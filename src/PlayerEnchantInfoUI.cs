/*
 * Shows the enchant panel for a chosen target player and material player. Apply resets everything
 * through Clear, picks which display groups are visible, reads level, price, costs and success
 * chance from the target, the material and the enchant tables, then Refresh writes every stored
 * value to its label. The next player price and any event bonus arrive separately through
 * Apply_NextPlayerPrice and Apply_EnchantEvent. The protect toggle flips isProtecPlayer, which
 * changes the star cost shown, and OnClick_Enchant passes that flag to the onClickEnchant
 * listener. Init sets the fixed texts and then refreshes.
 */
using System;
using UnityEngine;
using ClubBuffType = Club.ClubBuffType;

public class PlayerEnchantInfoUI : UIBase {
	/// <summary>
	/// Receives whether protection was toggled on at the moment the enchant button was pressed.
	/// </summary>
	public delegate void OnClickEnchant (bool protectPlayer);
	public OnClickEnchant onClickEnchant;
	#region SerializeField
	[SerializeField] private UILabel label_UpgradeChance;
	[SerializeField] private UILabel label_AccumulateChance;
	[SerializeField] private UILabel label_StarCost;
	[SerializeField] private UILabel label_GoldCost;
	[SerializeField] private UISprite sprite_Checked;

	[SerializeField] private UnityEngine.GameObject levelGroup;
	[SerializeField] private UnityEngine.GameObject priceGroup;
	[SerializeField] private UnityEngine.GameObject EmptyGroup;
	[SerializeField] private PlayerEnchantEventUI enchantEventGroup;

	[SerializeField] private UILabel label_CurEnchantLevel;
	[SerializeField] private UISprite sprite_CurEnchantLevel;
	[SerializeField] private UILabel label_CurPlayerPrice;

	[SerializeField] private UILabel label_NextEnchantLevel;
	[SerializeField] private UISprite sprite_NextEnchantLevel;
	[SerializeField] private UILabel label_NextPlayerPrice;

	[SerializeField] private UIButton btn_EnchantStart;
	public PlayerEnchantInfoUI.AccumulateChanteUI uiAccumulateChance;

	[Serializable]
	public class AccumulateChanteUI {
		public Unit.SliderSelectUI unit_Slider;
		public UILabel label_StartPoint;
		public UILabel label_EndPoint;
		public UILabel label_currPoint;

		public void Apply (int accValue) {
			if (null != unit_Slider) {
				unit_Slider.Setting (PlayerBase.Enchant.enchantMaxPoint, 0, accValue);
			}
			UIUtil.SetLabel (label_StartPoint, 0.ToString (), CustomColor.Color_09);
			UIUtil.SetLabel (label_EndPoint, 100.ToString (), CustomColor.Color_09);

			float percent = PlayerBase.Enchant.GetPercent (accValue);

			// At 100 percent or more, a fixed string in a highlight color replaces the formatted
			// percent.
			if (percent >= 100) {
				UIUtil.SetLabel (label_currPoint, 925552, CustomColor.Color_16);
			} else {
				UIUtil.SetLabel (label_currPoint, Manage.Utility.GetStringFormat (925553, percent), CustomColor.Color_09);
			}

		}
	}
	#endregion
	#region UI_Label
	[SerializeField] private UILabel label_TargetCardGuide1;
	[SerializeField] private UILabel label_TargetCardGuide2;
	[SerializeField] private UILabel label_MaterialCardGuide;
	[SerializeField] private UILabel label_TargetSlotTitle;
	[SerializeField] private UILabel label_MaterialSlotTitle;
	[SerializeField] private UILabel label_EnchantLevel;
	[SerializeField] private UILabel label_PlayerPrice;
	[SerializeField] private UILabel label_EmptyGuide1;
	[SerializeField] private UILabel label_EmptyGuide2;

	[SerializeField] private UILabel label_UpgradeChanceTitle;
	[SerializeField] private UILabel label_AccumulateChanceTitle;
	[SerializeField] private UILabel label_Protect;
	[SerializeField] private UILabel label_EnchantCost;
	[SerializeField] private UILabel label_EnchantBtn;
	#endregion
	#region PlayerEnchant
	/// <summary>
	/// A negative value means no chance has been computed; Refresh_EnchantChance then shows the
	/// fallback text instead of a table lookup.
	/// </summary>
	private double			enchantChance = -1;		// 강화 확률
	private bool			isProtecPlayer = false;	// 강화보호 선수 여부
	private int				starCost = 0;			// 별 코스트
	private int				starCostBuffVal = 0;	// 강화별 감소 버프 수치
	private int				goldCost = 0;			// 강화 코인 
	private int				curEnchantLevel = 0;	// 현재 강화 레벨
	private long			curPlayerPrice = 0;		// 현재 선수 가격
	private long			nextPlayerPrice = 0;	// 다음 선수 가격
	/// <summary>
	/// Set only in Apply, and true only when both a target and a material are selected;
	/// OnClick_ProtectPlayer refuses to toggle while it is false.
	/// </summary>
	private bool			enableProtect = false;	// 강화 보호 활성화 여부
	#endregion
	/// <summary>
	/// Assigned only after the enchant table lookup succeeds, so a target with no table row leaves
	/// this null and the accumulated slider at 0.
	/// </summary>
	private PlayerBase		targetPlayer;

	private bool			isTargetPlayer { get { return targetPlayer != null; } }

	//====================================================================================
	public override void Init () {
		Init_StaticText ();
		Refresh ();
	}

	/// <summary>
	/// nextPlayerPrice, starCostBuffVal and enableProtect are not reset here, so the next price
	/// keeps showing until Apply_NextPlayerPrice is called again.
	/// </summary>
	public override void Clear () {
		isProtecPlayer = false;
		enchantChance = -1;
		this.starCost = 0;
		this.goldCost = 0;
		curEnchantLevel = 0;
		curPlayerPrice = 0;

		this.targetPlayer = null;

		Refresh ();
	}

	//====================================================================================

	public void Init_StaticText () {
		UIUtil.SetLabel (label_TargetCardGuide1, 925502, null);
		UIUtil.SetLabel (label_TargetCardGuide2, 925504, null);
		UIUtil.SetLabel (label_MaterialCardGuide, 925503, null);
		UIUtil.SetLabel (label_TargetSlotTitle, 925511, null);
		UIUtil.SetLabel (label_MaterialSlotTitle, 925512, null);
		UIUtil.SetLabel (label_EnchantLevel, 925513, null);
		UIUtil.SetLabel (label_PlayerPrice, 925514, null);
		UIUtil.SetLabel (label_EmptyGuide1, 925505, null);
		UIUtil.SetLabel (label_EmptyGuide2, 925506, null);
		UIUtil.SetLabel (label_UpgradeChanceTitle, 925507, null);
		UIUtil.SetLabel (label_AccumulateChanceTitle, 925508, ContentsColorTBL.GetUIColor (10));
		UIUtil.SetLabel (label_Protect, 925509, null);
		UIUtil.SetLabel (label_EnchantCost, 925510, null);
		UIUtil.SetLabel (label_EnchantBtn, 925501, null);
	}

	public void Apply (PlayerBase target, PlayerBase material) {
		// Clear also calls Refresh, so a single Apply redraws the panel twice: once with zeroed
		// values and once with the new ones.
		Clear ();

		Apply_ProtectBtn (target != null && material != null);
		Apply_SetEnableEnchantBtn (target != null && material != null);

		// Returns early only when both slots are empty; the panel then shows the zeroed values
		// that Clear just drew.
		if (CheckEmpty (target, material)) { return; }

		if (target != null) { 
			Apply_SlotInfo (target);
			Apply_EnchantInfo (target, material);
		} else {
			enchantChance = -1;
		}

		Refresh ();
	}

	/// <summary>
	/// Returns true only when both slots are null; otherwise the current-side widgets follow the
	/// target and the next-side widgets follow the material.
	/// </summary>
	private bool CheckEmpty (PlayerBase target, PlayerBase material) {
		if (target == null && material == null) {
			UIUtil.SetActive (EmptyGroup, true);
			UIUtil.SetActive (levelGroup, false);
			UIUtil.SetActive (priceGroup, false);
			return true;
		}

		UIUtil.SetActive (EmptyGroup, false);

		UIUtil.SetActive (levelGroup, true);
		UIUtil.SetActive (priceGroup, true);

		SetActive_NextGroup (null != material);
		SetActive_CurGroup (null != target);

		return false;
	}

	private void Apply_ProtectBtn (bool enable) {
		this.enableProtect = enable;
	}

	private void Apply_SetEnableEnchantBtn (bool enable) {
		UIUtil.SetButton (btn_EnchantStart, enable, 925501, null);
	}

	private void Apply_SlotInfo (PlayerBase target) {
		curEnchantLevel = target.playerEnchant;
		curPlayerPrice = target.price;
	}

	public void Apply_NextPlayerPrice (long price) {
		nextPlayerPrice = price;

		Refresh_NextPlayerPrice ();
	}
	private void Apply_EnchantInfo (PlayerBase target, PlayerBase material) {
		// Looked up by card kind and the target's current enchant level; on a miss, costs stay 0,
		// chance stays -1 and targetPlayer stays null.
		EnchantPerData enchantData = ManageEnchantPerTBL.GetData (target.cardKind, target.playerEnchant);
		if (enchantData == null) { return; }
			
		goldCost = enchantData.enchantMoney;
		starCost = Club.Utility.Calcurate_EnchantCost (target);
		enchantChance = GetEnchantChance (enchantData, material);

		this.targetPlayer = target;
	}

	private double GetEnchantChance (EnchantPerData data, PlayerBase material) {
		if (null == material) { return 0.0d; }

		// The material's enchant level picks the index, offset by one. For example, with five
		// entries a +3 material reads index 2, while a +0 or +6 material gets 0.
		if (material.playerEnchant >= 1 && material.playerEnchant - 1 < data.enchantPerValue.Length) {
			return data.enchantPerValue[material.playerEnchant - 1];
		} 

		return 0.0d;
	}

	//===============================
	#region EnchantEvent
	public void Apply_EnchantEvent (int eventValue) 
	{
		if (null == enchantEventGroup) { return; }

		// The event group is shown only above 100, but Setup runs even when the group is hidden.
		UIUtil.SetActive (enchantEventGroup.gameObject, eventValue > 100);

		enchantEventGroup.Setup (eventValue);
	}
	#endregion
	//===============================

	public void SetActive_CurGroup (bool active) {
		UIUtil.SetActive (label_CurEnchantLevel, active);
		UIUtil.SetActive (sprite_CurEnchantLevel, active);
		UIUtil.SetActive (label_CurPlayerPrice, active);
	}

	public void SetActive_NextGroup (bool active) {
		UIUtil.SetActive (label_NextEnchantLevel, active);
		UIUtil.SetActive (sprite_NextEnchantLevel, active);
		UIUtil.SetActive (label_NextPlayerPrice, active);
	}

	public void Refresh () {
		Refresh_ProtectPlayer ();
		Refresh_EnchantChance ();
		Refresh_AccumulateChance ();
		Refresh_StarCost ();
		Refresh_GoldCost ();
		Refresh_PrevEnchantLevel ();
		Refresh_NextEnchantLevel ();
		Refresh_PrevPlayerPrice ();
		Refresh_NextPlayerPrice ();

	}

	private void Refresh_EnchantChance () {
		// The numeric chance is turned into display text through a table keyed by the chance
		// value.
		var data = (enchantChance >= 0) ? ManageEnchantPerStringTBL.GetData (enchantChance) : null;

		if (data == null) { 
			UIUtil.SetLabel (label_UpgradeChance, 925549, null);
			// Resets the slider to 0, but Refresh_AccumulateChance runs right after in Refresh and
			// reapplies the target's points.
			uiAccumulateChance.Apply (0);
			return; 
		}

		UIUtil.SetActive (label_UpgradeChance, true);

		if (null != label_UpgradeChance) {
			UIUtil.SetLabel (label_UpgradeChance, data.stringID, null);
		}
	}

	private void Refresh_AccumulateChance () {				
		UIUtil.SetActive (label_AccumulateChance, true);

		uiAccumulateChance.Apply (isTargetPlayer ? targetPlayer.playerEnchantPoint : 0);

		// When the buff is active, the title is replaced with a format that includes the buff
		// effect; nothing here restores the static title once the buff ends.
		if (Club.Utility.IsUseBuff (ClubBuffType.Enchant_Point)) {
			var buffData = Club.Utility.GetBuffSlotByType (ClubBuffType.Enchant_Point);
			if (buffData != null) {
				string buffEff = Club.Utility.GetStringBuffEff (buffData);

				UIUtil.SetLabel (label_AccumulateChanceTitle, Manage.Utility.GetStringFormat (925661, buffEff), null);
			}
		}
	}

	private void Refresh_ProtectPlayer () {
		if (null != sprite_Checked) {
			UIUtil.SetActive (sprite_Checked, isProtecPlayer);
		}
	}

	private void Refresh_StarCost () {
		if (null != label_StarCost) {

			// The star cost is charged only with protection on, so "0" is shown otherwise. When
			// the buff is active but its slot data is null, the label is left unchanged.
			bool isBuff = Club.Utility.IsUseBuff (ClubBuffType.Enchant_Satfy);
			if (isBuff) {
				ClubBuffData buffData = Club.Utility.GetBuffSlotByType (ClubBuffType.Enchant_Satfy);

				if (buffData != null) {
					string buffEff = Club.Utility.GetStringBuffEff (buffData);

					UIUtil.SetLabel (label_StarCost, (isProtecPlayer ? Manage.Utility.GetStringFormat (925555, starCost, buffEff) : "0"), (isProtecPlayer) ? null : ContentsColorTBL.GetUIColor (8));
				}
			} else {
				UIUtil.SetLabel (label_StarCost, ((isProtecPlayer) ? starCost : 0).ToString (), ContentsColorTBL.GetUIColor (8));
			}

		}
	}

	private void Refresh_GoldCost () {
		if (null != label_GoldCost) {
			UIUtil.SetLabel (label_GoldCost, goldCost.ToString (), null);
		}
	}

	private void Refresh_PrevEnchantLevel () {
		if (null != label_CurEnchantLevel) {
			// For example, level 3 shows "+3" here and "+4" in the next-level label; with no
			// target, 0 gives "+0" and "+1".
			UIUtil.SetLabel (label_CurEnchantLevel, string.Format ("+{0}", curEnchantLevel), null);
			Card.Utility.SetCardIcon (sprite_CurEnchantLevel, Card.Utility.GetEnchantBG (curEnchantLevel, UnitEnum.Size.Large), true);
		}
	}

	private void Refresh_NextEnchantLevel () {
		if (null != label_NextEnchantLevel) {
			UIUtil.SetLabel (label_NextEnchantLevel, string.Format ("+{0}", curEnchantLevel + 1), null);
			Card.Utility.SetCardIcon (sprite_NextEnchantLevel, Card.Utility.GetEnchantBG (curEnchantLevel + 1, UnitEnum.Size.Large), true);
		}
	}

	private void Refresh_PrevPlayerPrice () {
		if (null != label_CurPlayerPrice) {
			UIUtil.SetLabel (label_CurPlayerPrice, Manage.Utility.GetMoneyText (curPlayerPrice), null);
		}
	}

	private void Refresh_NextPlayerPrice () {
		if (null != label_NextPlayerPrice) {
			UIUtil.SetLabel (label_NextPlayerPrice, Manage.Utility.GetMoneyText (nextPlayerPrice), null);
		}	
	}

	//===============================-
	public void OnClick_ProtectPlayer () {
		AppSound.PlayUISound (UIEffectSound.MenuSelect);

		if (!enableProtect) {
			MessageUI.Active (925535, -1, true);			
			return;
		}

		if (curEnchantLevel < 2) {
			MessageUI.Active (925538, -1, true);
			return;
		}

		if (null != targetPlayer && targetPlayer.isEnchantSafeness) {
			MessageUI.Active (925551, -1, true);
			return;
		}
		
		isProtecPlayer = !isProtecPlayer;

		// The star cost is recomputed from targetPlayer on every toggle; the star label then
		// decides whether to show it or "0" based on the new flag.
		starCost = Club.Utility.Calcurate_EnchantCost (targetPlayer);

		Refresh_ProtectPlayer ();
		Refresh_StarCost ();
	}

	/// <summary>
	/// Reads the cash cost of protection from the protection table, keyed by card kind and the
	/// player's price.
	/// </summary>
	private int GetProtectCost (PlayerBase pb)
	{
		return ManageEnchantProtectTBL.GetCashCost (pb.cardKind, pb.price);
	}


	#region ClickEnchant
	/// <summary>
	/// Only forwards the current protect flag; whatever the enchant actually does is up to the
	/// listener.
	/// </summary>
	public void OnClick_Enchant () {
		if (onClickEnchant != null) {
			onClickEnchant (isProtecPlayer);
		}
	}	

	#endregion ClickEnchant
}
