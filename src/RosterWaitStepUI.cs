/*
 * Shows a summary of the chosen roster: team emblem, deck name, uniform, total lineup price and a
 * per-player grade graph. It passes button clicks on to handlers set by its owner. Init prepares
 * the graph child and the fixed labels, and Apply then fills the roster-specific parts from a
 * SetInfo and a lineup list. As a state, Enter shows the panel and fires onEnterEvent, while Exit
 * only hides it.
 */
using UnityEngine;

public class RosterWaitStepUI : UIBase, IState
{
	[SerializeField] private UILabel			label_TeamEquip;
	[SerializeField] private UILabel			label_TeamDeck;
	[SerializeField] private UILabel			label_LineuPriceDesc;
	[SerializeField] private UILabel			label_LineupPrice;

	[SerializeField] private UITexture			texture_TeamEmblem;

	[SerializeField] private RosterWaitStepGraphUI		uiGraph;

	/// <summary>
	/// Each handler is optional. The OnClick methods play the select sound first and call their
	/// handler only when one is assigned.
	/// </summary>
	public dgOnUIEvent		onEnterEvent;
	public dgOnUIEvent		onTeamEquipEvent;
	public dgOnUIEvent		onTeamDeckEvent;
	public dgOnUIEvent		onTeamPriceEvent;

	public override void Init ()
	{
		base.Init ();
		if( null != uiGraph)
			uiGraph.Init();
		SetStaticUI ();
	}

	public void SetStaticUI()
	{
		// The emblem is set only when the user's team id has table data; otherwise the texture
		// keeps whatever it showed before.
		TeamListData teamListData = TeamListTBL.GetData( Singleton<UserBase>.Inst.TeamID);
		if( teamListData != null)
			UIUtil.SetTexture( texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture( teamListData.teamLogo_Temp02), false);

		UIUtil.SetLabel( transform, "Label_UniformDesc", 929001);
		UIUtil.SetLabel( transform, "Label_TeamDeckDesc", 925240);
	}
	
	public void Apply( TeamManage.SetInfo setInfo, System.Collections.Generic.List<PlayerBase> lineupList)
	{
		SetTeamdeck( setInfo.rosterNo);
		SetLineupPrice( setInfo.lineupType, lineupList);
		SetUniform( setInfo);
		SetGraph( lineupList);
	}

	private void SetTeamdeck( int rosterNo)
	{
		// A null or empty deck name falls back to string id 921163 so the label is never left
		// blank.
		string teamDeckName = Manage.Utility.GetTeamDeckName( rosterNo, true);
		if( string.IsNullOrEmpty( teamDeckName))
			UIUtil.SetLabel( label_TeamDeck, 921163);
		else
			UIUtil.SetLabel( label_TeamDeck, teamDeckName);
	}

	private void SetLineupPrice( TeamManage.Roster.LineupType type, System.Collections.Generic.List<PlayerBase> lineupList)
	{
		// Only Batter gets its own caption; every other lineup type falls back to the other
		// string.
		string lineldType = type.Equals( TeamManage.Roster.LineupType.Batter) ? Manage.Utility.GetString( 925202) : Manage.Utility.GetString( 925201);
		string desc = Manage.Utility.GetString( 925238);
		UIUtil.SetLabel( label_LineuPriceDesc, string.Format( "{0} {1}", lineldType, desc));
		// The price is summed into a long over every player. For example, prices of 100, 250 and
		// 50 give 400 before GetMoneyText formats it. lineupList must not be null, because foreach
		// over null throws.
		long price = 0L;
		foreach( PlayerBase player in lineupList)
			price += player.price;
		UIUtil.SetLabel( label_LineupPrice, Manage.Utility.GetMoneyText( price));
	}
	
	private void SetUniform( TeamManage.SetInfo setInfo)
	{
		int myUniformID = Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo( setInfo.rosterNo);
		// An id of zero or below skips the table lookup, so a roster with no uniform shows the
		// fallback string 929054.
		ItemTBLData tblData = (myUniformID <= 0) ? null : ItemTBL.GetData( myUniformID);
		if( tblData != null)
			UIUtil.SetLabel( label_TeamEquip, tblData.itemName);
		else
			UIUtil.SetLabel( label_TeamEquip, 929054);
	}

	private void SetGraph( System.Collections.Generic.List<PlayerBase> players)
	{
		if( null != uiGraph)
			uiGraph.Apply( players);
	}
	
	public void OnClickTeamEquip()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect);
		if( onTeamEquipEvent != null)
			onTeamEquipEvent();
	}
	
	public void OnClickTeamDeck()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect);
		if( onTeamDeckEvent != null)
			onTeamDeckEvent();
	}
	
	public void OnClickTeamPrice()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect);
		if( onTeamPriceEvent != null)
			onTeamPriceEvent();
	}

	/// IState
	public void Enter()
	{
		SetActive (true);
		if( onEnterEvent != null)
			onEnterEvent();
	}
	
	public void Execute()
	{}
	
	public void Exit()
	{
		SetActive (false);
	}
}
