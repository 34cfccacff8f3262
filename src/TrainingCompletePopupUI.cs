/*
 * Shows a player's stats before and after training side by side. Open activates the popup through
 * MainUI and passes a two-element array: index 0 holds the player before training and index 1 the
 * player after. Init sets the fixed captions once. Apply fills the stats, overall, price and both
 * enchant badges, then shows the trained player on a card. The card is created on first use and
 * kept in playerCard. Tapping the screen only hides the popup.
 */
using UnityEngine;

public class TrainingCompletePopupUI : UIBase
{
	[SerializeField] private GameObject	playerCardPrefab;
	[SerializeField] private GameObject	playerCardPos;
	
	[SerializeField] private UILabel	label_TrainingComplete;
	[SerializeField] private UILabel	label_TouchScreen;

	[SerializeField] private UILabel	label_Overall;		// 925631	OVR
	[SerializeField] private UILabel	label_OverallValue;
	
	[SerializeField] private UILabel	label_Auction_Price;
	[SerializeField] private UILabel	label_Auction_Price_Title;
	
	// Stat Info
	[SerializeField] private GameObject	batterInfoGroup;
	[SerializeField] private GameObject	pitcherInfoGroup	;
	
	[SerializeField] private UILabel	label_B_LContact	;
	[SerializeField] private UILabel	label_B_RContact	;
	[SerializeField] private UILabel	label_B_Power		;
	[SerializeField] private UILabel	label_B_Eye		;
	[SerializeField] private UILabel	label_B_Throw		;
	[SerializeField] private UILabel	label_B_Defence		;
	[SerializeField] private UILabel	label_B_Speed		;
	
	[SerializeField] private UILabel	label_P_Control	;
	[SerializeField] private UILabel	label_P_Movement	;
	[SerializeField] private UILabel	label_P_Power		;
	[SerializeField] private UILabel	label_P_Speed		;
	[SerializeField] private UILabel	label_P_Stamina	;
	[SerializeField] private UILabel	label_P_Sprits		;
	[SerializeField] private UILabel	label_P_Recovery	;

	// Stat Value
	[SerializeField] private UILabel[]	label_B_prevStat;
	[SerializeField] private UILabel[]	label_B_currStat;
	
	[SerializeField] private UILabel[]	label_P_prevStat;
	[SerializeField] private UILabel[]	label_P_currStat;

	[SerializeField] private UILabel	label_Enchant;
	[SerializeField] private UISprite	sprite_EnchantBG;
	[SerializeField] private UILabel	label_Enchant_Old;
	[SerializeField] private UISprite	sprite_EnchantBG_Old;

	private CardUI			playerCard;
	
	public override void Init()
	{
		// Captions are written once here; Apply writes only values, so captions need no refresh
		// per player.
		base.Init();
		UIUtil.SetLabel(label_Overall, Manage.Utility.GetString(925631), CustomColor.Color_04);		// 925631	OVR
		
		UIUtil.SetLabel(label_TrainingComplete, Manage.Utility.GetString(925625), CustomColor.Color_17);		// 925625	Training is complete!	
		UIUtil.SetLabel(label_TouchScreen, Manage.Utility.GetString(925630), CustomColor.Color_11);	// 925630	Tap screen to continue	

		// Stat Label
		UIUtil.SetLabel(label_B_LContact,		Manage.Utility.GetString(900008), CustomColor.Color_04);		// GameDB - 900008	Z(*)Hit * VS LHP
		UIUtil.SetLabel(label_B_RContact,		Manage.Utility.GetString(900007), CustomColor.Color_04);		// GameDB - 900007	Z(*)Hit * VS RHP
		UIUtil.SetLabel(label_B_Power,		Manage.Utility.GetString(900009), CustomColor.Color_04);		// GameDB - 900009	Power
		UIUtil.SetLabel(label_B_Eye,			Manage.Utility.GetString(900010), CustomColor.Color_04);		// GameDB - 900010	Eye
		UIUtil.SetLabel(label_B_Throw,		Manage.Utility.GetString(900013), CustomColor.Color_04);		// GameDB - 900013	Throw
		UIUtil.SetLabel(label_B_Defence,		Manage.Utility.GetString(900012), CustomColor.Color_04);		// GameDB - 900012	Defense
		UIUtil.SetLabel(label_B_Speed,		Manage.Utility.GetString(900011), CustomColor.Color_04);		// GameDB - 900011	Speed
		
		UIUtil.SetLabel(label_P_Control,		Manage.Utility.GetString(900001), CustomColor.Color_04);		// GameDB - 900001	Control
		UIUtil.SetLabel(label_P_Movement,	Manage.Utility.GetString(900002), CustomColor.Color_04);		// GameDB - 900002	Movement
		UIUtil.SetLabel(label_P_Power,		Manage.Utility.GetString(900000), CustomColor.Color_04);		// GameDB - 900000	Power
		UIUtil.SetLabel(label_P_Speed,		Manage.Utility.GetString(900003), CustomColor.Color_04);		// GameDB - 900003	Speed
		UIUtil.SetLabel(label_P_Stamina,		Manage.Utility.GetString(900004), CustomColor.Color_04);		// GameDB - 900004	Stamina
		UIUtil.SetLabel(label_P_Sprits,		Manage.Utility.GetString(900005), CustomColor.Color_04);		// GameDB - 900005	Spirits
		UIUtil.SetLabel(label_P_Recovery,		Manage.Utility.GetString(900006), CustomColor.Color_04);		// GameDB - 900006	Recovery
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	/// A null array returns before anything is drawn; otherwise the array must hold at least two
	/// players. When no card exists and LoadPlayerCard returns true (no card made), the method
	/// returns after the stats are filled and before the card is applied.
	/// </summary>
	public void Apply(PlayerBase[] pbs)
	{
		if (pbs == null) return;
		Apply_PlayerInfo (pbs);

		if( null == playerCard )
		{
			if( LoadPlayerCard () )
				return;
		}

		playerCard.Apply( pbs [1] );
	}
						
	private void Apply_PlayerInfo(PlayerBase[] pbs)
	{		
		Apply_PrevStatInfo(pbs[0]);
		Apply_CurrStatInfo(pbs[1]);
		
		// Overall, price and the new enchant badge come from the trained player at index 1, and
		// only the old enchant badge comes from index 0.
		UIUtil.SetLabel(label_OverallValue, 		pbs[1].overall.ToString(), CustomColor.Color_17);
		UIUtil.SetLabel(label_Auction_Price_Title, 	928005, CustomColor.Color_04);
		UIUtil.SetLabel(label_Auction_Price, 	Manage.Utility.GetMoneyText(pbs[1].price), CustomColor.Color_07);

		//인챈트 이모티콘닮은 텍스트도 표시.
		UIUtil.SetLabel(label_Enchant, 			Card.Utility.GetEnchantText(pbs[1].playerEnchant));
		Card.Utility.SetCardIcon(sprite_EnchantBG, Card.Utility.GetEnchantBG(pbs[1].playerEnchant, UnitEnum.Size.Large, false));

		UIUtil.SetLabel(label_Enchant_Old, 			Card.Utility.GetEnchantText(pbs[0].playerEnchant));
		Card.Utility.SetCardIcon(sprite_EnchantBG_Old, Card.Utility.GetEnchantBG(pbs[0].playerEnchant, UnitEnum.Size.Large, false));
	}
		
	private void Apply_PrevStatInfo(PlayerBase pb)
	{
		// The pre-training player decides which stat group is visible. The hidden group is scaled
		// to zero rather than deactivated, and Apply_CurrStatInfo never changes the groups.
		if (pb.isPitcher)
		{
			batterInfoGroup.transform.localScale  = Vector3.zero;			
			pitcherInfoGroup.transform.localScale = Vector3.one;
			
			// Previous values use Color_07 and current values Color_17, which sets the two columns
			// apart.
			UIUtil.SetLabel(label_P_prevStat[0],  pb.GetStat(PlayerAddStat.P_Control	).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_P_prevStat[1],  pb.GetStat(PlayerAddStat.P_Movement	).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_P_prevStat[2],  pb.GetStat(PlayerAddStat.P_Power		).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_P_prevStat[3],  pb.GetStat(PlayerAddStat.P_Speed		).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_P_prevStat[4],  pb.GetStat(PlayerAddStat.P_Stamina	).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_P_prevStat[5],  pb.GetStat(PlayerAddStat.P_Spirits	).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_P_prevStat[6],  pb.GetStat(PlayerAddStat.P_Recovery	).ToString(), CustomColor.Color_07);
		}
		else
		{
			batterInfoGroup.transform.localScale  = Vector3.one;			
			pitcherInfoGroup.transform.localScale = Vector3.zero;			
		
			UIUtil.SetLabel(label_B_prevStat[0],  pb.GetStat(PlayerAddStat.B_LContact).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_B_prevStat[1],  pb.GetStat(PlayerAddStat.B_RContact).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_B_prevStat[2],  pb.GetStat(PlayerAddStat.B_Power		).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_B_prevStat[3],  pb.GetStat(PlayerAddStat.B_Eye		).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_B_prevStat[4],  pb.GetStat(PlayerAddStat.B_Throw		).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_B_prevStat[5],  pb.GetStat(PlayerAddStat.B_Defense	).ToString(), CustomColor.Color_07);
			UIUtil.SetLabel(label_B_prevStat[6],  pb.GetStat(PlayerAddStat.B_Speed		).ToString(), CustomColor.Color_07);
		}
	}
		
	/// <summary>
	/// Writes the same seven stat slots as Apply_PrevStatInfo, but into the current-value labels,
	/// choosing pitcher or batter from the trained player.
	/// </summary>
	private void Apply_CurrStatInfo(PlayerBase pb)
	{
		if (pb.isPitcher)
		{
			UIUtil.SetLabel(label_P_currStat[0],  pb.GetStat(PlayerAddStat.P_Control	).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_P_currStat[1],  pb.GetStat(PlayerAddStat.P_Movement	).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_P_currStat[2],  pb.GetStat(PlayerAddStat.P_Power	 	).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_P_currStat[3],  pb.GetStat(PlayerAddStat.P_Speed		).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_P_currStat[4],  pb.GetStat(PlayerAddStat.P_Stamina	).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_P_currStat[5],  pb.GetStat(PlayerAddStat.P_Spirits	).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_P_currStat[6],  pb.GetStat(PlayerAddStat.P_Recovery	).ToString(), CustomColor.Color_17);
		}
		else
		{
			UIUtil.SetLabel(label_B_currStat[0],  pb.GetStat(PlayerAddStat.B_LContact).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_B_currStat[1],  pb.GetStat(PlayerAddStat.B_RContact).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_B_currStat[2],  pb.GetStat(PlayerAddStat.B_Power	 	).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_B_currStat[3],  pb.GetStat(PlayerAddStat.B_Eye		).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_B_currStat[4],  pb.GetStat(PlayerAddStat.B_Throw		).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_B_currStat[5],  pb.GetStat(PlayerAddStat.B_Defense	).ToString(), CustomColor.Color_17);
			UIUtil.SetLabel(label_B_currStat[6],  pb.GetStat(PlayerAddStat.B_Speed		).ToString(), CustomColor.Color_17);
		}
	}

	/// <summary>
	/// False means a card was just created and placed. True means none was made here, either
	/// because playerCard already exists or because Instantiate gave null.
	/// </summary>
	private bool LoadPlayerCard()
	{
		if( null == playerCard )
		{
			GameObject prefabObject = GameObject.Instantiate ( playerCardPrefab );
			if (null != prefabObject) 
			{
				playerCard = prefabObject.GetComponent<CardUI>();
				// Assigning transform.parent keeps the world position, so local position and scale
				// are reset afterwards to place the card on playerCardPos at unit size.
				playerCard.transform.parent 		= playerCardPos.transform;
				playerCard.transform.localPosition	= Vector3.zero;
				playerCard.transform.localScale 	= Vector3.one;
				
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Only hides the popup; playerCard is kept, so a later Apply on this instance reuses the same
	/// card.
	/// </summary>
	public void OnClickTouchScreen()
	{
		SetActive(false);
	}

	/// <summary>
	/// Returns null without applying anything when MainUI.ActiveUI yields no instance; otherwise
	/// the popup is filled before it is returned.
	/// </summary>
	public static TrainingCompletePopupUI Open( PlayerBase[] pbs)
	{							
		TrainingCompletePopupUI ui = MainUI.ActiveUI<TrainingCompletePopupUI>(UI.TrainingCompletePopupUI, new UIResc("TeamManage/TrainingCompletePopupUI"), true, false);
		if( null == ui )
		{
			return null;
		}
		
		ui.Apply(pbs);
		
		return ui;
	}
}
