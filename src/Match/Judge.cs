/*
 * Drives a judge character in the match scene. Initialize binds it to a player GameObject, that
 * object's Animator and the judge state-machine behaviours, finds the root, pelvis and shadow
 * objects, places it at its role's default spot and indexes every bone by name. Update keeps the
 * shadow under the pelvis and, while head look is enabled, turns the head and body toward the
 * ball. Reset, SetTurnResult and SetOut drive the Animator through named bool and trigger
 * parameters. Initialize must succeed before the other members are used, because they rely on the
 * references it stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// Judge
	/// </summary>
	public class Judge
	{
		/// <summary>
		/// Callback type for IterateChildren; it receives each visited descendant GameObject in
		/// turn.
		/// </summary>
		public delegate void ChildHandler( GameObject child );
		
		/// <summary>
		/// Map from bone name to bone object, filled by LoadBiped and read by LoadScaleData. It
		/// stays null until LoadBiped runs, and when names repeat it keeps the first object found.
		/// </summary>
		public Dictionary<string, GameObject> hashBone;
		
		public Judge() {
		}
		
		//Components		
		public GameObject playerObject { get; private set; }
		public GameObject playerRootDummy { get; set; }
		/// <summary>
		/// Set in Initialize to the descendant named "Bip001 Pelvis"; GetFootStepPos,
		/// RepositionFootStep and the shadow all read its position.
		/// </summary>
		public GameObject playerFootStep { get; set; }
		/// <summary>
		/// Set in Initialize to the descendant named "NSShadow"; UpdateShadow moves it only while
		/// it is active.
		/// </summary>
		public GameObject playerShadow { get; set; }
		public Animator animator { get; set; }
		public PlayerAnimatorParameterManager parameter { get; set; }
		public E_PLAYER_POSITION playerRole { get; set; }
		public AIHeadLookAt HeadLookComponent { get; set; }
		
		/// <summary>
		/// Returns false only when the player object has no Animator, and leaves the rest unset in
		/// that case. The order of steps matters: the behaviours and the parameter wrapper need the
		/// animator, the pelvis search needs Root_Dummy, and LoadBiped indexes from Root_Dummy, so
		/// LoadBiped runs last.
		/// </summary>
		public bool Initialize( E_PLAYER_POSITION eRole, GameObject go, bool bTool = false ) {
			
			playerRole   = eRole;
			playerObject = go;
			
			animator = playerObject.GetComponent<Animator>();
			
			if( null == animator ) {
				Debug.LogError( string.Format("Player.Initialize() Not found Animator Component! : {0} / eRole({1})", playerObject.name, playerRole ) );
				return false;
			}

			// Each judge state-machine behaviour on the Animator gets a back-reference to this
			// judge so that its state callbacks can reach it.
			JudgeStateMachineBase[] jsm = animator.GetBehaviours<JudgeStateMachineBase>();
			
			if( jsm != null ) {
				for( int i = 0 ; i < jsm.Length ; ++i ) {
					jsm[ i ].Initialize( this );
				}
			}
			
			parameter = null;
			parameter = new PlayerAnimatorParameterManager( animator );
			
			// Transform.Find with a plain name searches only direct children, so Root_Dummy must
			// sit directly under the player object.
			playerRootDummy = playerObject.transform.Find( "Root_Dummy" ).gameObject;
			// This overload skips inactive descendants. A pelvis or shadow that is inactive at
			// this point is not found, and its property stays unset.
			Transform[] trans = playerRootDummy.GetComponentsInChildren< Transform >();
			
			// The loop scans the whole list without breaking, so if several objects share a name,
			// the last one in the list wins.
			foreach( Transform tr in trans ) {
				if( tr.name.Equals( "Bip001 Pelvis" ) ) {
					playerFootStep = tr.gameObject;
				}
				if( tr.name.Equals( "NSShadow" ) ) {
					playerShadow = tr.gameObject;
				}
			}
			
			SetDefaultPosition();
			
			HeadLookComponent = go.AddComponent<AIHeadLookAt>();
			
			LoadBiped();
			
			return true;
		}
		
		public void Update() {
			
			if( null != playerObject ) {
				UpdateShadow();
			}

			// The head gets the full ball position, while the body turns toward the same point
			// with its height zeroed, so the body mostly turns about the vertical axis. Example: a
			// ball at (3, 2, 5) gives a head target of (3, 2, 5) and a body LookAt of (3, 0, 5).
			if( null != HeadLookComponent && HeadLookComponent.enabled ) {
				Vector3 ballPos = Instance.gameMgr.ballMgr.GetBallPos();
				HeadLookComponent.TargetPos = ballPos;
				ballPos.y = 0f;
				playerObject.transform.LookAt( ballPos );
			}
		}
		
		//=========================================================================================
		// 그림자 효과		
		private void UpdateShadow() {
			
			if( playerShadow != null && playerShadow.activeSelf ) {
				// The shadow follows the pelvis position passed through Utility.GetShadowPos, not
				// the root, so it tracks the animated body.
				playerShadow.transform.position = Utility.GetShadowPos( GetFootStepPos() );
			}
		}

		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset( bool bTurnEnd = false ){
			// Clears the move-complete and throw bools and turns head look off, so Update stops
			// turning the body toward the ball until head look is enabled again. This step uses
			// parameter and HeadLookComponent directly, so Initialize must have succeeded.
			parameter.SetParameterBOOL ( E_PARAMETER_JUDGE.bMoveComplete.ToString(), 0 );
			parameter.SetParameterBOOL ( E_PARAMETER_JUDGE.bThrow.ToString(), 0 );
			HeadLookComponent.enabled = false;

			// The home-plate judge returns to the CH_basic state; every other role returns to
			// JD_basic.
			if( playerRole == E_PLAYER_POSITION.ePP_JUDGE_H ) {
				PlayAnimationState( "JUDGEMENT.Process.CH_basic" );
			} else {
				PlayAnimationState( "JUDGEMENT.Process.JD_basic" );
			}
			
			// With bTurnEnd true the judge keeps its current spot; otherwise it snaps back to its
			// role's default position and facing.
			if( bTurnEnd == false ) {
				SetDefaultPosition();
			}
		}

		public void PlayAnimationState( string szStateName ) {
			if( animator == null ) {
				Debug.LogError( "animator == null" );
				return;
			}
			
			// Always plays on base layer 0.
			animator.Play( szStateName, 0 );
		}

		// 해당 캐릭터 위치 보정.
		public void RepositionRootDummy()
		{
			// 일단 target의 운동을 강제 고정시킨다.
			SetPosition( playerRootDummy.transform.position );

			// child start position link.
			playerRootDummy.transform.localPosition = Vector3.zero;
		}
		
		public Vector3 GetFootStepPos() {
			return playerFootStep.transform.position;
		}

		// 해당 캐릭터 위치 보정.
		public void RepositionFootStep( bool bForce = false )
		{
			// 일단 target의 운동을 강제 고정시킨다.
			Vector3 vPos = playerFootStep.transform.position;
			// Only x and z steer the floor ray in SetPosition. Zeroing y means that when the ray
			// misses, the judge lands at ground level plus the lift instead of at pelvis height.
			vPos.y = 0;
			SetPosition( vPos, bForce );

			// child start position link.
			playerFootStep.transform.localPosition = Vector3.zero;
		}
		
		/// <summary>
		/// Drops the point onto the Floor layer. A ray cast straight down from height 100 over 200
		/// units finds floor between y 100 and y -100 under the given x and z. A hit replaces the
		/// whole point and a miss keeps the input. The height is then clamped to at least 0 and
		/// raised by 0.05. Example: a hit at y -0.3 gives 0.05, and a hit at 1.2 gives 1.25. The
		/// NaN test looks at x alone; such input is logged and nothing moves.
		/// </summary>
		public void SetPosition( Vector3 vPosition, bool bForce = false ) {
			
			if( float.IsNaN( vPosition.x ) ) {
				Debug.LogError( "Position Error : {NaN, NaN, NaN}" );
				return;
			}

			RaycastHit hit;
			Vector3 startRayPos = new Vector3( vPosition.x, 100, vPosition.z );
			Vector3 newPos = vPosition;
			int layerMask = PhysicsUtil.MakeLayer( GameObjectLayer.Floor );
			
			if( Physics.Raycast( startRayPos, new Vector3( 0, -1, 0 ), out hit, 200, layerMask ) ) {
				newPos = hit.point;
			}			
			
			if( newPos.y < 0f ) {
				newPos.y = 0F;
			}
			newPos.y = newPos.y + 0.05f;
			
			// 지형지물과 충돌 했을 때...
			// 최초에 얻어온 바닥 레벨을 지형지물의 상단으로 올려 주기 위해서임.
			if( playerObject != null ) {
				// Without a player object, the computed point is discarded.
				playerObject.transform.position = newPos;
			}
		}
		
		public void SetDefaultPosition() {
			
			if( playerObject == null ) {
				return;
			}
			
			// Every judge role then faces home base. Any other role is moved but keeps its current
			// rotation.
			playerObject.transform.position = Utility.GetDefaultPosition( playerRole );
			
			switch( playerRole ) {
			case E_PLAYER_POSITION.ePP_JUDGE_1B:
				playerObject.transform.LookAt( Utility.GetBasePos( BaseType.Base_H ) );
				break;
				
			case E_PLAYER_POSITION.ePP_JUDGE_2B:
				playerObject.transform.LookAt( Utility.GetBasePos( BaseType.Base_H ) );
				break;
				
			case E_PLAYER_POSITION.ePP_JUDGE_3B:
				playerObject.transform.LookAt( Utility.GetBasePos( BaseType.Base_H ) );
				break;
				
			case E_PLAYER_POSITION.ePP_JUDGE_H:
				playerObject.transform.LookAt( Utility.GetBasePos( BaseType.Base_H ) );
				break;
			}
		}
		
		/// <summary>
		/// Members are passed by name through ToString, so each name must match a parameter in the
		/// judge Animator controller. This code never reads the numeric values.
		/// </summary>
		enum E_PARAMETER_JUDGE {
			bMoveComplete = 0,
			bThrow = 1,
			bChargeCount = 2,
			iContinueOut = 3,
			tStart = 4,
			tStop = 5,			
			tMove_In_B = 6,
			tMove_In = 7,
			tMove_In_Com = 8,
			tMove_Com_B = 9,
			tMove_Com = 10,			
			tStrike = 11,
			tSO = 12,
			tFoul = 13,
			tBall = 14,			
			tOut_Normal = 15,
			tOut_Dynamic = 16,			
			tOut_Continuance = 17,
			tOut_Force = 18,			
			tSafe_Normal = 19,
			tSafe_Dynamic = 20,			
			tSafe_Continuance = 21,
			tSafe_Force = 22,			
			tPitcherTurn = 23
		};
		
		/// <summary>
		/// Strike, strikeout and foul each fire their own trigger. Ball, base on balls and hit by
		/// pitch share the tBall trigger. Out, safe, ground-rule double, home run, grand slam and
		/// infield fly fire nothing here.
		/// </summary>
		public void SetTurnResult( TurnResult result, bool bBallCount = true ) {
			switch( result ) {
			case TurnResult.Strike :	
				parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tStrike.ToString(), false );
				break;
			case TurnResult.StrikeOut :
				parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tSO.ToString(), false );
				break;
			case TurnResult.Foul :
				parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tFoul.ToString(), false );
				break;
			case TurnResult.Ball :
			case TurnResult.BaseOnBalls :
			case TurnResult.HitByPitch :
				parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tBall.ToString(), false );
				break;
			case TurnResult.Out :
			case TurnResult.Safe :
			case TurnResult.GroundRuleDouble :
				break;
			case TurnResult.Homerun :
			case TurnResult.Grandslam :
				break;
			case TurnResult.InFieldFly :
				break;
			}
		}

		/// <summary>
		/// Fires one of four triggers: bOut chooses out or safe, and bContend chooses the dynamic
		/// form over the normal one. For example, bOut true with bContend false fires tOut_Normal.
		/// </summary>
		public void SetOut( bool bOut, bool bContend = false ){
			if( bOut ) {
				if( bContend ) {
					parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tOut_Dynamic.ToString(), false );
				}
				else {
					parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tOut_Normal.ToString(), false );
				}
			}
			else {
				if( bContend ) {
					parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tSafe_Dynamic.ToString(), false );
				}
				else {
					parameter.SetParameterTRIGGER( E_PARAMETER_JUDGE.tSafe_Normal.ToString(), false );
				}
			}
		}
		
		/// <summary>Load Scale data.</summary>
		/// <param name="nScaleID">N scale I.</param>
		public void LoadScaleData( int nScaleID ) {
			
			// The table row holds parallel arrays: szName[j] names a bone, and localScale[j] and
			// localPos[j] are applied to it. An unknown id does nothing, and names missing from
			// hashBone are skipped. LoadBiped must have run first.
			ScaleData data = ScaleDataTBL.GetData( nScaleID );
		
			if( data != null ) {
				for( int j = 0; j < data.szName.Length; ++j ) {
					GameObject go = null;
					
					if( hashBone.TryGetValue( data.szName	[j], out go ) ) {
						go.transform.localScale 	= data.localScale[j];
						go.transform.localPosition  = data.localPos[j];
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the bone index from scratch on each call. Root_Dummy is added first under its
		/// own key, then every descendant is added by name. The callback skips names already
		/// present, so the first object reached keeps a shared name.
		/// </summary>
		public void LoadBiped() {
			if( hashBone == null )  {
				hashBone = new Dictionary<string, GameObject>();
			}
            hashBone.Clear();
			hashBone.Add( "Root_Dummy", playerRootDummy );
			IterateChildren( playerRootDummy, CHCallBack, true );
		}
		
		public void IterateChildren( GameObject gameObject, ChildHandler childHandler, bool recursive )
		{
			DoIterate( gameObject, childHandler, recursive );
		}
		
		/// <summary>
		/// Depth-first preorder walk: each child goes to the handler before its own children are
		/// visited, and the starting object itself is never passed in. With recursive false, only
		/// direct children are visited.
		/// </summary>
		private void DoIterate( GameObject gameObject, ChildHandler childHandler, bool recursive )
		{
			int count = 0;
			Transform child = null;
			
			for( count = 0; count < gameObject.transform.childCount; ++count )
			{
				child = gameObject.transform.GetChild( count );
				childHandler( child.gameObject );
				
				if( recursive )
					DoIterate( child.gameObject, childHandler, true );
			}
		}
		
		private void CHCallBack( GameObject child ) {			
			if( !hashBone.ContainsKey( child.name ) )
				hashBone.Add( child.name, child );
		}
	}
}
