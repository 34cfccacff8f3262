/*
 * Builds and updates floating name cards for the batter, the runners on first, second and third
 * base, and the fielding team's defenders while a game is played manually. Card objects come from
 * a GameObjectPool that is created lazily on this object. OnEnter rebuilds the card list only when
 * the PitchAndSteal state begins, and OnUpdate then calls Refresh every frame. Refresh shows or
 * hides each card according to the game camera's name setting. Visibility of the whole panel
 * follows SetActive(StateType), which turns it on only in manual games.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;
using Manage;

public class GameNameCardUI : UIBase
	, IGameStateUI
{
	/// <summary> 選手リストの項目 </summary>
	[SerializeField] private GameObject	prefab_Item			= null;
	[SerializeField] private GameObject	object_ListRoot		= null;

	private List<GameNameCardItem> nameCardList	{ get; set; }
	private GameObjectPool goPool	{ get; set; }

	private GameManager gameMgr		{ get { return Instance.gameMgr; } }

	/// <summary>
	/// Creates the pool and the list only if they are missing, so calling Init more than once does
	/// not replace live objects.
	/// </summary>
	public override void Init()
	{
		base.Init ();

		if (goPool == null)
		{
			goPool = GameObjectPool.MakeComponent(
				this.gameObject,
				prefab_Item,
				13,
				1
			);
		}

		if (nameCardList == null)
		{
			nameCardList = new List<GameNameCardItem> ();
		}
	}

	/// <summary>
	/// Returns pooled objects parented under this object and forgets the cached card items.
	/// </summary>
	public override void Clear()
	{
		base.Clear ();

		if ( nameCardList != null ) {
			nameCardList.Clear ();
		}

		if (goPool != null)
		{
			goPool.Remove ( this.gameObject );
		}
	}

	/// <summary>
	/// Returns early unless both teams exist. It clears the cards placed under object_ListRoot
	/// before adding new ones, so each call starts from an empty list. The pool and list are also
	/// created here when missing, in case Init has not run.
	/// </summary>
	public void Apply(GameManager gameMgr)
	{
		if( gameMgr.attackTeam == null || gameMgr.defenseTeam == null ){
			return;
		}

		if( goPool == null ){
			goPool = GameObjectPool.MakeComponent(
				this.gameObject,
				prefab_Item,
				13,
				1
			);
		}
		
		if( nameCardList == null ){
			nameCardList = new List<GameNameCardItem> ();
		}

		nameCardList.Clear ();
		goPool.Remove (object_ListRoot);

		// Cards are added in a fixed order: batter, runners on first, second and third, then every
		// defender in the defense team's map.
		Player baseUmpire	= gameMgr.attackTeam.curBatter;
		if (baseUmpire != null) {
			AddChild( baseUmpire );
		}

		baseUmpire = gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B );
		if (baseUmpire != null) {
			AddChild( baseUmpire );
		}

		baseUmpire = gameMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_2B);
		if (baseUmpire != null) {
			AddChild( baseUmpire );
		}

		baseUmpire = gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_3B );
		if (baseUmpire != null ) {
			AddChild( baseUmpire );
		}

		foreach (KeyValuePair<PlayerPosition, Player> item in gameMgr.defenseTeam.defender) {
			baseUmpire = item.Value;
			if(baseUmpire != null)
			{
				AddChild( baseUmpire );
			}
		}

	}

	/// <summary>
	/// Cards read true for isBat while the ball is anything other than a hit ball. For example,
	/// once ballType becomes HitBall, every card gets Refresh(false).
	/// </summary>
	public void Refresh()
	{
		bool isBat		= (gameMgr.ballMgr.ballType != BallType.HitBall);

		for(int i=0; i < nameCardList.Count; ++i)
		{
			nameCardList[i].SetActive( gameMgr.gameCamera.isActiveName );
			nameCardList[i].Refresh( isBat );
		}
	}

	/// <summary>
	/// Returns null without taking a pooled object when the player has no name card or when its
	/// object is inactive in the hierarchy.
	/// </summary>
	private GameNameCardItem AddChild( Player player )
	{
		if (player.playerNameCard == null) {
			return null;
		}

		if (!player.playerObject.activeInHierarchy) {
			return null;
		}

		GameObject go = goPool.AddChild (object_ListRoot);

		if (go != null) {
			GameNameCardItem item = go.GetComponent< GameNameCardItem > ();
			// A pooled object that lacks GameNameCardItem is deleted so it is not left under the
			// list root.
			if ( item == null ) {
				goPool.Delete( go );
				return null;
			}

			item.Init ();
			item.Apply (player, false);
			nameCardList.Add (item);
			// New cards start hidden, and the next Refresh decides whether they are shown.
			item.SetActive (false);
			return item;
		}

		return null;
	}

	#region

	public void OnEnter(StateType state)
	{
		SetActive (state);

		// The list is rebuilt only at PitchAndSteal, which picks up the current batter and runners
		// for each pitch. Other states keep the cards that already exist.
		switch (state) {
		case StateType.PitchAndSteal:
			{
				Apply( gameMgr );
			}
			break;
		default:
			break;
		}
	}

	public void OnUpdate(StateType state)
	{
		Refresh ();
	}

	public void OnExit(StateType state)
	{
	}

	public void SetActive(StateType state)
	{
		// Every listed state shows the panel only when gameMgr.isManualGame is true. Any state not
		// in the list hides it.
		bool bActive = false;
		switch (state) {
		case StateType.None:
		case StateType.StartWait:
		case StateType.Wait:
		case StateType.MatchInfo:
		case StateType.AttackLineupInfo:
		case StateType.DefenseLineupInfo:
		case StateType.PitcherAdmission:
		case StateType.BatterAdmission:
		case StateType.PlayerStatusView:
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.Throw:
		case StateType.Hit:
		case StateType.ThrowEnd:
		case StateType.Hold:
		case StateType.Control:
		case StateType.ControlEnd:
		case StateType.TurnEnd:
		case StateType.HomeRun:
		case StateType.Score:
		case StateType.ChangeInning:
		case StateType.ChangeInningEnd:
		case StateType.ChangePlayer:
		case StateType.Pause:
		case StateType.GameEnd:
		case StateType.GameExit:
			bActive = gameMgr.isManualGame;
			break;
		default:
			break;
		}
		SetActive (bActive);
	}

	#endregion
}
