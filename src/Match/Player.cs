/*
 * Wraps a PlayerBase for one match and ties it to a scene model, an Animator and an AI. The
 * constructor registers status categories, copies stamina and lineup data and, outside tool mode,
 * builds a PlayerStatus and a skill caster. The first Initialize overload binds a GameObject: it
 * chooses handedness, installs an override controller with special-motion clips, wires state
 * machine behaviours, caches named child transforms, creates a DefenseAI or PlayerAIAttack by role
 * and loads uniform parts. Each frame Update keeps shadows and markers under the pelvis bone,
 * drives the AI and runs an optional linear test move. Many members read lineupData, parameter,
 * animator or playerBase directly, so the constructor and Initialize must run before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Match
{
	public class Player
	{
		/// <summary>
		/// Registers five status categories, each with true, before anything reads them. When bTool
		/// is true the constructor returns before creating playerStatus or adding a skill, so
		/// playerStatus stays null and realOverall reports 0.
		/// </summary>
		public Player( PlayerBase playerBase, bool bTool = false )
		{	
			this.playerBase = playerBase;

			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Deck, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Skill, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Buff, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Dynamic, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Uniform, true );

			// Goes through the StaminaRate setter, which writes the same value back into
			// playerBase.staminaRate. The setter does not touch lineupData, which only exists
			// after ResetLineupData on the next step.
			StaminaRate = playerBase.staminaRate;
			
			ResetLineupData();

			// Without playerData, hitParamID keeps its default of 0.
			if( playerBase.playerData != null )
			{
				hitParamID = playerBase.playerData.hitParamID;
			}
			
			this.bTool = bTool;
			if( bTool == true ) return;

			playerStatus = new PlayerStatus();
			playerStatus.Init( this );
			
			// Only positive skill UIDs are added; AddSkill also ignores zero or negative IDs
			// itself.
			if( 0 < playerBase.skillUID )
			{
				AddSkill( playerBase.skillUID, true );
			}
		}
		
		// PlayerBase
		public PlayerBase playerBase{ get; private set; }
		
		/// <summary>
		/// Created by the constructor and replaced by ResetLineupData; the slot and position
		/// accessors below read and write through it, so it is expected to be non-null.
		/// </summary>
		public LineupData lineupData{ get; private set; }
		
		//team
		public int uniqueId { get { return playerBase == null? 0: playerBase.uniqueID; } }
		public int playerID { get { return playerBase == null? 0: playerBase.playerID; } }
		public int teamID { get { return playerBase == null? 0: playerBase.teamID; } }
		
		//slot
		public int slotIndex { get{ return (!isPitcher && !lineupData.IsPitcherPosition())? lineupData.batter_idx: lineupData.pitcher_idx; } }
		/// <summary>
		/// Same choice as slotIndex: pitcher position for an on-field or lineup pitcher, batter
		/// position for everyone else.
		/// </summary>
		public PlayerPosition position { get{ return (!isPitcher && !lineupData.IsPitcherPosition())? lineupData.batter_pos: lineupData.pitcher_pos; } }

		public PlayerPosition batterPos{ get{ return lineupData.batter_pos; } set{ lineupData.batter_pos = value; }}
		public int batterIdx{ get{ return lineupData.batter_idx; } set{ lineupData.batter_idx = value; }}
		public PlayerPosition pitcherPos{ get{ return lineupData.pitcher_pos; } set{ lineupData.pitcher_pos = value; }}
		public int pitcherIdx{ get{ return lineupData.pitcher_idx; } set{ lineupData.pitcher_idx = value; }}
		
		//setequip
		public List<int> setEquipIDs{ get{ return GetSetEquipIDs(); } }

		/// <summary>
		/// GetSetEquipIDs returns null instead of an empty list, so in practice this is true
		/// exactly when that method returns a list.
		/// </summary>
		public bool isSetEquipEffect { get{ return !(setEquipIDs == null || setEquipIDs.Count == 0); } }

		// PlayerObject
		public GameObject playerObject { get; private set; }
		public GameObject playerLowModel { get; set; }
		public GameObject pitchBadRoot { get; set; }
		public GameObject defenderBadRoot { get; set; }
		public GameObject playerNameCard { get; set; }
		public GameObject playerRootDummy { get; set; }
		public GameObject playerFootStep { get; set; }
		public GameObject playerThrowHand { get; set; }
		public GameObject playerBody { get; set; }
		public GameObject playerNeck { get; set; }
		public GameObject playerGlove { get; set; }
		public GameObject playerShadow { get; set; }
		public GameObject playerShadowPJ { get; set; }
		
		// Recorder
		public PlayerRecorder recorder { get; set; }

		public BatterRecord	batterRec { get{ return recorder == null? null: recorder.batterRecord; } }
		public PitcherRecord	pitcherRec { get{ return recorder == null? null: recorder.pitcherRecord; } }
		public IRecord		sBatterRec { get { return recorder == null? null: recorder.sBatterRecord; } }
		public IRecord		sPitcherRec { get { return recorder == null? null: recorder.sPitcherRecord; } }
		public TotalRecord	totalRec { get { return recorder == null? null: recorder.totalRecord; } }

		/// <summary>
		/// Reports false when no recorder is attached.
		/// </summary>
		public bool isChangable{ get{ return recorder != null && recorder.isChangable; } }

		// SkillCaster
		public SkillCaster skillCaster { get; set; } 

		// Animator
		public Animator animator { get; set; }
		/// <summary>
		/// Filled by _SetStateMachine from the animator's current controller and searched by
		/// FindStateMachine.
		/// </summary>
		public PlayerStateMachineBase[] stateMachine { get; set; }
		public AnimatorOverrideController myOverrideController { get; set; }
		public PlayerAnimatorParameterManager parameter { get; set; }

		// PlayerAI
		PlayerAI playerAI { get; set; }
		/// <summary>
		/// aiAttack and aiDefense cast the single private playerAI with as, so whichever does not
		/// match the created AI type returns null.
		/// </summary>
		public PlayerAIAttack aiAttack{get{ return playerAI as PlayerAIAttack; } }
		public DefenseAI aiDefense{get{ return playerAI as DefenseAI; } }

		// Player Status
		public PlayerStatus playerStatus{ get; private set; }
		/// <summary>
		/// Picks pitcher or batter overall by lineup slot rather than by on-field role, and passes
		/// the status flag stored on playerBase.
		/// </summary>
		public int gameOverall{ get{ return isLineupPitcher? playerBase.playerStatus.GetPitcherOverall( playerBase.playerStatus.statusFlag ): playerBase.playerStatus.GetBatterOverall( playerBase.playerStatus.statusFlag ); } }
		public int realOverall{ get{ return playerStatus == null? 0: playerStatus.GetRealOverall(); } }

		// Player Role
		public E_PLAYER_POSITION playerRole{ get; set; }

		// Player Stamina
		public float StaminaValue{ get{ return playerBase.staminaValue; } set{ playerBase.staminaValue = value; } }
		/// <summary>
		/// Reads the stored rate only for lineup pitchers; every other player reads 1.0. The setter
		/// stores the value whatever the lineup slot is.
		/// </summary>
		public float StaminaRate{ get{ return isLineupPitcher? playerBase.staminaRate: 1.0f; } set{ playerBase.staminaRate = value; } }
		/// <summary>
		/// Stamina percentage at or below which the next pitcher warning fires; Initialize seeds it
		/// and IsShowPitcherStaminaWarning lowers it one section at a time.
		/// </summary>
		public int nextShowStamina { get; set; }

		// Move variables
		public Vector3		startPos { get; set; }
		public Vector3		goalPos	{ get; set; }
		/// <summary>
		/// Seconds the test move takes, set by SetMove from the distance.
		/// </summary>
		public float		reachTime { get; set; }
		public float		speed { get; set; }
		public E_RUN_STATE	runState { get; set; }
		
		// Debug
		public PlayerParts parts { get; set; }
		/// <summary>
		/// Set by SetMove and drives the interpolation in Update while true.
		/// </summary>
		bool isTestMove = false;
		float moveTick = 0f;
		
		// Player Flags
		public bool isHomeTeam { get; set; }
		public bool isUseShadowUpdate { get; set; }
		public bool isLeftHand { get; set; }
		/// <summary>
		/// Once true, later Initialize calls skip creating and initializing parts but still
		/// activate the role parts.
		/// </summary>
		public bool isLoadParts = false;
		public bool isThrowCatch { get; set; }
		public bool isBatter { get{ return (playerRole == E_PLAYER_POSITION.ePP_BATTER); } }
		public bool isRunner { get{ return (playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B || playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B || playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B); } }
		public bool isPitcher { get{ return (playerRole == E_PLAYER_POSITION.ePP_P); } }
		/// <summary>
		/// Covers the nine field positions, pitcher included, so Reset handles pitchers in its
		/// defender branch.
		/// </summary>
		public bool isDefender { get{ return (playerRole == E_PLAYER_POSITION.ePP_P || playerRole == E_PLAYER_POSITION.ePP_C || playerRole == E_PLAYER_POSITION.ePP_1B || playerRole == E_PLAYER_POSITION.ePP_2B || playerRole == E_PLAYER_POSITION.ePP_3B || playerRole == E_PLAYER_POSITION.ePP_SS || playerRole == E_PLAYER_POSITION.ePP_LF || playerRole == E_PLAYER_POSITION.ePP_CF || playerRole == E_PLAYER_POSITION.ePP_RF); } }
		/// <summary>
		/// Depends on the lineup slot, not on playerRole, so a lineup pitcher stays a lineup
		/// pitcher while batting.
		/// </summary>
		public bool isLineupPitcher { get{ return lineupData.IsPitcherPosition(); } }
		public bool isLineupSubPlayer { get{ return lineupData.IsSubPosition(); } }
		public bool isCoach { get{ return (playerRole == E_PLAYER_POSITION.ePP_COACH_1B || playerRole == E_PLAYER_POSITION.ePP_COACH_3B); } }
		public bool isJudge { get{ return (playerRole == E_PLAYER_POSITION.ePP_JUDGE_H || playerRole == E_PLAYER_POSITION.ePP_JUDGE_1B || playerRole == E_PLAYER_POSITION.ePP_JUDGE_2B || playerRole == E_PLAYER_POSITION.ePP_JUDGE_3B); } }

		/// <summary>
		/// When true the player is built without playerStatus, special motion, dugout placement or
		/// stamina setup, and _SetSpecialMotion also overrides the unique-number clip slots.
		/// </summary>
		public bool bTool;
		
		/// <summary>
		/// Copied from playerData in the constructor when it is present.
		/// </summary>
		public int hitParamID;
		
		/// <summary>
		/// Called each frame; it syncs attachments, advances the AI and steps the test move.
		/// </summary>
		public void Update()
		{
			// 하이라이트 재생시 프레임드랍을 막기 위해서 카메라 값 적용 전으로 위치이동
			if( null != playerObject )
			{
				// && binds tighter than ||, so the update runs either for a pitcher while the play
				// has no hit, or whenever isUseShadowUpdate is set.
				if( isPitcher == true && Instance.gameMgr.gameInfo.isHit == false || isUseShadowUpdate == true)
				{
					UpdateShadow();
				}
			}
			
			if( playerAI != null )
			{
				playerAI.Update();
			}

			// for testing move
			if(isTestMove)
			{
				// moveTick counts seconds since the move began; the position is start + (goal -
				// start) * tick / reachTime. For start (0,0,0), goal (10,0,0) and reachTime 1.6, a
				// tick of 0.8 gives x = 5, and SetPosition then snaps y to the floor.
				moveTick += Time.deltaTime;

				if(moveTick < reachTime)
				{
					// bForce true keeps startPos fixed; without it SetPosition would store each
					// frame's point as startPos and the interpolation base would drift.
					SetPosition(startPos + (goalPos - startPos) * (moveTick/reachTime), true);
				}
				else
				{
					isTestMove = false;
					// UnityEngine.Random.Range with ints excludes the upper bound, so this fires
					// one of BC_TEST_1, BC_TEST_2 or BC_TEST_3.
					parameter.SetParameterTRIGGER(string.Format("BC_TEST_{0}", UnityEngine.Random.Range(1, 4)));
				}
			}
			// ~ for testing
		}

		/// <summary>
		/// Moves each attachment to the pelvis bone position from GetFootStepPos. Shadows take
		/// Utility.GetShadowPos of that point, while the name card and marker roots keep their own
		/// height and take only x and z.
		/// </summary>
		void UpdateShadow()
		{
			if ( playerShadow != null && playerShadow.activeSelf )
			{
				playerShadow.transform.position = Utility.GetShadowPos(GetFootStepPos());
			}
			
			// The projector shadow is moved even when inactive, but only while the current play
			// has no hit.
			if ( Instance.gameMgr != null && playerShadowPJ != null && Instance.gameMgr.gameInfo.isHit == false)
			{
				playerShadowPJ.transform.position = Utility.GetShadowPos(GetFootStepPos());
			}
			
			if ( playerNameCard != null && playerNameCard.activeSelf )
			{
				Vector3 footStepPos = GetFootStepPos();
				playerNameCard.transform.position = new Vector3( footStepPos.x, playerNameCard.transform.position.y, footStepPos.z );
			}
			
			if ( pitchBadRoot != null && pitchBadRoot.activeSelf )
			{
				Vector3 footStepPos = GetFootStepPos();
				pitchBadRoot.transform.position = new Vector3( footStepPos.x, pitchBadRoot.transform.position.y, footStepPos.z );
			}
			
			if ( defenderBadRoot != null && defenderBadRoot.activeSelf )
			{
				Vector3 footStepPos = GetFootStepPos();
				// The defender marker sits 0.7 units toward negative x from the foot position.
				defenderBadRoot.transform.position = new Vector3( footStepPos.x - 0.7f, defenderBadRoot.transform.position.y, footStepPos.z );
			}
		}

		/// <summary>
		/// Returns at once when goPlayer is null or when the role left by an earlier call is TOTAL;
		/// playerRole is only assigned from ePosition further down.
		/// </summary>
		public void Initialize( GameObject goPlayer, E_PLAYER_POSITION ePosition, bool bLeft, int uniformID = 0)
		{
			if (null == goPlayer || playerRole == E_PLAYER_POSITION.TOTAL)
				return;

			isUseShadowUpdate = false;
			
			// 공격팀
			switch ( ePosition )
			{
			// For these two batting-hand values the batter takes the side opposite the current
			// defensive pitcher's throwing hand, which needs gameMgr.defenseTeam.pitcher to be
			// set.
			case E_PLAYER_POSITION.ePP_BATTER:
				
				// 타자가 투수의 반대로
				if(playerBase.batterHand == PlayerHand.LTBH || playerBase.batterHand == PlayerHand.RTBH)
				{
					isLeftHand = !Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true);
				}
				else
				{
					isLeftHand = Utility.IsLeftHand( false, playerBase.batterHand );
				}
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				isLeftHand = Utility.IsLeftHand( false, playerBase.batterHand );
				break;
			case E_PLAYER_POSITION.ePP_P:
				isLeftHand = Utility.IsLeftPitch( playerBase.pitcherHand );
				break;
				// 수비팀
			default:
				// The default branch covers every defensive role and any other position value.
				isLeftHand = Utility.IsLeftHand( true, playerBase.batterHand );
				break;
			}
			
			playerObject = goPlayer;
			playerRole = ePosition;
			
			animator = playerObject.GetComponent<Animator>();
			if ( null == animator )
				return;
			
			// A fresh override controller wraps the prefab's controller, so later clip
			// replacements apply to this player's animator alone.
			myOverrideController = new AnimatorOverrideController();
			myOverrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
			animator.runtimeAnimatorController = myOverrideController;
			
			// _SetSpecialMotion reads isBatter and isPitcher, which come from playerRole assigned
			// above, so the role must be set before this call.
			if(!bTool)	_SetSpecialMotion();
			
			// Runs after the controller swap so the behaviours it gathers belong to the new
			// override controller.
			_SetStateMachine();
			
			parameter = null;
			// Rebuilt on each call so it wraps the animator of the current GameObject.
			parameter = new PlayerAnimatorParameterManager( animator );
			
			// 컴포넌트 참조
			Transform trPivot = playerObject.transform.Find( "Root_Dummy" );
			if ( null != trPivot ) playerRootDummy = trPivot.gameObject;
			
			trPivot = playerObject.transform.Find( "NSShadow" );
			// Looks the child up a second time by name; the result is the same transform held in
			// trPivot.
			if ( null != trPivot ) playerShadow = playerObject.transform.Find( "NSShadow" ).gameObject;
			
			trPivot = playerObject.transform.Find( "SHProjector" );
			if ( null != trPivot ) playerShadowPJ = playerObject.transform.Find( "SHProjector" ).gameObject;
			
			trPivot = playerObject.transform.Find( "NameCard" );
			if ( null != trPivot ) playerNameCard = trPivot.gameObject;
			
			trPivot = playerObject.transform.Find( "BadSprite" );
			if ( null != trPivot ) pitchBadRoot = trPivot.gameObject;
			
			trPivot = playerObject.transform.Find( "BadSprite2" );
			if ( null != trPivot ) defenderBadRoot = trPivot.gameObject;
			
			trPivot = playerObject.transform.Find( "low_model" );
			if ( null != trPivot ) playerLowModel = trPivot.gameObject;
			
			// Requires a "Root_Dummy" child found on this or an earlier call; a null
			// playerRootDummy makes this call throw.
			Transform[] trPlayer = playerRootDummy.GetComponentsInChildren<Transform>();
			foreach ( Transform trChild in trPlayer )
			{
				// The pelvis bone feeds both playerFootStep and playerBody, so every foot-step
				// position in this class is the pelvis position.
				if ( trChild.name.Equals( "Bip001 Pelvis" ) )
				{
					playerFootStep = trChild.gameObject;
				}
				if ( trChild.name.Equals( "Bip001 Neck" ) )
				{
					playerNeck = trChild.gameObject;
				}
				if ( trChild.name.Equals( "Bip001 Pelvis" ) )
				{
					playerBody = trChild.gameObject;
				}
				
				// 왼손잡이면
				if ( isLeftHand )
				{
					if ( trChild.name.Equals( "L_Hand_throw" ) )
					{
						playerThrowHand = trChild.gameObject;
					}
					else if ( trChild.name.Equals( "R_Hand_catch" ) )
					{
						playerGlove = trChild.gameObject;
					}
				}
				else
				{
					if ( trChild.name.Equals( "R_Hand_throw" ) )
					{
						playerThrowHand = trChild.gameObject;
					}
					else if ( trChild.name.Equals( "L_Hand_catch" ) )
					{
						playerGlove = trChild.gameObject;
					}
				}
			}
			
			if(!bTool)
			{
				// Outside tool mode, refreshes status and parks the player at the home or away
				// dugout; SetPosition here also records that spot as startPos.
				playerStatus.RefreshStatus();

				SetPosition( Utility.GetDugOutPos( isHomeTeam ) );
			}
			
			// Init playerAI
			if ( (int)ePosition <= (int)E_PLAYER_POSITION.ePP_RF )
			{
				playerAI = new DefenseAI();
				playerAI.Init( this );
			}
			else
			{
				playerAI = new PlayerAIAttack();
				playerAI.Init( this );

				// aiAttack is the cast of the PlayerAIAttack just created, so it is non-null here.
				aiAttack.SetActionStatus( AttackStatus.wait ,false );
			}
			
			if(isLoadParts == false)
			{
				if(bTool == false)
				{
					// In the two home-run modes, roles other than batter and pitcher return here
					// with parts null and isLoadParts still false, skipping role parts, stamina
					// setup, the LeftHand parameter and the shadow sync.
					if(Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby || Instance.dataMgr.moduleType == PlayModuleType.HomerunMode)
					{
						if(ePosition != E_PLAYER_POSITION.ePP_BATTER && ePosition != E_PLAYER_POSITION.ePP_P)
						{
							parts = null;
							return;
						}
					}
				}
				
				if(parts == null)
					parts = new PlayerParts();
				
				// The uniformID argument is used only in tool mode; in a game the home team's home
				// uniform or the away team's away uniform is chosen by isHomeTeam.
				int uniformId = 0;

				if(bTool == false)
				{
					if(isHomeTeam) // 홈팀
						uniformId = Instance.gameMgr.homeTeam.teamInfo.homeUniformID;
					else
						uniformId = Instance.gameMgr.awayTeam.teamInfo.awayUniformID;
				}
				else
				{
					uniformId = uniformID;
				}
				
				// parts.player is set before parts.Initialize runs.
				parts.player = this;
				
				parts.Initialize(uniformId);

				isLoadParts = true;
			}
			
			// Runs on every call once parts exist, including calls that skipped loading.
			parts.ActivePlayerRoleParts(true);
			
			if(bTool == false)
			{			
				// state 업 변수 초기화
				nextShowStamina = (int)GameRuleTBL.GetData(GameRuleData.StaminaWarning);
				int nSection = (int)GameRuleTBL.GetData(GameRuleData.StaminaWarningSection);
				
				

				while(StaminaRate*100f <= nextShowStamina - nSection)
				{
					nextShowStamina -= nSection;
				}
				
				if( isDefender == true )
				{
					// Catchers always get LeftHand 0; other defenders get 1 when left-handed.
					int nLeftHand = (isLeftHand == true) ? 1 : 0;
					if(playerRole == E_PLAYER_POSITION.ePP_C)
					{
						nLeftHand = 0;
					}
					parameter.SetParameterBOOL( "LeftHand", nLeftHand);
				}
				
				// Places shadows and markers under the pelvis once the model is bound.
				UpdateShadow();
			}
		}
		
		// 로비 전용.  > 관련 뷰가 많음 (MS, TP 등)
		public void Initialize( E_PLAYER_POSITION ePosition, bool bLeft )
		{
			isUseShadowUpdate = false;
			isLeftHand = bLeft;
			playerRole = ePosition;
			
			// Init playerAI
			if ( (int)ePosition <= (int)E_PLAYER_POSITION.ePP_RF )
			{
				playerAI = new DefenseAI();
				playerAI.Init( this );
			}
			else
			{
				playerAI = new PlayerAIAttack();
				playerAI.Init( this );
			}
			
			// With no pelvis bone cached, GetFootStepPos returns Vector3.zero and any attachment
			// already set moves to the origin.
			UpdateShadow();
		}

		/// <summary>
		/// Delegates the infield test to GameUtil using the current on-field role.
		/// </summary>
		public bool IsInFielder()
		{
			return GameUtil.IsInFielder( playerRole );
		}
		
		/// <summary>
		/// Hides the model instead of destroying it, so a later SetActive(true) can reuse it.
		/// </summary>
		public void ClearObject()
		{
			if ( playerObject != null )
				SetActive(false);
		}
		
		public void SetActive( bool active )
		{
			if ( playerObject != null )
			{
				playerObject.SetActive( active );
				
				// Reactivation re-runs _SetStateMachine so the behaviours are initialized with
				// this player again; this needs animator to be set.
				if ( active == true )
					_SetStateMachine();
			}
		}
		
		/// <summary>
		/// Casts a ray from height 100 down 200 units on the Floor layer at the pelvis x and z,
		/// then puts the model 0.005 above the hit point; on a miss the model keeps its y.
		/// </summary>
		public void UpdateYPositionByFootStep()
		{
			Vector3 footStepPos = GetFootStepPos();
			if ( playerObject != null )
			{
				RaycastHit hitData;
				Vector3 vRayStart = new Vector3( footStepPos.x, 100, footStepPos.z );
				Vector3 vPlayerPos = playerObject.transform.position;
				
				//player 와 prefab 이 달라서 Y 가 변경이됨... y 0 이 아닌 값이라 0 보다 위로
				int floorLayer = PhysicsUtil.MakeLayer(GameObjectLayer.Floor);
				if ( Physics.Raycast( vRayStart, new Vector3( 0, -1, 0 ), out hitData, 200, floorLayer ) )
				{
					vPlayerPos.y = hitData.point.y + 0.005f;
				}
				playerObject.transform.position = vPlayerPos;
			}
		}
		
		
		/// <summary>
		/// Rejects positions whose x is NaN with an error log. bJump keeps the given height;
		/// otherwise the point is snapped to the Floor layer and clamped to at least 0.005.
		/// </summary>
		public void SetPosition( Vector3 vPosition, bool bForce = false,bool bJump = false )
		{
			if(float.IsNaN(vPosition.x))
			{
				Debug.LogError("Position Error : {NaN, NaN, NaN}");
				return;
			}
			
			Vector3 result = vPosition;
			
			// 넘어지는 중에는 땅 찍은거 페널티
			if(!bJump)
			{
				RaycastHit hitData;
				Vector3 vRayStart = new Vector3( vPosition.x, 100, vPosition.z );
				int floorLayer = PhysicsUtil.MakeLayer(GameObjectLayer.Floor);
				if ( Physics.Raycast( vRayStart, new Vector3( 0, -1, 0 ), out hitData, 200, floorLayer ) )
				{
					result = hitData.point;
				}
				
				// For an input of (3, 2, 5) over a floor hit at y 0 the result is (3, 0.005, 5);
				// with no hit, (3, -1, 5) keeps x and z and is still clamped to (3, 0.005, 5).
				result.y = (result.y < 0.005f) ? 0.005f : result.y;
			}
			
			if ( playerObject != null )
			{
				playerObject.transform.position = result;
				
				// Without bForce the placed point becomes the new startPos, which the test move
				// and GetStartPosition read.
				if ( bForce == false )
					startPos = result;
			}
		}
		
		public Vector3 GetPosition()
		{
			return ( playerObject == null ) ? Vector3.zero : playerObject.transform.position;
		}
		
		public void SetGoalPosition( Vector3 vGoalPos )
		{
			goalPos	= vGoalPos;
		}
		
		public Vector3 GetStartPosition()
		{
			return startPos;
		}
		
		public Vector3 GetGoalPosition()
		{
			return goalPos;
		}
		
		public void LookAt( Vector3 vPosition )
		{
			if ( playerObject == null )
				return;
			
			// Flattening the target to the model's own height turns the model only around the
			// vertical axis.
			vPosition.y = playerObject.transform.position.y;
			playerObject.transform.LookAt( vPosition );
		}
		
		/// <summary>
		/// Zeroes three int and seven bool defender parameters; it needs parameter to be set by
		/// Initialize.
		/// </summary>
		public void ResetDefenderParameter()
		{
			parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonType.ToString(), 0 );
			parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 0 );
			parameter.SetParameterINT( E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), 0 );
			
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bSituation.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bHit.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bPitcherDefense.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bCatcherCatch.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bCatcherCatchCast.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 0 );
		}
		
		/// <summary>
		/// Returns animator parameters and AI actions to wait states by role, then realigns the
		/// model with the pelvis bone.
		/// </summary>
		public void Reset()
		{
			// 애니메이션 상태 초기화 처리
			if (isDefender == true)	// 수비일 때
			{
				// A defender without a DefenseAI returns here and skips the final
				// RepositionFootStep.
				if(aiDefense == null)
				{
					return;
				}
				
				aiDefense.SetAction( DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE );
				
				switch( playerRole )
				{
				case E_PLAYER_POSITION.ePP_P:
					ResetDefenderParameter();
					parameter.DefenderResetAllTRIGGER();
					// Throw type 2 is used when no runner is on base and 1 when there is at least
					// one.
					parameter.SetParameterINT( E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), aiDefense.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() <= 0 ? 2 : 1 );
					parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.PitcherWait.ToString() );
					break;
				case E_PLAYER_POSITION.ePP_C:
					ResetDefenderParameter();
					parameter.DefenderResetAllTRIGGER();
					PlayAnimationState( "DEFENDER.CATCHER.C_WAIT.HD_wait" );
					break;
				case E_PLAYER_POSITION.ePP_1B:
				case E_PLAYER_POSITION.ePP_2B:
				case E_PLAYER_POSITION.ePP_3B:
				case E_PLAYER_POSITION.ePP_SS:
				case E_PLAYER_POSITION.ePP_LF:
				case E_PLAYER_POSITION.ePP_CF:
				case E_PLAYER_POSITION.ePP_RF:
					// Other fielders only get the Wait trigger; their parameters are not cleared.
					parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.Wait.ToString() );
					break;
				default:
					break;
				}
			}
			// 공격 혹은 주루자라면
			else if (isBatter == true || isRunner == true)
			{
				// Batters and runners clear their attack parameters; coaches and judges skip both
				// branches and only reposition.
				bool isHRDerby = Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby || Instance.dataMgr.moduleType == PlayModuleType.HomerunMode;
				
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHRDerby.ToString(), isHRDerby == true? 1: 0 );
				parameter.SetParameterINT ( E_PARAMETER_ATTACKER.nSwingType.ToString(), 0 );
				parameter.SetParameterINT ( E_PARAMETER_ATTACKER.nHitCancelType.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bReady.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHit.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bBunt.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bSteal.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bOut.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bStealReady.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHitCancel.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bTagupCancel.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHitCancel.ToString(), 0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bChangeInning.ToString(), 0 );
				
				// 타자라면..
				if ( isBatter) PlayAnimationState("ATTACKER.BATTER.B_HIT_WAIT.HIT_WAIT");
				// 주자라면..
				else PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");

				// Initialize creates a PlayerAIAttack for batter and runner roles, so aiAttack is
				// expected to be non-null here.
				aiAttack.SetActionStatus(AttackStatus.wait, false);
			}
			
			// Called with bForce false, so the realigned spot also becomes startPos.
			RepositionFootStep();
		}
		
		/// <summary>
		/// Logs an error and returns when no animator is bound.
		/// </summary>
		public void PlayAnimationState( string szStateName )
		{
			if( animator == null )
			{
				Debug.LogError( "animator == null" );
				return;
			}
			
			animator.Play( szStateName );
		}
		
		/// <summary>
		/// Moves the model to where the root dummy ended up, then zeroes the dummy's local offset,
		/// so the body stays in place while the model transform takes over the displacement.
		/// </summary>
		public void RepositionRootDummy()
		{
			if ( playerRootDummy == null )
				return;
			
			SetPosition( playerRootDummy.transform.position );
			playerRootDummy.transform.localPosition = Vector3.zero;
		}
		
		/// <summary>
		/// Returns Vector3.zero when no pelvis bone was found.
		/// </summary>
		public Vector3 GetFootStepPos()
		{
			return ( null != playerFootStep ) ? playerFootStep.transform.position : Vector3.zero;
		}
		
		public Vector3 GetFootStepPos_YZero()
		{
			if ( null == playerFootStep )
				return Vector3.zero;
			
			Vector3 result = playerFootStep.transform.position;
			result.y = 0;
			
			return result;
		}
		
		/// <summary>
		/// Moves the model under the pelvis bone at floor height, zeroes the bone's local offset,
		/// then moves shadows to a fixed height and the name card and markers to the bone's x and
		/// z. Here the projector shadow follows whatever the hit state is.
		/// </summary>
		public void RepositionFootStep( bool bForce = false )
		{
			if ( null == playerFootStep )
				return;
			
			Vector3 result = playerFootStep.transform.position;
			result.y = 0;

			SetPosition( result, bForce );
			
			playerFootStep.transform.localPosition = Vector3.zero;
			
			if ( playerShadow != null && playerShadow.activeSelf )
			{
				playerShadow.transform.position = new Vector3( playerFootStep.transform.position.x, 0.9228525f, playerFootStep.transform.position.z );
			}
			
			if ( playerShadowPJ != null )
			{
				playerShadowPJ.transform.position = new Vector3( playerFootStep.transform.position.x, 0.9228525f, playerFootStep.transform.position.z );
			}
			
			if ( playerNameCard != null && playerNameCard.activeSelf )
			{
				playerNameCard.transform.position = new Vector3( playerFootStep.transform.position.x, playerNameCard.transform.position.y, playerFootStep.transform.position.z );
			}
			
			if ( pitchBadRoot != null && pitchBadRoot.activeSelf )
			{
				pitchBadRoot.transform.position = new Vector3( playerFootStep.transform.position.x, pitchBadRoot.transform.position.y, playerFootStep.transform.position.z );
			}
			
			if ( defenderBadRoot != null && defenderBadRoot.activeSelf )
			{
				defenderBadRoot.transform.position = new Vector3( playerFootStep.transform.position.x - 0.7f, defenderBadRoot.transform.position.y, playerFootStep.transform.position.z );
			}
		}
		
		//코치 동작 셋팅은 parts 에서 처리한다.
		public void _SetSpecialMotion()
		{
			string szMotionName = string.Empty;
			
			PlayerPartsData partsData = PlayerPartsTBL.GetData(playerBase.playerData.partsID);

			// 예외 처리
			if(partsData == null)
			{
				return;
			}
			
			szMotionName = partsData.szMotion;
			
			// 특별모션이 투수이고 타자 자리에 있다면 또는 특별모션이 타자이고 투수 자리에 있다면 빈칸을 줌
			if((isBatter == true && szMotionName.Contains("P")) ||
			   (isBatter == false && szMotionName.Contains("B")))
			{
				szMotionName = string.Empty;
			}
			
			// Batters get a fallback only when foreigner is 1, with the second name for
			// left-handers. Pitchers are mapped by pitcherHand, and R_Over, or any hand not
			// listed, can leave the name empty.
			if ( szMotionName.Equals(string.Empty) )
			{
				// 타자라면
				if ( isBatter == true )
				{
					// 예외적으로 페션스킬이 있는 경우
					if(playerBase.playerData.foreigner == 1)
					{
						// 해외용병만 적용하세요
						szMotionName = "Common/B00000001";
						if(isLeftHand == true)
						{
							szMotionName = "Common/B00000002";
						}
					}
				}
				// 투수라면
				else
				{
					switch ( playerBase.pitcherHand )
					{
					case PlayerPitcherHand.L_Side:
						szMotionName = "Common/P11000004";
						break;
					case PlayerPitcherHand.L_Under:
						szMotionName = "Common/P11000005";
						break;
					case PlayerPitcherHand.R_Side:
						szMotionName = "Common/P11000001";
						break;
					case PlayerPitcherHand.R_Under:
						szMotionName = "Common/P11000002";
						break;
						// 투수오버 스로우라면 왼팔/오른팔로 던진다고 가정해 주세요
					case PlayerPitcherHand.L_Over:
						
						if(playerBase.playerData.foreigner == 1)
						{
							szMotionName = "Common/P11000007";
						}
					
						// 임시로 이렇게 넣겠습니다
						else
						{
							szMotionName = "Common/P_L";	// 왼팔
						}
						// 해외용병만 3가지 모션이 나옴
						break;
					case PlayerPitcherHand.R_Over:
						// 해외용병만 3가지 모션이 나옴
						if(playerBase.playerData.foreigner == 1)
						{
							szMotionName = "Common/P11000006";
						}
						break;
					}
				}
			}
			
			// If the cache returns no controller for the name, nothing is replaced and the prefab
			// clips remain.
			RuntimeAnimatorController motion = Instance.gameMgr.resourceCacheMgr.GetSpecialMotion(szMotionName);
			
			// 기본 모션이 없을 때 예외 처리
			if ( null == motion ) return;
			
			// Tracing the two loops: only throw_1 clips give 1, only throw_2 clips give 2, and
			// both or neither give 0. It is computed only for pitchers.
			int nPithcMotionIndex = 0; // 0은 둘다 나옴 1은 왼팔만, 2는 오른팔만
			
			AnimationClip[] animationClips = motion.animationClips;
			
			//-- 해외게임의 경우 스킬을 이용한 가변 특별 모션을 위해서 체크해 둬야 한다
	
			if(isPitcher == true)
			{
				foreach(AnimationClip clip in animationClips)
				{
					if(clip.name.Contains("throw_1"))
					{
						nPithcMotionIndex = 1;
					}
				}

				foreach(AnimationClip clip in animationClips)
				{
					if(clip.name.Contains("throw_2"))
					{
						nPithcMotionIndex = (nPithcMotionIndex != 1) ? 2 : 0;
					}
				}
			}
			
			// 고유 번호를 체크하고 겹친다면 처리함
			string szUnique = string.Empty;
			// Takes the first override clip whose second underscore-separated token parses as an
			// int, so "B_123_wait" yields "123". Each scanned name needs an underscore, or the [1]
			// index throws.
			foreach(AnimationClip clip in myOverrideController.animationClips)
			{
				string[] arrAnimName = clip.name.Split('_');
				
				if(int.TryParse(arrAnimName[1], out _))
				{
					szUnique = arrAnimName[1];
					break;
				}
			}

			// For batters, left-handers use only clips containing "_L_" and right-handers only
			// clips without it, matched against wait, ready and hit in that order. In tool mode
			// the same clip also fills the unique-number slot.
			foreach ( AnimationClip animation in animationClips )
			{
				// 타자라면
				if ( isBatter == true )
				{
					// 왼손타자 일 때
					if ( isLeftHand == true )
					{
						if (animation.name.Contains( "_L_" ) == false)
							continue;
							
						if ( animation.name.Contains( "wait" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "B_L_wait", animation);
						}
						else if ( animation.name.Contains( "ready" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "B_L_ready", animation);
						}
						else if ( animation.name.Contains( "hit" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "B_L_hit", animation);
						}
						
						// 툴에 들어 갔는지 확인하면
						if(bTool == true && szUnique.Equals(string.Empty) == false)
						{
							if ( animation.name.Contains( "wait" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_L_wait",szUnique), animation);
							}
							else if ( animation.name.Contains( "ready" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_L_ready",szUnique), animation);
							}
							else if ( animation.name.Contains( "hit" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_L_hit",szUnique), animation);
							}
						}
					}
					// 오른손타자 일 때
					else
					{
						if (animation.name.Contains( "_L_" ) == true)
							continue;
						
						if ( animation.name.Contains( "wait" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "B_wait", animation);
						}
						else if ( animation.name.Contains( "ready" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "B_ready", animation);
						}
						else if ( animation.name.Contains( "hit" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "B_hit", animation);
						}
						
						// 툴에 들어 갔는지 확인하면
						if(bTool == true && szUnique.Equals(string.Empty) == false)
						{
							if ( animation.name.Contains( "wait" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_R_wait",szUnique), animation);
							}
							else if ( animation.name.Contains( "ready" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_R_ready",szUnique), animation);
							}
							else if ( animation.name.Contains( "hit" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_R_hit",szUnique), animation);
							}
						}
					}
				}
				// 투수라면
				else if ( this.isPitcher == true )
				{
					// 예외적인 모션 처리
					switch(nPithcMotionIndex)
					{
					case 0:	// 모두 다 나옴
						if ( animation.name.Contains( "throw_1" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_throw_1", animation);
						}
						else if ( animation.name.Contains( "throw_2" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_throw_2", animation);
						}
						else if ( animation.name.Contains( "wait_1" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_wait_1", animation);
						}
						else if ( animation.name.Contains( "wait_2" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_wait_2", animation);
						}
						
						// 유니크한 넘이 있다면
						if(bTool == true && szUnique.Equals(string.Empty) == false)
						{
							if ( animation.name.Contains( "throw_1" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_1",szUnique), animation);
							}
							else if ( animation.name.Contains( "throw_2" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_2",szUnique), animation);
							}
							else if ( animation.name.Contains( "wait_1" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_1",szUnique), animation);
							}
							else if ( animation.name.Contains( "wait_2" ) == true )
							{
								Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_2",szUnique), animation);
							}
						}
						break;
					case 1: // throw_1 와 wait_1 만 사용
						if ( animation.name.Contains( "throw_1" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_throw_1", animation);
							Utility.ReplaceAnimationClip(this, animator, "P_throw_2", animation);
							
							// 유니크한 넘이 있다면
							if(bTool == true && szUnique.Equals(string.Empty) == false)
							{
								if ( animation.name.Contains( "throw_1" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_1",szUnique), animation);
								}
								else if ( animation.name.Contains( "throw_2" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_2",szUnique), animation);
								}
							}
						}
						else if ( animation.name.Contains( "wait_1" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_wait_1", animation);
							Utility.ReplaceAnimationClip(this, animator, "P_wait_2", animation);
							
							// 유니크한 넘이 있다면
							if(bTool == true && szUnique.Equals(string.Empty) == false)
							{
								if ( animation.name.Contains( "wait_1" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_1",szUnique), animation);
								}
								else if ( animation.name.Contains( "wait_2" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_2",szUnique), animation);
								}
							}
						}
						
						
						break;
					case 2: // throw_2 와 wait_2 만 사용
						
						if ( animation.name.Contains( "throw_2" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_throw_1", animation);
							Utility.ReplaceAnimationClip(this, animator, "P_throw_2", animation);
							
							// 유니크한 넘이 있다면
							if(bTool == true && szUnique.Equals(string.Empty) == false)
							{
								if ( animation.name.Contains( "throw_1" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_1",szUnique), animation);
								}
								else if ( animation.name.Contains( "throw_2" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_2",szUnique), animation);
								}
							}
						}
						else if ( animation.name.Contains( "wait_2" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, "P_wait_1", animation);
							Utility.ReplaceAnimationClip(this, animator, "P_wait_2", animation);
							
							// 유니크한 넘이 있다면
							if(bTool == true && szUnique.Equals(string.Empty) == false)
							{
								if ( animation.name.Contains( "wait_1" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_1",szUnique), animation);
								}
								else if ( animation.name.Contains( "wait_2" ) == true )
								{
									Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_2",szUnique), animation);
								}
							}
						}
						
						break;
					}
					
					// 공통으로 사용되는 부분
					if(animation.name.Contains("throw_end"))
					{
						Utility.ReplaceAnimationClip(this, animator, "P_throw_end", animation);
					}
					else if(animation.name.Contains("return"))
					{
						Utility.ReplaceAnimationClip(this, animator, "P_return", animation);
					}
					
					// 유니크한 넘이 있다면
					if(bTool == true && szUnique.Equals(string.Empty) == false)
					{
						if ( animation.name.Contains( "throw_end" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_end",szUnique), animation);
						}
						else if ( animation.name.Contains( "return" ) == true )
						{
							Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_return",szUnique), animation);
						}
					}
				}
			}
		}
		
		// AnimatorController 변경 시 프리팹 내 StateMachineBehaviour는 따로 할당을 해주어야 해서 진행
		// StateMachine[] 변수는 캐싱용.
		void _SetStateMachine( bool bChangeMotion = false )
		{
			stateMachine = animator.GetBehaviours<PlayerStateMachineBase>();
			
			if ( stateMachine != null )
			{
				for ( int i = 0; i < stateMachine.Length; i++ )
				{
					stateMachine[ i ].Initialize( this );
				}
			}
		}
		
		/// <summary>
		/// Returns the first cached behaviour whose IsEqualHash matches, cast to T; the cast throws
		/// if that behaviour is not a T. Returns null when nothing matches or the cache is empty.
		/// </summary>
		public T FindStateMachine<T>( string hashName ) where T : PlayerStateMachineBase
		{
			if ( stateMachine != null )
			{
				for ( int i = 0; i < stateMachine.Length; i++ )
				{
					if ( stateMachine[ i ].IsEqualHash( hashName ) == true )
					{
						return ( T )stateMachine[ i ];
					}
				}
			}
			
			return null;
		}
		
		public void IncPitchCount(int count = 1)
		{
			// Adds count to the pitch count stored on playerBase, so the total lives with the base
			// data.
			playerBase.pitchCount += count;
		}
		
		/// <summary>
		/// Fires at most one step per call. With threshold 30, section 10 and a rate of 0.25 it
		/// returns true with stamina 30 and lowers the threshold to 20; later calls return false
		/// until the rate reaches 0.20 or less.
		/// </summary>
		public bool IsShowPitcherStaminaWarning( out int stamina )
		{
			stamina = 0;
			
			if ( StaminaRate*100f <= nextShowStamina )
			{
				stamina = nextShowStamina;
				nextShowStamina -= (int)GameRuleTBL.GetData(GameRuleData.StaminaWarningSection);
				return true;
			}
			
			return false;
		}
		
		//-- 스킬 시전
		public void AddSkill(int skillID, bool isSkill)
		{
			if(0 < skillID)
			{	
				if(skillCaster != null)
				{
					skillCaster.AddSkill(skillID, isSkill);
				}
				else
				{
					skillCaster = new SkillCaster(skillID, isSkill);
				}
			}
		}
		
		public void ResetLineupData()
		{
			// Rebuilds from playerBase, discarding any index or position changes made through the
			// batter and pitcher setters.
			lineupData = new LineupData(playerBase);
		}
		
		/// <summary>
		/// Returns null when playerBase is missing or when the equipment does not hold exactly one
		/// set entry. Otherwise it returns the setID of that entry when isEffect is set, so the
		/// list has at most one ID.
		/// </summary>
		public List<int> GetSetEquipIDs()
		{
			if(playerBase == null)
			{
				return null;
			}
			
			if(playerBase.equipment.setEquips.Count != 1)
			{
				return null;
			}
			
			List<int> retList = new List<int>();
			
			for(int i = 0; i < playerBase.equipment.setEquips.Count; ++i)
			{
				if(playerBase.equipment.setEquips[i].isEffect)
				{
					retList.Add(playerBase.equipment.setEquips[i].setID);
				}
			}
			
			// retList is never null at this point, so the check reduces to returning null for an
			// empty list.
			return (retList == null || retList.Count <= 0)? null: retList;
		}
		
		public void SetMove(Vector3 srcPos, Vector3 targetPos, bool isEnd = false)
		{
			// isEnd stops the move and clears the tick, leaving the model where it is.
			if(isEnd)
			{
				isTestMove = false;
				moveTick = 0f;
			}
			else
			{
				startPos = srcPos;
				goalPos = targetPos;
				// Time is distance times 0.16 seconds, so a 25-unit move takes 4 seconds.
				reachTime = Vector3.Distance(startPos, goalPos) * 16f / 100f;            // 시간 단축 처리.
				LookAt(goalPos);
				isTestMove = true;
			}
		}
	}
}
