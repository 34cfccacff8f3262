/*
 * Shows the result screen of a player card enchant. Open activates the UI and calls Apply with the
 * original card, the material card, the resulting card and a success flag. On the first Apply,
 * LoadPlayerCard spawns one 3D effect instance and three card items, and copies the effect's
 * labels and sprites into this object's fields so later calls reuse them. Apply then fills the
 * three cards, plays a success or failure sound and toggles the matching groups; on success
 * SetSuccessStat fills the before and after stat rows. Apply records a start time, and closing is
 * refused until seven seconds have passed.
 */
using System;
using UnityEngine;
using Manage;
using Card;

public class EffectPlayerEnchant : UIBase
{
	/// <summary>
	/// Prefab cloned once by LoadPlayerCard; the clone, not this asset, is kept in effect3D and
	/// shown.
	/// </summary>
	[SerializeField]
	private EffectPlayerEnchant3D effectPlayerEnchant3D;

	/// <summary>
	/// Prefab for the card items; LoadPlayerCard clones it three times, once per card anchor.
	/// </summary>
	[SerializeField]
	private FrontCardItem frontCardItem;

	[SerializeField]
	private GameObject group_Change;

	[SerializeField]
	private GameObject group_NonChange;

	[SerializeField]
	private GameObject group_SuccessInfo;

	/// <summary>
	/// SetSuccessStat writes indexes 0 to 6, so this needs at least seven entries, each with child
	/// labels named Label_1, Label_2 and Label_3.
	/// </summary>
	[SerializeField]
	private GameObject[] group_SuccessStat;

	[SerializeField]
	private UILabel label_SuccessTitle;

	/// <summary>
	/// This field and the others through sprite_Fail_EnchantBG_Old, plus the card anchors and
	/// groups, stay null until LoadPlayerCard copies them from the spawned 3D instance; Apply calls
	/// it first so they are set before use.
	/// </summary>
	private UILabel label_Auction_Price;

	private UILabel label_Auction_Price_Title;

	private UILabel label_EnchantResult;

	private UILabel label_EnchantTitle;

	private UILabel label_Touch;

	private GameObject cardPos_Player;

	private GameObject cardPos_Material;

	private GameObject cardPos_New;

	private GameObject group_Success;

	private GameObject group_Fail;

	private UILabel label_Enchant;

	private UISprite sprite_EnchantBG;

	private UILabel label_Enchant_Old;

	private UISprite sprite_EnchantBG_Old;

	private UILabel label_Fail_Enchant;

	private UISprite sprite_Fail_EnchantBG;

	private UILabel label_Fail_Enchant_Old;

	private UISprite sprite_Fail_EnchantBG_Old;

	private EffectPlayerEnchant3D effect3D;

	/// <summary>
	/// Set by the first LoadPlayerCard call so the effect and cards are spawned only once per
	/// instance of this UI.
	/// </summary>
	private bool loadPlayerCard;

	private FrontCardItem card_Player;

	private FrontCardItem card_Material;

	private FrontCardItem card_New;

	/// <summary>
	/// Time of the last Apply; OnClick_Close and IsClose compare against it with a seven second
	/// threshold.
	/// </summary>
	private DateTime startTime;

	public void Apply(PlayerBase pb, PlayerBase pb_material, PlayerBase pb_new, bool success)
	{
		// Recorded first, so the seven second close lock restarts on every Apply.
		startTime = DateTime.Now;
		// Must run before the card and label calls below, which use the fields it fills.
		LoadPlayerCard();
		UIUtil.SetActive(effect3D, true);
		card_Player.Apply(pb);
		card_Material.Apply(pb_material);
		card_New.Apply(pb_new);
		UIUtil.SetLabel(label_SuccessTitle, 925631u, CustomColor.Color_04);
		UIUtil.SetLabel(label_Auction_Price_Title, 928005u, CustomColor.Color_04);
		UIUtil.SetLabel(label_EnchantTitle, string.Empty, null);
		UIUtil.SetLabel(label_Touch, 925626u, CustomColor.Color_11);
		// The price shown comes from the new card, not the original one.
		UIUtil.SetLabel(label_Auction_Price, Manage.Utility.GetMoneyText(pb_new.price), CustomColor.Color_07);
		// On failure the overall and stat groups are hidden and only the old and new enchant
		// badges are shown, in the fail group's own label and sprite slots.
		if (!success)
		{
			AppSound.PlayUISound(UIEffectSound.Enchant_Fail);
			UIUtil.SetActive(group_Success, false);
			UIUtil.SetActive(group_Fail, true);
			UIUtil.SetActive(group_Change, false);
			UIUtil.SetActive(group_NonChange, false);
			UIUtil.SetActive(group_SuccessInfo, false);
			UIUtil.SetLabel(label_EnchantResult, 925541u, CustomColor.Color_11);
			UIUtil.SetLabel(label_Fail_Enchant_Old, Card.Utility.GetEnchantText(pb.playerEnchant), null);
			Card.Utility.SetCardIcon(sprite_Fail_EnchantBG_Old, Card.Utility.GetEnchantBG(pb.playerEnchant, UnitEnum.Size.Large), true);
			UIUtil.SetLabel(label_Fail_Enchant, Card.Utility.GetEnchantText(pb_new.playerEnchant), null);
			Card.Utility.SetCardIcon(sprite_Fail_EnchantBG, Card.Utility.GetEnchantBG(pb_new.playerEnchant, UnitEnum.Size.Large), true);
		}
		else
		{
			AppSound.PlayUISound(UIEffectSound.Enchant_Success);
			UIUtil.SetActive(group_Success, true);
			UIUtil.SetActive(group_Fail, false);
			// Only a strict rise in overall shows both values: for example 80 to 82 shows 80 and
			// 82 in group_Change, while 80 to 80 shows just 80 in group_NonChange.
			if (pb.overall < pb_new.overall)
			{
				UIUtil.SetActive(group_Change, true);
				UIUtil.SetActive(group_NonChange, false);
				UIUtil.SetLabel(group_Change, "Label_Old", pb.overall, CustomColor.Color_11);
				UIUtil.SetLabel(group_Change, "Label_New", pb_new.overall, CustomColor.Color_22);
			}
			else
			{
				UIUtil.SetActive(group_Change, false);
				UIUtil.SetActive(group_NonChange, true);
				UIUtil.SetLabel(group_NonChange, "Label_Old", pb.overall, CustomColor.Color_22);
			}
			UIUtil.SetActive(group_SuccessInfo, true);
			// The new enchant goes to the main badge and the old one to the _Old badge, the same
			// pairing as the fail branch.
			UIUtil.SetLabel(label_Enchant, Card.Utility.GetEnchantText(pb_new.playerEnchant), null);
			Card.Utility.SetCardIcon(sprite_EnchantBG, Card.Utility.GetEnchantBG(pb_new.playerEnchant, UnitEnum.Size.Large), true);
			UIUtil.SetLabel(label_Enchant_Old, Card.Utility.GetEnchantText(pb.playerEnchant), null);
			Card.Utility.SetCardIcon(sprite_EnchantBG_Old, Card.Utility.GetEnchantBG(pb.playerEnchant, UnitEnum.Size.Large), true);
			UIUtil.SetLabel(label_EnchantResult, 925540u, CustomColor.Color_22);
			// Stat rows are filled only on success.
			SetSuccessStat(pb, pb_new);
		}
	}

	/// <summary>
	/// Spawns the effect and cards on the first call and does nothing on later calls.
	/// </summary>
	private void LoadPlayerCard()
	{
		if (!loadPlayerCard)
		{
			loadPlayerCard = true;
			// Instantiate without a parent puts the clone at the scene root, so the local position
			// reset places it at the world origin.
			effect3D = UnityEngine.Object.Instantiate(effectPlayerEnchant3D);
			effect3D.transform.localPosition = Vector3.zero;
			// Copies each reference out of the 3D instance so the rest of the class can use them
			// directly.
			cardPos_Player = effect3D.cardPos_Player;
			cardPos_Material = effect3D.cardPos_Material;
			cardPos_New = effect3D.cardPos_New;
			group_Success = effect3D.group_Success;
			group_Fail = effect3D.group_Fail;
			label_Enchant = effect3D.label_Enchant;
			sprite_EnchantBG = effect3D.sprite_EnchantBG;
			label_Enchant_Old = effect3D.label_Enchant_Old;
			sprite_EnchantBG_Old = effect3D.sprite_EnchantBG_Old;
			label_Auction_Price = effect3D.label_Auction_Price;
			label_Auction_Price_Title = effect3D.label_Auction_Price_Title;
			label_EnchantResult = effect3D.label_EnchantResult;
			label_EnchantTitle = effect3D.label_EnchantTitle;
			label_Touch = effect3D.label_Touch;
			label_Fail_Enchant = effect3D.label_Fail_Enchant;
			sprite_Fail_EnchantBG = effect3D.sprite_Fail_EnchantBG;
			label_Fail_Enchant_Old = effect3D.label_Fail_Enchant_Old;
			sprite_Fail_EnchantBG_Old = effect3D.sprite_Fail_EnchantBG_Old;
			card_Player = UnityEngine.Object.Instantiate(frontCardItem);
			card_Material = UnityEngine.Object.Instantiate(frontCardItem);
			card_New = UnityEngine.Object.Instantiate(frontCardItem);
			// Assigning transform.parent keeps the world transform, so local position and scale
			// are reset below to sit each card exactly on its anchor at unit scale.
			card_Player.transform.parent = cardPos_Player.transform;
			card_Material.transform.parent = cardPos_Material.transform;
			card_New.transform.parent = cardPos_New.transform;
			card_Player.transform.localPosition = Vector3.zero;
			card_Material.transform.localPosition = Vector3.zero;
			card_New.transform.localPosition = Vector3.zero;
			card_Player.transform.localScale = Vector3.one;
			card_Material.transform.localScale = Vector3.one;
			card_New.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Fills seven rows with lpb's values in Label_2, rpb's values in Label_3 and the stat name in
	/// Label_1; only lpb.isPitcher picks the pitcher or batter stat set, and rpb is read with that
	/// same set.
	/// </summary>
	private void SetSuccessStat(PlayerBase lpb, PlayerBase rpb)
	{
		if (lpb.isPitcher)
		{
			UIUtil.SetLabel(group_SuccessStat[0], "Label_2", lpb.GetStat(PlayerAddStat.P_Control).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[1], "Label_2", lpb.GetStat(PlayerAddStat.P_Movement).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[2], "Label_2", lpb.GetStat(PlayerAddStat.P_Power).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[3], "Label_2", lpb.GetStat(PlayerAddStat.P_Speed).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[4], "Label_2", lpb.GetStat(PlayerAddStat.P_Stamina).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[5], "Label_2", lpb.GetStat(PlayerAddStat.P_Spirits).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[6], "Label_2", lpb.GetStat(PlayerAddStat.P_Recovery).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[0], "Label_3", rpb.GetStat(PlayerAddStat.P_Control).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[1], "Label_3", rpb.GetStat(PlayerAddStat.P_Movement).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[2], "Label_3", rpb.GetStat(PlayerAddStat.P_Power).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[3], "Label_3", rpb.GetStat(PlayerAddStat.P_Speed).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[4], "Label_3", rpb.GetStat(PlayerAddStat.P_Stamina).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[5], "Label_3", rpb.GetStat(PlayerAddStat.P_Spirits).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[6], "Label_3", rpb.GetStat(PlayerAddStat.P_Recovery).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[0], "Label_1", Manage.Utility.GetString(900001u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[1], "Label_1", Manage.Utility.GetString(900002u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[2], "Label_1", Manage.Utility.GetString(900000u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[3], "Label_1", Manage.Utility.GetString(900003u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[4], "Label_1", Manage.Utility.GetString(900004u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[5], "Label_1", Manage.Utility.GetString(900005u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[6], "Label_1", Manage.Utility.GetString(900006u), CustomColor.Color_04);
		}
		else
		{
			UIUtil.SetLabel(group_SuccessStat[0], "Label_2", lpb.GetStat(PlayerAddStat.B_LContact).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[1], "Label_2", lpb.GetStat(PlayerAddStat.B_RContact).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[2], "Label_2", lpb.GetStat(PlayerAddStat.B_Power).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[3], "Label_2", lpb.GetStat(PlayerAddStat.B_Eye).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[4], "Label_2", lpb.GetStat(PlayerAddStat.B_Throw).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[5], "Label_2", lpb.GetStat(PlayerAddStat.B_Defense).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[6], "Label_2", lpb.GetStat(PlayerAddStat.B_Speed).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(group_SuccessStat[0], "Label_3", rpb.GetStat(PlayerAddStat.B_LContact).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[1], "Label_3", rpb.GetStat(PlayerAddStat.B_RContact).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[2], "Label_3", rpb.GetStat(PlayerAddStat.B_Power).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[3], "Label_3", rpb.GetStat(PlayerAddStat.B_Eye).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[4], "Label_3", rpb.GetStat(PlayerAddStat.B_Throw).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[5], "Label_3", rpb.GetStat(PlayerAddStat.B_Defense).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[6], "Label_3", rpb.GetStat(PlayerAddStat.B_Speed).ToString(), CustomColor.Color_22);
			UIUtil.SetLabel(group_SuccessStat[0], "Label_1", Manage.Utility.GetString(900008u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[1], "Label_1", Manage.Utility.GetString(900007u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[2], "Label_1", Manage.Utility.GetString(900009u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[3], "Label_1", Manage.Utility.GetString(900010u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[4], "Label_1", Manage.Utility.GetString(900013u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[5], "Label_1", Manage.Utility.GetString(900012u), CustomColor.Color_04);
			UIUtil.SetLabel(group_SuccessStat[6], "Label_1", Manage.Utility.GetString(900011u), CustomColor.Color_04);
		}
	}

	/// <summary>
	/// Ignores clicks for the first seven seconds after Apply, then hides the 3D instance and this
	/// UI; for example a tap at 6.9 seconds does nothing and one at 7.0 closes.
	/// </summary>
	public void OnClick_Close()
	{
		if ((DateTime.Now - startTime).TotalSeconds >= 7.0)
		{
			UIUtil.SetActive(effect3D.gameObject, false);
			UIUtil.SetActive(this, false);
		}
	}

	/// <summary>
	/// Same seven second test as OnClick_Close, without hiding anything.
	/// </summary>
	public bool IsClose()
	{
		if ((DateTime.Now - startTime).TotalSeconds >= 7.0)
		{
			return true;
		}
		return false;
	}

	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// Returns true whatever the base call returns.
	/// </summary>
	public override bool Shuts()
	{
		base.Shuts();
		return true;
	}

	/// <summary>
	/// Activates the UI in the UI.CardDraft slot from the EffectUI/EffectPlayerEnchant resource and
	/// applies the data; when activation yields null, nothing is applied and null is returned, so
	/// callers must check it.
	/// </summary>
	public static EffectPlayerEnchant Open(PlayerBase pb, PlayerBase pb_material, PlayerBase pb_new, bool success)
	{
		EffectPlayerEnchant effectPlayerEnchant = MainUI.ActiveUI<EffectPlayerEnchant>(UI.CardDraft, new UIResc("EffectUI/EffectPlayerEnchant"), true);
		if (null != effectPlayerEnchant)
		{
			effectPlayerEnchant.Apply(pb, pb_material, pb_new, success);
		}
		return effectPlayerEnchant;
	}
}
