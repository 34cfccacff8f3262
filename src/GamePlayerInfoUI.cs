/*
 * Shows a pitcher panel and a batter panel side by side during the PlayerStatusView state.
 * GamePlayerInfo fills one panel for a player: the card, base info with batting slot and position,
 * records and ranking, skills, synergies, set equipment, and a top label for an ongoing streak.
 * GamePlayerInfoUI takes the pitcher from the defense team and the current batter from the attack
 * team, then replays both slide-in tweens. It registers with the game interface for
 * "OnGameMessage" so that a message received during PlayerStatusView changes the description text.
 */
using UnityEngine;
using System.Collections;
using Manage;
using Utility = Manage.Utility;
using Match;
using Coroutine = System.Collections.IEnumerator;
using Unit;

public class GamePlayerInfo : UIBase
{
	[System.Serializable]
	public class PlayerRecord {
		public PlayerRecordUI	unit_PlayerRecord	= null;	//記録
		public TitleHolderUI	unit_TitleHolder	= null;	//ランキング
		
		public void Apply( Player player ){

			if (unit_PlayerRecord != null) {
				unit_PlayerRecord.Apply ( Utility.GetRecord(player) );
			}

			if (unit_TitleHolder != null) {
				unit_TitleHolder.Apply( new PlayerRecRank(player.playerBase.ranking) );
			}
		}
	}

	[SerializeField]	private	GameObject							object_CardRoot			= null;
	[SerializeField]	private	Unit.PlayerBaseUI					unit_PlayerBaseUI		= null;
	/// <summary>打者/投手ステータスのスキル表記</summary>
	[SerializeField]	private	MatchSkillInfo						skillInfo		= null;
	/// <summary>打者/投手ステータスのシナジー表記</summary>
	[SerializeField]	private	MatchSkillInfo						synergyInfo		= null;
	[SerializeField]	private	PlayerRecord						records			= null;

	[HideInInspector]	private	CardUI							card			= null;

	#region extend

	[SerializeField] private UILabel label_Top = null;
	
	[SerializeField] private UIButtonEx button_Extend = null;
	
	[SerializeField] private UISprite sprite_ActiveBG = null;
	
	[SerializeField] private UIGrid uiGrid = null;
	
	[SerializeField] private MatchSetEquipInfo setEquipInfo = null;
	
	private bool isGridActive = false;
	
	private bool isGridHaveChild = false;

	#endregion

	private GameManager gameMgr { get { return Instance.gameMgr; } }
	private bool		isTutorial	{ get { return Instance.gameMgr.isTutorial; } }

	#region Create / Destroy
	
	public override void Init()
	{
		base.Init ();
	}
	
	#endregion

	/// <summary>
	/// The card is created from cardPrefab under object_CardRoot only the first time, and later
	/// calls reuse it. Tutorial games build the card from playerBase alone, while other games pass
	/// the full Player.
	/// </summary>
	public void Apply( Team team, Player player, GameObject cardPrefab )
	{
		if (card == null) {
			card = UIUtil.GetPrefab<CardUI>( object_CardRoot, cardPrefab, false );
		}
		if (card != null) {
			if( isTutorial ){
				card.Apply(player.playerBase);
			}else{
				card.Apply( player );
			}
			card.SetConditionActive (true);
		}
		
		if (unit_PlayerBaseUI != null) {
			unit_PlayerBaseUI.Apply( player.playerBase );
            //打順を出す
            unit_PlayerBaseUI.SetPlayerSlotIndex( player.lineupData.batter_idx, false);
			//守備配置を出す
			unit_PlayerBaseUI.SetPlayerPosition( player.lineupData.pitcher_pos, true);
		}
		
		if (records != null) {
			records.Apply( player );
		}
		if (skillInfo != null) {
			skillInfo.ApplySkill( player, gameMgr.skillCasting, player.playerBase.skillUID, false );
		}
		if (synergyInfo != null) {
			synergyInfo.ApplySynergy (player, gameMgr.skillCasting, team.teamInfo.synergyIDs);
		}
		if (setEquipInfo != null) {
			setEquipInfo.Apply (player);
		}
		SetTopLabel (player);
	}
	
	/// <summary>
	/// Scans streak table entries 0 to 9 and skips missing rows, rows for the other role (pitcher
	/// or batter), and the RecordMax type. The first row whose streak count is reached wins. For
	/// example, if a row needs 5 and the player's ongoing value is 6, the label shows 6. When no
	/// row matches, the label is cleared.
	/// </summary>
	private void SetTopLabel( Player player )
	{
		if( null == label_Top )
		{
			return;
		}
		
		bool isFind = false;
		for( int i = 0; i < 10; ++i)
		{
			SeasonStreakRecordData data = SeasonStreakRecordTBL.GetData( i, player.isPitcher );
			
			if( null == data )
			{
				continue;
			}
			
			if( false == (data.isPitcher == player.isPitcher) )
			{
				continue;
			}
			
			if(StreakRecord.Type.RecordMax == data.type)
			{
				continue;
			}
			
			StreakRecord.Value recordValue = player.recorder.GetRecord(data.type);
			if( recordValue.ongoing >= data.streakRecordCount )
			{
				SetTopLabel( recordValue, data.type );
				isFind = true;
				break;
			}
		}
		
		if( false == isFind )
		{
			UIUtil.SetLabel( label_Top, string.Empty , null );
		}
	}
	
	/// <summary>
	/// Maps the streak type to a format string and inserts the ongoing count. A type not listed
	/// keeps string ID 0.
	/// </summary>
	private void SetTopLabel( StreakRecord.Value value, StreakRecord.Type type )
	{
		int stringID = 0;
		
		switch(type)
		{
		case StreakRecord.Type.Bat_Hit:			stringID = 910355; break;
		case StreakRecord.Type.Bat_Homerun:		stringID = 910356; break;
		case StreakRecord.Type.Game_Hit:		stringID = 910357; break;
		case StreakRecord.Type.Game_Homerun:	stringID = 910358; break;
		case StreakRecord.Type.Game_Steal:		stringID = 910359; break;
		case StreakRecord.Type.Game_RBI:		stringID = 910360; break;
		case StreakRecord.Type.Game_Runs:		stringID = 910361; break;
		case StreakRecord.Type.Bat_Strikeout:	stringID = 910362; break;
		case StreakRecord.Type.Bat_Out:			stringID = 910363; break;
		case StreakRecord.Type.Game_QS:			stringID = 910364; break;
		}
		
		UIUtil.SetLabel( label_Top, Utility.GetStringFormat( stringID, value.ongoing.ToString()), null );
	}

	/// <summary>
	/// Does nothing unless isGridHaveChild is true. Otherwise each click flips the grid and its
	/// background sprite together.
	/// </summary>
	public void OnClick()
	{
		if(isGridHaveChild == false)
		{
			return;
		}
		
		isGridActive = !isGridActive;
		UIUtil.SetActive(uiGrid, isGridActive);
		UIUtil.SetActive(sprite_ActiveBG, isGridActive);
	}
}

public class GamePlayerInfoUI : UIBase
	, IGameStateUI
{
	[SerializeField]	private	GamePlayerInfo		pitcher			= null;
	[SerializeField]	private	GamePlayerInfo		batter			= null;
	[SerializeField]	private	TweenPosition		tween_Pitcher	= null;
	[SerializeField]	private	TweenPosition		tween_Batter	= null;
	[SerializeField]	private	GameObject			prefab_Card		= null;
	[SerializeField]	private	UILabel				label_Desc		= null;
	[SerializeField]	private	StringUIs			unit_Strings	= null;

	private GameManager	gameMgr		{ get { return Instance.gameMgr; } }
	private Team		offenceTeam	{ get { return gameMgr.attackTeam; } }
	private Team		defenceTeam	{ get { return gameMgr.defenseTeam; } }

	#region Create / Destroy

	/// <summary>
	/// Registers SetSkipText with the game interface under "OnGameMessage".
	/// </summary>
	public override void Init()
	{
		base.Init ();

		SetStaticString ();
		gameMgr.gameInterface.AttachDelegate( "OnGameMessage", new GameInterface.dgOnInterface( SetSkipText ) );
	}

	/// <summary>
	/// Clears the EffectAniCheck events on this object, if that component is present, before the
	/// base clear runs.
	/// </summary>
	public override void Clear()
	{
		EffectAniCheck aniCheck = this.gameObject.GetComponent<EffectAniCheck> ();
		if( null != aniCheck )
		{
			aniCheck.onEvent.Clear ();
		}

		base.Clear ();
	}

	#endregion

	/// <summary>
	/// Hides the panel when either player view is missing. Otherwise it resets the description to
	/// its default text, color and gradient, because SetSkipText may have changed them earlier.
	/// </summary>
	private void Apply()
	{
		if (pitcher == null || batter == null) {
			SetActive (false);
			return;
		}

		pitcher.Apply( defenceTeam, defenceTeam.pitcher, prefab_Card );
		batter.Apply( offenceTeam, offenceTeam.curBatter, prefab_Card );

		if (label_Desc != null) {
			UIUtil.SetLabel( label_Desc, 910325, null );
			UIUtil.SetColor( label_Desc, (Color)CustomColor.Color_07 );
			label_Desc.applyGradient = true;
		}

		// Each tween is reset before playing forward, so the slide-in replays every time the state
		// is entered.
		if (tween_Pitcher != null) {
			tween_Pitcher.ResetToBeginning ();
			tween_Pitcher.PlayForward ();
		}

		if (tween_Batter != null) {
			tween_Batter.ResetToBeginning ();
			tween_Batter.PlayForward ();
		}
	}

	private void SetStaticString()
	{
		StringUIs.SetLabel(unit_Strings, 0, 910019);
	}

	/// <summary>
	/// Acts only while the game is in PlayerStatusView. It swaps the description to another string
	/// and color and turns the gradient off. The args are not read.
	/// </summary>
	public void SetSkipText( object[] args )
	{
		if( gameMgr.GetGameState() == StateType.PlayerStatusView && label_Desc != null )
		{
			UIUtil.SetLabel( label_Desc, 910315, null );
			UIUtil.SetColor( label_Desc, (Color)CustomColor.Color_13 );
			label_Desc.applyGradient = false;
		}
	}

	private void EndEffect()
	{
		SetActive (false);
	}

	#region

	/// <summary>
	/// Apply runs only when the panel is active after SetActive, which happens only in
	/// PlayerStatusView.
	/// </summary>
	public void OnEnter(StateType state)
	{
		SetActive (state);

		if( !isActive ){
			return;
		}

		Apply ();
	}

	public void OnUpdate(StateType state)
	{
	}

	public void OnExit(StateType state)
	{
	}

	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state) {
		case StateType.PlayerStatusView:
			bActive = true;
			break;
		default:
			break;
		}
		SetActive (bActive);
	}

	#endregion
}
