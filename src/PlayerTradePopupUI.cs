/*
 * Drives the popup for trade options. It shows the overall range reachable for the offered players
 * and adds up gold and star costs as the player picks options. Open shows the popup and calls
 * Apply, which resets all state, computes the overall range and redraws the labels. Each toggle
 * handler stores its choice, recomputes one cost field and calls Refresh. OK passes the chosen
 * options as bytes to onClickTrade.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTradePopupUI : UIBase
{
	/// <summary>
	/// offerUp and overallUp arrive as 0 or 1. The league and division options arrive as their enum
	/// values cast to byte.
	/// </summary>
	public delegate void 			OnClickTrade( byte offerUp, byte overallUp, byte leagueOption, byte divisionOption );
	public OnClickTrade				onClickTrade;

	public int 						minOverall{ get; private set; }
	public int 						maxOverall{ get; private set; }

	/// <summary>
	/// addCost only changes through Apply_AddCost. Reset sets both parts back to zero.
	/// </summary>
	public int 						goldCost 	{ get { return baseCost + addCost; } }
	/// <summary>
	/// Star cost is the sum of the league and division option costs. Each comes from optionCostCash
	/// in the option table.
	/// </summary>
	public int 						starCost 	{ get { return leagueCost + divisionCost; } }


	[SerializeField] UILabel		label_BaseGroupTitle;
	[SerializeField] UILabel		label_BaseOfferTitle;					// Base Offer Count
	[SerializeField] UILabel		label_BaseOfferCnt;					
	[SerializeField] UILabel		label_BaseOverallTitle;					// Base Overall
	[SerializeField] UILabel		label_BaseOverallCnt;
	[SerializeField] UILabel		label_BaseCost;
	[SerializeField] UILabel		label_AddGroupTitle;
	[SerializeField] UILabel		label_AddOfferUpTitle;					// Add Offer
	[SerializeField] UILabel		label_AddOfferUpCnt;		
	[SerializeField] UILabel		label_AddOverallUpTitle;				// Add Overall
	[SerializeField] UILabel		label_AddOverallUpCnt;
	[SerializeField] UILabel		label_AddCost;
	[SerializeField] UILabel		label_LeagueGroupTitle;
	[SerializeField] UILabel		label_LeagueAllTitle;
	[SerializeField] UILabel		label_LeagueALTitle;
	[SerializeField] UILabel		label_LeagueNLTitle;
	[SerializeField] UILabel		label_LeagueCost;
	[SerializeField] UILabel		label_DivisionGroupTitle;
	[SerializeField] UILabel		label_DivisionAllTitle;
	[SerializeField] UILabel		label_DivisionEastTitle;
	[SerializeField] UILabel		label_DivisionWestTitle;
	[SerializeField] UILabel		label_DivisionCentralTitle;
	[SerializeField] UILabel		label_DivisionCost;
	[SerializeField] UILabel 		label_CostGroupGuide;
	[SerializeField] UILabel		label_GoldCost;
	[SerializeField] UILabel		label_StarCost;

	[SerializeField] UIToggle		toggle_offerUp;
	[SerializeField] UIToggle		toggle_overallUp;
	[SerializeField] UIToggle		toggle_leagueAll;
	[SerializeField] UIToggle		toggle_divisionAll;
	
	[SerializeField] GameObject 	LockGroup;

	[SerializeField] UILabel	 	lable_OK;
	[SerializeField] UILabel 		lable_Cancle;
	
	int 							offerCnt;
	int 							totalOverallPoint;
	
	bool 							offerUp;
	bool							overallUp;
	
	TeamManage.PlayerTrade.LeagueOption		leagueOption;
	TeamManage.PlayerTrade.DivisionOption	divisionOption;

	
	int								baseCost;
	int								addCost;
	int								leagueCost;
	int								divisionCost;
	
	public override void Init()
	{
		base.Init();

		Init_StaticText();
	}
	
	void Init_StaticText()
	{ 
		UIUtil.SetLabel( label_BaseGroupTitle, 925709 );
		UIUtil.SetLabel( label_AddGroupTitle, 925710 );
		UIUtil.SetLabel( label_LeagueGroupTitle, 925711 );
		UIUtil.SetLabel( label_DivisionGroupTitle, 925712 );

		UIUtil.SetLabel( label_BaseOfferTitle, 925705 );
		UIUtil.SetLabel( label_BaseOverallTitle, 925706 );
		UIUtil.SetLabel( label_AddOfferUpTitle, 925713 );
		UIUtil.SetLabel( label_AddOverallUpTitle, 925714 );
		UIUtil.SetLabel( label_LeagueAllTitle, 900401 );
		// Group 1 holds the league options and group 2 the division options, matching the GetData
		// lookups in Apply_LeagueCost and Apply_DivisionCost. A label is set only when the table
		// row exists and its optionUseCheck is 1.
		SetOptionLabel( label_LeagueALTitle, 1, 1 );
		SetOptionLabel( label_LeagueNLTitle, 1, 2 );
		UIUtil.SetLabel( label_DivisionAllTitle, 900401 );
		SetOptionLabel( label_DivisionEastTitle, 2, 1 );
		SetOptionLabel( label_DivisionCentralTitle, 2, 2 );
		SetOptionLabel( label_DivisionWestTitle, 2, 3 );
		UIUtil.SetLabel( label_CostGroupGuide, 925715 );

		UIUtil.SetLabel( lable_OK, 900081 );
		UIUtil.SetLabel( lable_Cancle, 900082 );
	}

	void SetOptionLabel( UILabel label, int group, int optionValue )
	{
		TradeOptionData data = ManageTradeOptionTBL.GetData( group, optionValue );
		if( null != data && data.optionUseCheck == 1 ) {
			UIUtil.SetLabel( label, data.optionName );
		}
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	public override bool Shuts()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );
		UIUtil.SetActive( this, false );
		return true;
	}
	
	/// <summary>
	/// Puts every choice back to its starting state, with the league and division toggles on All.
	/// Apply calls this before storing new counts, so nothing from an earlier opening carries over.
	/// </summary>
	void Reset()
	{
		offerCnt 			= 0;
		totalOverallPoint 	= 0;
		offerUp 			= false; 
		overallUp 			= false;
		leagueOption		= TeamManage.PlayerTrade.LeagueOption.All;
		divisionOption		= TeamManage.PlayerTrade.DivisionOption.All;
		baseCost 			= 0;
		addCost 			= 0;
		leagueCost 			= 0;
		divisionCost 		= 0;
		
		toggle_offerUp.value 	= false;
		toggle_overallUp.value 	= false;

		if( null != toggle_leagueAll ) toggle_leagueAll.value = true;
		if( null != toggle_divisionAll ) toggle_divisionAll.value = true;
	}

	public void Apply( int offerCnt, int totalOverallPoint, int averageOverall )
	{
		Reset();

		this.offerCnt 			= offerCnt;
		this.totalOverallPoint 	= totalOverallPoint;
		CalcOverall( averageOverall );

		Refresh();
	}
	
	/// <summary>
	/// Takes the lowest minimum and the highest maximum over all player kinds that the table
	/// returns for totalOverallPoint. For example, ranges 60–70 and 55–75 give 55–75. A value of 0
	/// counts as not yet set, so a later entry replaces it. If the list is empty, both values stay
	/// 0.
	/// </summary>
	void CalcOverall( int averageOverall )
	{
		minOverall = 0;
		maxOverall = 0;

		List < ManageTradeOfferPlayerKindTBLData > playerKind = new List < ManageTradeOfferPlayerKindTBLData >();
		ManageTradeOfferPlayerKindTBL.GetDataList( totalOverallPoint, ref playerKind );

		foreach( ManageTradeOfferPlayerKindTBLData tblData in playerKind ) {
			int tradMinOverall 	= 0;
			int tradMaxOverall 	= 0;
			ManageTradeOfferOverallTBL.GetOverallRange( tblData.PlayerKind, averageOverall, ref tradMinOverall, ref tradMaxOverall );

			// 가능한 최저의 오버롤
			if( 0 != minOverall ) {
				minOverall = tradMinOverall > minOverall ? minOverall : tradMinOverall;
			} else {
				minOverall = tradMinOverall;
			}

			// 가능한 최고의 오버롤
			if( 0 != maxOverall ) {
				maxOverall = maxOverall > tradMaxOverall ? maxOverall : tradMaxOverall;
			} else {
				maxOverall = tradMaxOverall;
			}
		}
	}
	
	void Apply_AddCost( bool offerState, bool overallState )    // from OnClick
	{
		addCost = 0;
		// Only the offer toggle adds cost here. The cost is looked up from offerCnt.
		if( offerState )	// 보강 ON	
		{
			addCost	+= ManageTradeCountTBL.GetOfferCost( offerCnt );
		}

		Refresh();
	}
	
	void Apply_LeagueCost( TeamManage.PlayerTrade.LeagueOption option )    // from OnClick
	{
		TradeOptionData data = ManageTradeOptionTBL.GetData( 1, (int)option );
		switch( option )
		{
			case TeamManage.PlayerTrade.LeagueOption.All:
				leagueCost  = 0;
				divisionCost = 0;
				break;
			case TeamManage.PlayerTrade.LeagueOption.AL:
				// When the table row is missing, leagueCost keeps its previous value.
				if( null != data ) leagueCost  = data.optionCostCash;
				break;
			case TeamManage.PlayerTrade.LeagueOption.NL:
				if( null != data ) leagueCost  = data.optionCostCash;
				break;
		}

		Refresh();
	}
	
	void Apply_DivisionCost( TeamManage.PlayerTrade.DivisionOption option ) // from OnClick
	{
		TradeOptionData data = ManageTradeOptionTBL.GetData( 2, (int)option );
		switch( option )
		{
			case TeamManage.PlayerTrade.DivisionOption.All:
				divisionCost = 0;
				break;
			case TeamManage.PlayerTrade.DivisionOption.East:
				if( null != data ) divisionCost  = data.optionCostCash;
				break;
			case TeamManage.PlayerTrade.DivisionOption.West:
				if( null != data ) divisionCost  = data.optionCostCash;
				break;
			case TeamManage.PlayerTrade.DivisionOption.Central:
				if( null != data ) divisionCost  = data.optionCostCash;
				break;
		}

		Refresh();
	}

	int GetTradeOverallUpPoint()
	{
		return GameCommonTBL.GetData( GameCommonData.TradeOverallUpPoint );
	}
	
	/// <summary>
	/// Each label is redrawn from the current fields. The division lock runs only when Config.isMLB
	/// is set.
	/// </summary>
	public void Refresh()
	{
		Refresh_OfferCnt();
		Refresh_Overall();
		Refresh_OfferUp();
		Refresh_OverallUp();
		Refresh_BaseCost();
		Refresh_AddCost();
		Refresh_LeagueCost();
		Refresh_DivisionCost();
		Refresh_GoldCost();
		Refresh_StarCost();
		if( Config.isMLB ) {
			Refresh_DivisionGroup_Lock();
		}
	}

	void Refresh_OfferCnt()
	{
		UIUtil.SetLabel( label_BaseOfferCnt, offerCnt );
	}
	
	void Refresh_Overall()
	{
		UIUtil.SetLabel( label_BaseOverallCnt, string.Format( "{0} - {1}", minOverall, maxOverall ) );
	}
	
	void Refresh_OfferUp()
	{
		
	}
	
	void Refresh_OverallUp()
	{

	}

	void Refresh_BaseCost()
	{
		UIUtil.SetLabel( label_BaseCost, baseCost );
	}
	
	void Refresh_AddCost()
	{
		UIUtil.SetLabel( label_AddCost, addCost );
	}
	
	void Refresh_LeagueCost()
	{
		UIUtil.SetLabel( label_LeagueCost, leagueCost );
	}
	
	void Refresh_DivisionCost()
	{
		UIUtil.SetLabel( label_DivisionCost, divisionCost );
	}

	void Refresh_GoldCost()
	{
		UIUtil.SetLabel( label_GoldCost, goldCost );
	}
	
	void Refresh_StarCost()
	{
		UIUtil.SetLabel( label_StarCost, starCost );
	}

	/// <summary>
	/// A league cost above zero means a specific league was picked. In that case All is turned off
	/// for division and LockGroup is hidden. Otherwise LockGroup is shown and the division is reset
	/// to All at zero cost.
	/// </summary>
	void Refresh_DivisionGroup_Lock()
	{
		toggle_divisionAll.value = leagueCost > 0 ? false : true;
		UIUtil.SetActive( LockGroup, leagueCost > 0 ? false : true );
		if( leagueCost <= 0 ) {
			divisionOption = TeamManage.PlayerTrade.DivisionOption.All;
			divisionCost = 0;
		}
		Refresh_DivisionCost();
	}
	
	/// <summary>
	/// Returns null when MainUI cannot activate the popup. In that case the callback is not stored
	/// and Apply is not called.
	/// </summary>
	public static PlayerTradePopupUI Open( int offerCnt, int totalOverallPoint, int averageOverall, OnClickTrade dg = null )
	{
		PlayerTradePopupUI ui = MainUI.ActiveUI< PlayerTradePopupUI >( UI.PlayerTradePopupUI, new UIResc( AppResc.prefab_TradeOption ) );
		if( null == ui ) {
			return null;
		}
		
		ui.onClickTrade = dg;
		ui.Apply( offerCnt, totalOverallPoint, averageOverall );
		return ui;
	}

	public void OnClick_OfferUp()
	{
		// The toggle's new value is read after the click, so the stored flag follows what is shown
		// on screen.
		offerUp = toggle_offerUp.value;
		Apply_AddCost( offerUp, overallUp );
	}
	
	public void OnClick_OverallUp()
	{
		overallUp = toggle_overallUp.value;
		Apply_AddCost( offerUp, overallUp );
	}
		
	public void OnClick_LeagueAll()
	{
		leagueOption = TeamManage.PlayerTrade.LeagueOption.All;
		Apply_LeagueCost( leagueOption );
	}

	public void OnClick_LeagueAL()
	{
		leagueOption = TeamManage.PlayerTrade.LeagueOption.AL;
		Apply_LeagueCost( leagueOption );
	}

	public void OnClick_LeagueNL()
	{
		leagueOption = TeamManage.PlayerTrade.LeagueOption.NL;
		Apply_LeagueCost( leagueOption );
	}

	public void OnClick_DivisionAll()
	{
		divisionOption = TeamManage.PlayerTrade.DivisionOption.All;
		Apply_DivisionCost( divisionOption );
	}

	public void OnClick_DivisionEast()
	{
		divisionOption = TeamManage.PlayerTrade.DivisionOption.East;
		Apply_DivisionCost( divisionOption );
	}

	public void OnClick_DivisionWest()
	{
		divisionOption = TeamManage.PlayerTrade.DivisionOption.West;
		Apply_DivisionCost( divisionOption );
	}

	public void OnClick_DivisionCentral()
	{
		divisionOption = TeamManage.PlayerTrade.DivisionOption.Central;
		Apply_DivisionCost( divisionOption );
	}

	public void OnClick_Cancel()
	{
		SetActive( false );
	}

	public void OnClick_OK()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		int opLeague = (int)leagueOption;
		int opDivision = (int)divisionOption;

		if( null != onClickTrade ) {
			// The callback is optional. The popup closes after OK either way.
			onClickTrade( (byte)( offerUp ? 1 : 0 ), (byte)( overallUp ? 1 : 0 ), (byte)opLeague, (byte)opDivision );
		}
		
		SetActive( false );
	}
}
