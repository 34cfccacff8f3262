/*
 * Drives one fielder's defensive behaviour as a state machine keyed on a DEFENSE_ACTION value.
 * SetAction is the single point where the state changes: it may refuse the change, runs exit
 * handling, clears the queued next action, records the start position, target and times, and for
 * base-cover actions derives the target and reach time from the base position. Pending actions
 * wait in slots (a queued next action promoted by TryNextAction and a throw action promoted by
 * TryThrowAction), and both are replayed through SetAction. Init wires movement and value-storage
 * delegates to components on the player's object, and Update runs only while Play is set.
 */
using UnityEngine;
using LitJson;
using Match;
//========================================
//	DEFENSE (FIELDER) AI process.
//========================================

public partial class DefenseAI : PlayerAI
{
    // AI Manager.
    public DefenseAIManager m_Manager;

    // Para.
    public DEFENSE_ACTION CurAction { get; set; }       	    // 現在のアクション
    public DEFENSE_ACTION_BASE MyBase { get; set; }             // 自分のベース
    public DEFENSE_ACTION_BASE ActionBase { get; set; }         // 対象のベース
    public float StartTime { get; set; }                		// このアクションの開始時間
    /// <summary>
    /// Absolute time on the m_Manager.CurTime clock, as RemainTime subtracts CurTime from it.
    /// </summary>
    public float ReachTime { get; set; }                		// このアクションの終了時間
    public float MotionStartTime { get; set; }          		// モーション用開始時間
    public float BaseReachTime { get; set; }            		// 内野手が別ベースChase用の終了時間。
    public float FlyRandomParam1 { get; set; }					// フライロボトスの基本的な揺れのベースにする値。
    public float FlyRandomParam2 { get; set; }					// フライロボトスでスピードが速いとき揺れ幅に適応する値。
    public float FlyRandomWaitTime { get; set; }				// フライロボトスで揺れ動作がずれる時間。

    /// <summary>
    /// Single-slot queue where eDR_NONE means empty; every SetAction that passes its early checks
    /// clears it, so a follow-up must be pushed after the SetAction it should follow.
    /// </summary>
    public DEFENSE_ACTION NextAction;                   	    // 次のAction。
    public Vector3 NextTargetPos { get; set; }					// 次の到達場所。
    public float NextTime { get; set; }                			// 次のActionの開始時間。
    /// <summary>
    /// Written together only by ForceNextAction; unlike NextAction, SetAction never clears these
    /// fields.
    /// </summary>
    public DEFENSE_ACTION ForcedNextAction;                     // ActionQueueに空きが無い時のイレギュラー。
    public Vector3 ForcedNextTargetPos { get; set; }			// ActionQueueに空きが無い時のイレギュラー。
    public float ForcedNextActionStartTime { get; set; }		// ActionQueueに空きが無い時のイレギュラー。
    public float ForcedNextActionTargetTime { get; set; }		// ActionQueueに空きが無い時のイレギュラー。
    public DEFENSE_ACTION_BASE ForcedNextActionTargetBase { get; set; } // ActionQueueに空きが無い時のイレギュラー。

    /// <summary>
    /// Throw slot consumed and emptied by TryThrowAction, and also emptied when SetAction switches
    /// to eDR_NONE.
    /// </summary>
    public DEFENSE_ACTION ThrowAction;                  		// 遅延(構え中などの状態)で投球になる場合に向けるAction
    public Vector3 ThrowTargetPos { get; set; }					// 投球先
	private float ThrowTime { get; set; }						// 投球タイミング
	public DEFENSE_ACTION_BASE ThrowTargetBase { get; set; }     // 投球先ベース
    private float m_fThrowAngle;                        		// 投球角度
	private float m_fThrowSpeed = 0.0f;							// 投球速度
    /// <summary>
    /// Reset to zero on every accepted SetAction.
    /// </summary>
    public float m_ThrowCheckTick;
    public DEFENSE_ACTION BeforeAction;                         // 前のアクション
    public DEFENSE_ACTION ReserveDirectionAction;               // 転送用アクション
    public float ReserveDirectionTime { get; set; }             // 転送用開始時間
    public THROW_ERROR_TYPE ThrowError;               // エラータイプ
    private bool bStart;
    public float HitCatchDelayTime;
    /// <summary>
    /// Assigned in Init from DefenseMoveController and DefenseValueContainer; they stay null when
    /// Init returns before that point, for a tool player or a player without an object.
    /// </summary>
    public SetMove SetupMoveDelegate;
    public SetMove SetupMoveCurveDelegate;
    public SetMoveAccel SetupMoveAccelDelegate;
    public ResetMove ResetMoveDelegate;
    public AddValue AddValueDelegate;
    public GetValue GetValueDelegate;
    public ResetValue ResetValueDelegate;
    public int FastThrowMotion { get; set; }            		// 速投球モーションフラグ
    public int RunType { get; set; }                    		// ランタイプ
    public int CatchType { get; set; }                  		// キャッチタイプ
    public TAG_MOTION_TYPE TagType { get; set; }                // タッチタイプ
    public bool OnBaseCatch { get; set; }               		// ベース上でキャッチしたか
    /// <summary>
    /// Reads the Match singleton on each access instead of caching it.
    /// </summary>
    public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public BallManager ballMgr { get { return (gameMgr).ballMgr; } }
    public bool isControl { get { return gameMgr.defenseTeam.isControl; } }
    /// <summary>
    /// True when the defending team is AI-driven or has automatic defensive throwing switched on.
    /// </summary>
    public bool isAI { get { return gameMgr.defenseTeam.isAI || gameMgr.defenseTeam.autoDefThrow; } }
	public HITBALL_CATCH_TYPE MyMissCatchType { get; set; }		// 自分用。
    public int currentTurnErrorCount { get; set; }              // 現在のターンにおけるエラー
    public bool Play{get;set;}

    public float DefenseRunSpeed {
        get {
            // Converts the move-speed-time status into distance units per second of CurTime; a
            // larger status means slower running, e.g. status 20 gives 100 / 20 = 5.
            return 100.0f / m_Player.playerStatus.GetStatus(PlayerStatusType.D_MoveSpeedTime );   // ここは絶対速度。
        }
    }
    public float SlowMoveSpeed {
        get {
            // Eighty percent of the run speed, e.g. 5 becomes 4.
            return DefenseRunSpeed * 0.8f;
        }
    }
	public float fThrowSpeed{
		get{
			return m_Player.playerStatus.GetStatus(PlayerStatusType.D_ThrowPower);
		}
	}
    public float AccelTime
    {
        get
        {
            // Bunt defense overrides both reaction stats with a near-instant 0.01, otherwise
            // infielders and outfielders read separate reaction statuses.
            if (m_Manager.BuntDefense)
            {
                return 0.01f;
            }
            else
            {
                if (IsInFielder)
                {
                    return m_Player.playerStatus.GetStatus(PlayerStatusType.D_ReactionTime);
                }
                else
                {
                    return m_Player.playerStatus.GetStatus(PlayerStatusType.D_ReactionTimeOutField);
                }
            }
        }
    }

    public bool IsCatchFailType
    {
        get
        {
            return CheckCatchFailType(this.CurAction);
        }
    }

    /// <summary>
    /// True for the six miss, fumble and muff actions; SetAction uses it on the previous action to
    /// flag the camera after an error.
    /// </summary>
    public bool CheckCatchFailType( DEFENSE_ACTION action )
    {
        if( action == DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS ||
            action == DEFENSE_ACTION.eDR_DIVING_MISS ||
            action == DEFENSE_ACTION.eDR_JUMP_CATCH_MISS ||
            action == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS ||
            action == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL ||
            action == DEFENSE_ACTION.eDR_MUF_FLY_BALL )
        {
            return true;
        }
        return false;
    }
    public AIHeadLookAt HeadLookComponent { get; set; }         //!< 頭を向けるコントロールコンポーネント。
    public AIRotator Rotator { get; set; }
    public bool IsInFielder { get{ return m_Player.IsInFielder(); } }
    public Vector3 Position { get { return m_Player.GetPosition(); } }      //!< 現在位置。
    public Vector3 OrigPosition { get { return m_vOrigPos; } set { m_vOrigPos = value; } }
    public Vector3 TargetPosition { get { return m_TargetPos; } set { m_TargetPos = value; } }
    /// <summary>
    /// Goes negative once CurTime has passed ReachTime.
    /// </summary>
    public float RemainTime { get { return (this.ReachTime - this.m_Manager.CurTime); } }
    public BALL_CATCH_MOVE_TYPE BallCatchMoveType { get; set; }

    // Method.

    //! 初期化
    public override void Init( Player player )
    {
        // Runs first because the rest of Init, including the bTool check, reads m_Player.
        base.Init( player );
        if( player.playerObject != null ){
            // 頭向けコンポーネントをつける
            if( HeadLookComponent == null ){
                // Reuses an existing component so repeated Init calls do not stack duplicates on
                // the object.
                HeadLookComponent = player.playerObject.GetComponent<AIHeadLookAt>();
                if( HeadLookComponent == null ){
                    HeadLookComponent = player.playerObject.AddComponent<AIHeadLookAt>();
                }
            }
            if( Rotator == null ){
                Rotator = new AIRotator();
            }
            // Retargeted on every Init, even when the rotator already existed.
            Rotator.SetTarget( player.playerObject.transform );
            // Tool players keep head-look and rotation but get no movement or value delegates.
            if( m_Player.bTool ) { return; }
            DefenseMoveController component = player.playerObject.GetComponent<DefenseMoveController>();
            if( component == null ){
                component = player.playerObject.AddComponent<DefenseMoveController>();
            }
            component.enabled = true;
			SetupMoveDelegate = new SetMove( component.SetMove );
            // Binds a second overload of SetMove through the acceleration delegate signature.
            SetupMoveAccelDelegate = new SetMoveAccel( component.SetMove );
			SetupMoveCurveDelegate = new SetMove( component.SetMoveCurve );
			ResetMoveDelegate = new ResetMove( component.Reset );
            // The move controller calls back into this AI to place, turn and query the front of
            // the fielder.
            component.SetPos = this.SetPositionForce;
            component.LookAt = this.LookAtPosition;
            component.GetFront = this.GetFrontPosition;

			DefenseValueContainer container = player.playerObject.GetComponent<DefenseValueContainer>();
			if( container == null ){
				container = player.playerObject.AddComponent<DefenseValueContainer>();
			}
			container.enabled = true;
			// Per-action values live in the container; SetAction clears them through
			// ResetValueDelegate on each accepted change.
			AddValueDelegate = new AddValue( container.SetValue );
			GetValueDelegate = new GetValue( container.GetValue );
			ResetValueDelegate = new ResetValue( container.Reset );

        }
    }

    public override void Update()
    {
        // Nothing advances, not even rotation, until Play is set.
        if( !Play ) return;
        // Action logic runs before the rotator and the reserved-action step, so both see this
        // frame's action.
        this.OnUpdateAction();
        this.Rotator.Update();
        this.Update_ReserveAction();
    }

    //! デバッグ用GUI.
    public void OnDrawGizmos()
    {
    }

    public void SetDefenseManager( DefenseAIManager manager )
    {
        m_Manager = manager;
    }

    public DEFENSE_ACTION GetDefenseAction()
    {
        return this.CurAction;
    }
    
    //! Actionを直接即実施ではなく、ActionQueueイングに格納して、次に実施するActionとして登録する。
    public void PushNextAction(DEFENSE_ACTION action, Vector3 vTargetPos, float fDestTime = -1.0f, bool bAbsoluteTime = false )
    {
        // Overwrites any action already queued, because the queue holds one entry.
        this.NextAction = action;
        this.NextTargetPos = vTargetPos;
        if (bAbsoluteTime)
        {
            NextTime = fDestTime;
        }
        else
        {
            // Relative mode offsets from the current ReachTime, e.g. ReachTime 3.0 with fDestTime
            // 0.5 gives 3.5; the default -1 gives one second before the current reach time.
            NextTime = fDestTime + this.ReachTime;
        }
    }

    public void ForceNextAction(DEFENSE_ACTION action, Vector3 vTargetPos, float fStartTime = -1.0f, float fDestTime = -1.0f, DEFENSE_ACTION_BASE targetBase = DEFENSE_ACTION_BASE.None )
    {
        this.ForcedNextAction = action;
        this.ForcedNextTargetPos = vTargetPos;
        this.ForcedNextActionStartTime = fStartTime;
        this.ForcedNextActionTargetTime = fDestTime;
        this.ForcedNextActionTargetBase = targetBase;
    }

    //! ActionQueueに登録されているActionを今のActionにする。与えられた時間にならないと実施されない。
    public bool TryNextAction()
    {
        if ( this.NextAction != DEFENSE_ACTION.eDR_NONE ){
            // NextTime becomes the new ReachTime and the current action becomes BeforeAction; this
            // returns true whenever the slot is filled, whatever SetAction then does.
            this.SetAction( this.NextAction, this.NextTargetPos, this.NextTime, this.CurAction );
            return true;
        }
        return false;
    }

    public void PushThrowAction( DEFENSE_ACTION action, Vector3 vTargetPos, DEFENSE_ACTION_BASE throwTargetBase, float fDestTime = -1.0f )
    {
        this.ThrowAction = action;
        this.ThrowTargetPos = vTargetPos;
        // Used later unchanged as the reach time of the throw action.
        this.ThrowTime = fDestTime;
        this.ThrowTargetBase = throwTargetBase;
    }

    public bool TryThrowAction()
    {
        if( this.m_Player == null || this.m_Player.playerObject == null ) { return false; }

        if ( this.ThrowAction != DEFENSE_ACTION.eDR_NONE ){
            // Set before SetAction so a base-cover throw action resolves its target from the throw
            // base.
            this.ActionBase = ThrowTargetBase;
            this.SetAction( this.ThrowAction, this.ThrowTargetPos, this.ThrowTime, this.CurAction );
            // Cleared here by hand because SetAction empties only the next-action slot, not this
            // one.
            this.ThrowAction = DEFENSE_ACTION.eDR_NONE;
            this.ThrowTargetPos = Vector3.zero;
            this.ThrowTime = 0.0f;
            return true;
        }
        return false;
    }

    //! 構え中の遅延(溜め中)ならアクションディレイState。
    public void StartThrowDelayAction()
    {
        // Only a throw in progress is turned into a delay step.
        if (this.CurAction == DEFENSE_ACTION.eDR_THROW_BALL){
            {
                // Aims two units straight ahead of the fielder's facing, to be reached 1.5 seconds
                // from now.
                Vector3 dstPos = m_Player.GetPosition() + (m_Player.playerObject.transform.forward * 2.0f);
                SetAction( DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP, dstPos, m_Manager.CurTime + 1.5f, DEFENSE_ACTION.eDR_NONE );
            }
        }
    }


    //! アクション設定。
    public void SetAction(DEFENSE_ACTION action, Vector3 vTargetPos = default(Vector3), float fDestTime = -1.0f, DEFENSE_ACTION beforeAction = DEFENSE_ACTION.eDR_NONE)
    {
        // Without a player object nothing changes, and the queued slots stay as they were.
        if (m_Player == null || m_Player.playerObject == null) { return; }

        DEFENSE_ACTION _currentAction = this.CurAction;
        
        switch( _currentAction )
        {
        // A running catch-and-throw may only be replaced by one of the two base-run actions; any
        // other request is dropped.
        case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
            switch( action )
            {
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
                break;// ok
            default:
                return;// set not allowed.
            }
            break;
        }
        this.BeforeAction = beforeAction;
        // Checks the beforeAction argument, not the current action, and excludes a missed jump
        // catch from the camera's error state.
        if( this.CheckCatchFailType( this.BeforeAction ) && this.BeforeAction != DEFENSE_ACTION.eDR_JUMP_CATCH_MISS ){
            this.m_Manager.gameMgr.gameCamera.SetAfterError(true);
        }

        // 外野手がキャッチ失敗後進行して割って入るが、ボールの方が近いのでフォローアクションに移行できない→すり抜ける、というのを防ぐ。
        if( !this.IsInFielder &&
            this.CurAction == DEFENSE_ACTION.eDR_DIVING_MISS && 
            BeforeAction != DEFENSE_ACTION.eDR_DIVING_MISS && 
            action == DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW )
        {
            // Returns before exit handling, so the diving-miss action and its queued slots
            // survive.
            return;
        }

        // 終了
        this.OnExitAction(action);
        // Exit handling and the value reset run while CurAction still holds the old action, which
        // is replaced only afterwards.
        this.ResetValueDelegate();
        
        // 次のアクションをクリア
        this.NextAction = DEFENSE_ACTION.eDR_NONE;
        this.NextTargetPos = Vector3.zero;
        this.NextTime = -1.0f;

        this.CurAction = action;
        // Start and target are both flattened to y = 0, so the distances below are measured on the
        // ground plane.
        this.m_vOrigPos = m_Player.GetFootStepPos_YZero();
        this.m_TargetPos = vTargetPos;
        this.m_TargetPos.y = 0.0f;
        this.StartTime = this.m_Manager.CurTime;
        // With the default fDestTime this is -1 unless a base-cover case below recomputes it.
        this.ReachTime = fDestTime;
        this.m_ThrowCheckTick = 0.0f;

        // アクションなしならベースと投球情報をリセット。
        if (CurAction == DEFENSE_ACTION.eDR_NONE)
        {
            // Entering eDR_NONE also drops both bases and any pending throw.
            this.ActionBase = DEFENSE_ACTION_BASE.None;
            this.MyBase = DEFENSE_ACTION_BASE.None;
            this.ThrowAction = DEFENSE_ACTION.eDR_NONE;
            this.ThrowTargetPos = Vector3.zero;
            this.ThrowTime = 0.0f;
            // Runs whether or not Play is set.
            this.OnEnterAction();
        }

        switch (CurAction)
        {
        case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
        case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
        case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
	    	case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
            // The caller's vTargetPos is discarded; the target is the position of ActionBase,
            // which must be set before this call.
            this.m_TargetPos = Match.Utility.GetBasePos((int)ActionBase);
            this.MyBase = this.ActionBase;
            this.m_vOrigPos = m_Player.GetFootStepPos_YZero();
            float dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
            switch (CurAction)
            {
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
                // The -1 arguments are passed to the accelerating reach-time calculation, so this
                // case includes the run-up.
                this.ReachTime = this.Calc_ReachTime_WithAccelerate(dist, -1.0f, -1.0f);
                break;
            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
                // Moves at one unit per second, e.g. a 10-unit distance takes 10 seconds.
                this.ReachTime = this.StartTime + ( dist / 1.0f );  // 事実上ピッチャー離塁
                break;
			case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
				// Full run speed with no run-up, e.g. 20 units at speed 5 arrives 4 seconds after
				// StartTime.
				this.ReachTime = this.StartTime + ( dist / this.DefenseRunSpeed );
				break;
			case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
				// Fixed two units per second, e.g. 10 units takes 5 seconds.
				this.ReachTime = this.StartTime + ( dist / 2.0f );
				break;
			}
			break;
        default:
            break;
        }
        // Entry logic for the new action runs only while the fielder is playing.
        if (this.Play) { this.OnEnterAction(); }
    }

    //! アクション終了
    private void OnExitAction( DEFENSE_ACTION newAction )
    {
        if( this.m_Player == null || this.m_Player.playerObject == null ) { return; }

        switch( this.CurAction )
        {
        // Leaving the outfielder follow state stops its movement through the controller delegate.
        case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
            ResetMoveDelegate();
            break;
        }
    }

    //! HeadLookAtコンポーネントの設定。
    private void SetupHeadLookAt()
    {
        // Disabled first, so any action not listed below leaves the head free.
        this.HeadLookComponent.enabled = false;
        switch (this.CurAction)
        {
        case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
        case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
        case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
        case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
        case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
        case DEFENSE_ACTION.eDR_JUMP_CATCH:
        case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
        case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
        case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
        case DEFENSE_ACTION.eDR_DIVING_MISS:
        case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
        case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
        case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
        case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
        case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
        case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
        case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
        case DEFENSE_ACTION.eDR_RELAY:
        case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
        case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
        case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
        case DEFENSE_ACTION.eDR_BASE_REACHING:
        case DEFENSE_ACTION.eDR_BASE_REACH_END:
        case DEFENSE_ACTION.eDR_BASE_CLEAR:
        case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
        case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
        case DEFENSE_ACTION.eDR_BASE_ROAMING:
        case DEFENSE_ACTION.eDR_ON_BASE:
        case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
        case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
        case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
        case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
        case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
        case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
        case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
        case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
        case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
        case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
        case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
        case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
        case DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET:
        case DEFENSE_ACTION.eDR_SLOW_DOWN:
            this.HeadLookComponent.enabled = true;
            // Applies the look target straight away instead of waiting for a later update.
            this.UpdateHeadLookAt();
            break;

        default:
            break;
        }

        switch (this.CurAction)
        {
        case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
        case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
        case DEFENSE_ACTION.eDR_BASE_REACHING:
        case DEFENSE_ACTION.eDR_BASE_REACH_END:
        case DEFENSE_ACTION.eDR_BASE_CLEAR:
        case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
        case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
        case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
        case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
        case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
        case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
            // Base movement, ball-start and pitcher look actions turn the head more strongly, 0.6
            // against 0.3 for everything else, even when the component is disabled.
            this.HeadLookComponent.SetWeight(0.6f);
            break;

        default:
            this.HeadLookComponent.SetWeight(0.3f);
            break;
        }
    }
}
