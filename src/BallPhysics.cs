/*
 * Precomputes a ball's whole path as a chain of bounce segments followed by roll segments, then
 * replays it over time on the GameObject's transform. AddForce reads the launch settings held in
 * the fields (mass, horizontal and vertical angles, start position, rotation, slice) and fills
 * each BallBounceItem and then each BallRollItem in turn. Every segment starts where and when the
 * previous one ended, with its force reduced by the surface it struck. The summed segment
 * durations become the live time, and queries such as GetPosition, GetDir and GetZPosTime map a
 * time or distance onto whichever segment's range contains it. FixedUpdate advances the action
 * time, moves the object and fires the report callback for first impact, infield-fly timing, a
 * dead ball and the end of motion. The setters must be called before AddForce, since AddForce
 * reads them and then resets the clocks and starts playback.
 */
using UnityEngine;
using Match;

public class BallPhysics : MonoBehaviour
{
    #region private 変数

    /// <summary>
    /// Bounce segments in time order: AddForce launches index 0 from the start settings and each
    /// later one from the previous impact.
    /// </summary>
    BallBounceItem[] m_BallBounceItem;
    /// <summary>
    /// Roll segments that follow the last bounce, also in time order; AddForce fills them only when
    /// no bounce segment failed.
    /// </summary>
    BallRollItem[    ] m_BallRollItem;

    /// <summary>
    /// Copied into every segment by AddForce; this class does no arithmetic on it.
    /// </summary>
    float   m_fMass;        // 重量

    // 初期入射角度(横方向ベース)
    float   m_fLRDegree;    //値が大きくなるとライト側に飛ぶ、小さくなるとレフト側に飛ぶ
                            // ( 0 = センターライナー )
                            
    float   m_fLHDegree;    // 高さ方向
                            //値が大きくなるとより高く打ち上がる、
                            //小さくなると低いボールになる
                            // ( 0 = LowLiner )   

    float   m_fOrigForce;
    /// <summary>
    /// Either taken directly when AddForce is called with bConverted, or produced from the raw
    /// value by PhysicsUtil.ConvertForce.
    /// </summary>
    float   m_fForce;       // 物理計算用変換はした初速
    /// <summary>
    /// Returns the raw force from the last AddForce call with bConverted false; calls with
    /// bConverted true leave it unchanged.
    /// </summary>
    public float GetOrigForce(){return m_fOrigForce;}
    /// <summary>
    /// Set by AddForce and cleared by FixedUpdate once the live time has passed and no dead-ball
    /// report is pending; while false, FixedUpdate moves nothing.
    /// </summary>
    bool    m_bActive;      // アクティブ状態
    /// <summary>
    /// Total duration of all computed segments, summed in AddForce; FixedUpdate treats it as the
    /// end of motion and GetPosition clamps to it.
    /// </summary>
    float   m_fLiveTime;    // 全部跳ねる時間
    /// <summary>
    /// Playback clock: reset to zero by AddForce and advanced only while active, so it is the time
    /// that CheckBallisBound and CheckBallisRoll read.
    /// </summary>
    float   m_fActionTime;  // 投げてからの時間
    /// <summary>
    /// Advances every fixed step even when inactive; AddForce and SetAliveTime also reset it.
    /// </summary>
    float   m_fAliveTime;   // Ball Physicを呼んでからの時間（バウンドリスタートの遅延を見る為）
    /// <summary>
    /// Launch point of the first segment; CheckBoundPosition measures its distances from here.
    /// </summary>
    Vector3 m_v3StartPos = Vector3.zero;
    /// <summary>
    /// Used only for the first segment; later segments get a yaw-only rotation built from the
    /// previous impact's LR degree.
    /// </summary>
    Quaternion m_QRotate = Quaternion.identity;

    /// <summary>
    /// Receives BallImpact, BallInfieldFlyJudgeTiming, BallDead and BallEnd; every report is
    /// skipped while this is null.
    /// </summary>
    BallReportCallBack m_ReportCallback = null;
    /// <summary>
    /// Guards the single BallImpact report between calls to Initialize.
    /// </summary>
    bool m_bImpacted = false;
    /// <summary>
    /// Guards the single BallDead report; once set, CheckHomeRun returns false, which lets
    /// FixedUpdate finish the ball.
    /// </summary>
    bool m_bRepHomerun = false;

    //バッターの反応時間や捕球している野手の数により内野フライ判定を出すタイミングは
    //変わるためタイミングは可変にするが判定そのものは常に行う
    bool m_bInfieldFlyJudge = false;
    #endregion

    //フェンス衝突時の情報
    float m_fFenceImpactForce = 0.0f;    //フェンス衝突時のボール速度
    /// <summary>
    /// Both fence fields hold the last fence hit that AddForce found, bounce or roll, because each
    /// later hit overwrites them.
    /// </summary>
    float m_fFenceImpactTime = 0.0f;    //フェンス衝突時の経過時間
    

    // スライス情報
    bool m_bSlice = false;
    /// <summary>
    /// Slice settings are applied only to the first bounce segment in AddForce.
    /// </summary>
    float m_fSliceAngle = 0.0f;    // 曲がる開始角度
    float m_fSlicePoint = 0.0f;    // 曲がる開始距離比

    //--------------------------------------------------------------
    public BallPhysics()
    {
        // Array sizes come from PhysicsUtil constants, and every loop in this class runs to those
        // same counts.
        m_BallBounceItem = new BallBounceItem[PhysicsUtil.cfBallImpactCount];
        m_BallRollItem   = new BallRollItem[PhysicsUtil.cfBallRollCount];

        // インスタンス化
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            m_BallBounceItem[i] = new BallBounceItem();
        }
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            m_BallRollItem[i] = new BallRollItem();
        }
    }

    ~BallPhysics()
    {
    }
    /// <summary>
    /// Clears the launch settings, clocks and one-shot report flags and resets every segment, so
    /// the reports can fire again. It does not touch m_fOrigForce, the fence-impact fields or the
    /// callback.
    /// </summary>
    public void Initialize()
    {
        m_v3StartPos   = Vector3.zero;
        m_fMass        = 0.0f;
        m_fLRDegree    = 0.0f;
        m_fLHDegree    = 0.0f;
        m_fForce       = 0.0f;
        m_QRotate = Quaternion.identity;

        m_bActive      = false;
        m_fLiveTime    = 0.0f;
        m_fActionTime  = 0.0f;
        m_fAliveTime   = 0.0f;

        m_bImpacted = false;
        m_bRepHomerun = false;

        m_bInfieldFlyJudge = false;

        m_bSlice = false;
        m_fSliceAngle = 0.0f;
        m_fSlicePoint = 0.0f;

        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            m_BallBounceItem[i].Initialize();
        }

        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            m_BallRollItem[i].Initialize();
        }

    }

    public float GetActionTime()
    {
        return m_fActionTime;
    }

    public float GetAliveTime()
    {
        return m_fAliveTime;
    }

    public void SetMass( float fMass ){ m_fMass = fMass; }
    public float GetMass( ){ return m_fMass; }
    public void SetLHDegree( float fDegree ){ m_fLHDegree = fDegree; }
    public bool IsImpacted()
    {
        return m_bImpacted;
    }

    public float GetLHDegree( ){ return m_fLHDegree; }
    public void SetLRDegree( float fDegree ){ m_fLRDegree = fDegree; }
    public float GetLRDegree( ){ return m_fLRDegree; }

    public void SetRotation( Quaternion qt ) { m_QRotate = qt; }
    public Quaternion GetRotation() { return m_QRotate; }
    public void SetStartPos( Vector3 v3Pos ){ m_v3StartPos = v3Pos; }
    public Vector3 GetStartPos() { return m_v3StartPos; }

    public void SetSlice( bool bSlice, float fSliceAngle, float fSlicePoint )
    {
        m_bSlice      = bSlice;
        m_fSliceAngle = fSliceAngle;
        m_fSlicePoint = fSlicePoint;
    }

    public void SetLiveTime( float fTime ) { m_fLiveTime = fTime; }
    public float GetLiveTime() { return m_fLiveTime; }

    public BallBounceItem GetBallBounceItem( int index ) { return m_BallBounceItem[index]; }
    public BallRollItem GetBallRollItem( int index ) { return m_BallRollItem[index]; }

    public void SetReportFunction( BallReportCallBack callback ){ m_ReportCallback = callback; }

    //--------------------------------------------------------------
    // 減衰値の計算
    //--------------------------------------------------------------
    public float CalcAttenValue( float fLHDegree, float matAttenValue, bool bFense = false )
    {
        // Scales a surface's bounce factor by a curve over the impact angle, piecewise linear
        // between PhysicsUtil's four attenuation constants over 0–15, 15–30 and 30–90 degrees. For
        // example, 20 degrees gives t = (20-15)/15 ≈ 0.33, a third of the way from cfBoundAtten2
        // to cfBoundAtten3, and that value is multiplied by matAttenValue.
        float fDeg = Mathf.Abs( fLHDegree );
        if( bFense )
        {
            // For fence-like surfaces the angle is measured from the other axis. An input above 90
            // becomes negative here and misses the first two ranges. It lands in the third, where
            // Mathf.Lerp clamps the negative t to 0 and yields cfBoundAtten3.
            fDeg = 90.0f - fDeg;
        }

        if( 0.0f <= fDeg && fDeg < 15.0f )
        {
            float matAttenValue2 = Mathf.Lerp( PhysicsUtil.cfBoundAtten1, PhysicsUtil.cfBoundAtten2, fDeg/15.0f );
            return matAttenValue2 * matAttenValue;
        }
        else if( 15.0f <= fDeg && fDeg < 30.0f )
        {
            float matAttenValue2 = Mathf.Lerp( PhysicsUtil.cfBoundAtten2, PhysicsUtil.cfBoundAtten3, (fDeg-15.0f)/15.0f );
            return matAttenValue2 * matAttenValue;
        }
        else if( fDeg < 90.0f )
        {
            float matAttenValue2 = Mathf.Lerp( PhysicsUtil.cfBoundAtten3, PhysicsUtil.cfBoundAtten4, (fDeg-30.0f)/60.0f );
            return matAttenValue2 * matAttenValue;
        }
        // Reached for 90 degrees or more when not flipped, returning the surface factor unscaled.
        return matAttenValue;
    }

    //--------------------------------------------------------------
    // 力を加える
    // @param fForce 初速
    // Return : 物理が成功したかどうか
    //--------------------------------------------------------------
    public bool AddForce( float fForce, bool bConverted, bool bThrowBall, bool bAirResist = true )
    {
        // A converted force is used as is, and m_fOrigForce keeps its previous value.
        if( bConverted ) {
            m_fForce = fForce;
        }
        else {
            m_fOrigForce = fForce;
            m_fForce = PhysicsUtil.ConvertForce( fForce );
        }

        // Working copies that each segment updates for the next one; the fields themselves keep
        // the launch settings.
        float   fWeight     = m_fMass;
        float   fLRDegree   = m_fLRDegree;
        float   fLHDegree   = m_fLHDegree;
        float   fCalcForce  = m_fForce;
        Vector3 v3StartPos  = m_v3StartPos;
        Quaternion qRotate = m_QRotate;
        
        // Rebuilt from zero, so each segment's start time is the sum of the durations before it.
        m_fLiveTime = 0.0f;
        BallBounceItem pOneBall = null;
        bool    bOut = false;
        // Once set, it stays set and is copied into every later bounce and into all roll segments.
        bool    bAfterFence = false;

        // Each pass launches one bounce from the running position, angles and force, then hands
        // its impact point, angles and reduced force to the next pass. The isFloor flag taken at
        // the top of the pass is true when Utility.IsFloor returns false for the segment's start
        // point. Only then does the 0.2 minimum on force apply.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            // バウンド中のバウンド減衰地点判定
            bool isFloor = !Utility.IsFloor( v3StartPos );
            pOneBall = m_BallBounceItem[i];

            pOneBall.AfterFence = bAfterFence;
            pOneBall.Initialize();                //初期化    
            pOneBall.SetMass( fWeight );
            pOneBall.SetLHDegree( fLHDegree );
            pOneBall.SetLRDegree( fLRDegree );
			pOneBall.SetRotate( qRotate );
            pOneBall.SetStartPos( v3StartPos );
            pOneBall.SetStartTime( m_fLiveTime );

            // Only the first flight receives slice.
            if( m_bSlice && i == 0 )
            {
                pOneBall.SetSlice( true, m_fSliceAngle, m_fSlicePoint );
            }

            // The segment index is passed along; the last argument is 3.0 when bAirResist is set
            // and 0.0 otherwise.
            if( !pOneBall.AddForce( fCalcForce, true, bThrowBall, i, bAirResist ? 3.0f : 0.0f ) )
            {
                // A failure on the first segment aborts the whole launch with false and leaves
                // m_bActive as it was. A later failure only stops the chain and sets bOut, which
                // skips the roll segments.
                if(i == 0)
                {
                    Debug.LogErrorFormat(" AddForce Error!! fLHDegree = {0}, fLRDegree = {1}, v3StartPos = {2}, fCalcForce = {3}", fLHDegree, fLRDegree, v3StartPos, fCalcForce);
                    return false;
                }
                bOut = true;
                break;
            }

            if( !bOut )
            {
                fLRDegree    = pOneBall.GetImpactLRDegree();
                fLHDegree    = pOneBall.GetImpactLHDegree();
                v3StartPos = pOneBall.GetImpactPos();
                // AfterFence becomes sticky when a segment reports it, or when a segment hit the
                // fence and its impact point has |x| smaller than |z|.
                if( pOneBall.AfterFence )
                {
                    bAfterFence = true;
                }
                else if( pOneBall.GetFenceCollision() && Mathf.Abs( v3StartPos.x ) < Mathf.Abs( v3StartPos.z ) )
                {
                    bAfterFence = true;
                }

                // 回転を与える
                qRotate = Quaternion.Euler( 0.0f, fLRDegree, 0.0f );

                // 跳ね終わるまでの時間を足しこむ
                m_fLiveTime += pOneBall.GetImpactTime();


                // フェンス衝突時の情報を格納しておく
                if (pOneBall.GetFenceCollision())
                {
                    // Recorded after this segment's duration has been added, so it is the end time
                    // of the fence-hitting segment.
                    m_fFenceImpactTime = this.m_fLiveTime;
                    m_fFenceImpactForce = pOneBall.GetForce();
                }

                // The last bounce has no successor, so the roll chain starts with the force that
                // last bounce was launched with.
                if( i < PhysicsUtil.cfBallImpactCount - 1 )
                {
                    // バウンド減衰値でバウンドする力を調整する
                    if( pOneBall.m_bIsThrowNoBoundBall == true)
                    {
                        // 投球での最初バウンド 1/4 
                        fCalcForce *= PhysicsUtil.cfThrowFirstBound;
                    }
                    else
                    {
                        // バウンド判定
                        switch( pOneBall.GetImapctMeshAttribute() )
                        {
                        // Attenuation uses fLHDegree, already replaced by this segment's impact
                        // angle. Normal, homerun checker and Max share the normal factor, and
                        // fence and web use the angle flip. OT_Stadium uses the web factor without
                        // the flip. An attribute not listed leaves the force unchanged.
                        case MeshAttribute.NN_Normal:
                        case MeshAttribute.HR_HomerunChecker:
                        case MeshAttribute.Max:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundNormal );   
                            break;
                        case MeshAttribute.IR_WireMesh:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundWire ); 
                            break;
                        case MeshAttribute.HD_Cement:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundCement ); 
                            break;
                        case MeshAttribute.HD_Stand:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundStand );    
                            break;
                        case MeshAttribute.FS_Fence:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundFence, true ); 
                            break;

                        case MeshAttribute.WB_Web:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundWeb, true ); 
                            break;
                        case MeshAttribute.MD_Mound:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundMound );    
                            break;
                        case MeshAttribute.OT_Stadium:
                            fCalcForce *= CalcAttenValue( fLHDegree, PhysicsUtil.cfBoundWeb );      
                            break;
                        }

                        // 外野地面でのバウンド限界値
                        if( isFloor == true )
                        {
                            // Clamps from below: a product of 0.15 becomes 0.2, while 0.5 passes
                            // through unchanged.
                            if( fCalcForce < 0.2f )
                            {
                                fCalcForce = 0.2f;
                            }
                        }
                    }

                }
            }
        }

        // ファールボール判定
        int iOutIndex;

        // When the foul check on the first segment is true, no segment is left flagged as over the
        // fence.
        if( Singleton<GameGlobal>.Inst.gameMgr.playerMgr.CheckFoulBall( 0 ) )
        {
            for( iOutIndex = 0; iOutIndex < PhysicsUtil.cfBallImpactCount; iOutIndex++ )
            {
                m_BallBounceItem[iOutIndex].SetOverFence( false );
            }
        }
        else
        {
            BallBounceItem ball0 = GetBallBounceItem( 0 );

            if( ball0 != null )
            {
                // ファール
                int iAfterFieldIndex = -1;
                // A first impact wider than 45 degrees either way triggers a scan of the later
                // segments. If any of them is foul, the first one landing where IsFloor is false
                // is marked out of the fence. The scan starts at 1, so the index is above 0
                // whenever one was found.
                if( ball0.GetImpactLRDegree() > 45.0f || ball0.GetImpactLRDegree() < -45.0f )
                {
                    bool bFoul1 = false;
                    bool bAfterField1 = false;

                    for( int i = 1; i < PhysicsUtil.cfBallImpactCount; i++ )
                    {
                        if( Singleton<GameGlobal>.Inst.gameMgr.playerMgr.CheckFoulBall( i ) )
                        {
                            bFoul1 = true;
                        }
		
              		    if( Utility.IsFloor( GetBallBounceItem( i ).GetImpactPos() ) == false  )
                        {
                            bAfterField1 = true;

                            // 最初に該当したインデックスを記録する
                            if( iAfterFieldIndex < 0 )
                            {
                                iAfterFieldIndex = i;
                            }
                        }
                    }

                    if( bFoul1 )
                    {
                        // ファール地点
                        if( bAfterField1 && iAfterFieldIndex > 0 && iAfterFieldIndex < PhysicsUtil.cfBallImpactCount ) 
                        {
                            GetBallBounceItem( iAfterFieldIndex ).SetOutFence( true );
                        }
                    }
                }
            }
        }

        // A first flight that struck fence, cement or web, followed by a second segment that went
        // over the fence, is treated as over the fence itself and takes the second segment's
        // over-fence time as its home-run time. This reads index 1, so cfBallImpactCount must be
        // at least 2.
        if( m_BallBounceItem[1].IsOverFence() == true )
        {
            // フェンスが跳ねているとき
            if( m_BallBounceItem[0].GetImapctMeshAttribute() == MeshAttribute.FS_Fence ||
                m_BallBounceItem[0].GetImapctMeshAttribute() == MeshAttribute.HD_Cement ||
                m_BallBounceItem[0].GetImapctMeshAttribute() == MeshAttribute.WB_Web )
            {
                m_BallBounceItem[0].SetOverFence( true );
                m_BallBounceItem[0].SetHomeRunTime( m_BallBounceItem[1].GetOverFenceTime() );

            }
        }

        // ロール関連初期化
        BallRollItem pOneRoll = null;

        // Every roll is reset even when bOut skips the chain, so rolls from an earlier launch
        // never match a time query.
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            pOneRoll = m_BallRollItem[i];
            pOneRoll.Initialize();
        }

        if( !bOut )
        {
            // ロールの処理
            for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
            {
                // Each roll starts at the previous end point and end time. Its acceleration is the
                // negative of its starting force, so a larger force also slows down faster.
                pOneRoll = m_BallRollItem[i];
                
                pOneRoll.AfterFence = bAfterFence;
                pOneRoll.SetMass( fWeight );
                pOneRoll.SetRotate( qRotate );
                pOneRoll.SetStartPos( v3StartPos );
                pOneRoll.SetStartTime( m_fLiveTime );
                pOneRoll.SetAcceleration( -1.0f * fCalcForce );
                pOneRoll.SetLRDegree( fLRDegree );

                // A failed roll ends the chain without making AddForce fail.
                if( !pOneRoll.AddConvertForce( fCalcForce ) )
                {
                    break;
                }

                fLRDegree    = pOneRoll.GetImpactLRDegree();
                v3StartPos = pOneRoll.GetImpactPos();
                // Unlike bounces, the next force is read back from the roll's own end value.
                fCalcForce = pOneRoll.GetImpactForce();

                // 回転を与える
                qRotate = Quaternion.Euler( 0.0f, fLRDegree, 0.0f );

                // 跳ね終わるまでの時間を足しこむ
                m_fLiveTime += pOneRoll.GetImpactTime();

                // A roll that ends without a collision is the last one; only collisions continue
                // the chain.
                if( !pOneRoll.GetCollision() )   // 衝突なし
                {
                    break;
                }
                else    // フェンス衝突
                {
                    // フェンス衝突時の情報を格納しておく
                    m_fFenceImpactTime = m_fLiveTime;
                    m_fFenceImpactForce = fCalcForce;

                    // バウンド後?
                    if( (float)Mathf.Abs( v3StartPos.x ) < (float)Mathf.Abs( v3StartPos.z ) )
                    {
                        bAfterFence = true;
                    }

                    // Fence and web both use cfRollingFence; every other surface uses
                    // cfRollingNormal.
                    MeshAttribute attribute = pOneRoll.GetImpactMeshAttribute();
                    // バウンド減衰値で球の初速を調整する
                    if( attribute == MeshAttribute.FS_Fence )
                    {
                       fCalcForce *= PhysicsUtil.cfRollingFence; 
                    }
                    else if( attribute == MeshAttribute.WB_Web )
                    {
                        fCalcForce *= PhysicsUtil.cfRollingFence; 
                    }
                    else
                    {
                        fCalcForce *= PhysicsUtil.cfRollingNormal; 
                    }
                }
            }
        }
        // Starting playback resets both clocks, so FixedUpdate replays from time zero on its next
        // step.
        m_bActive = true;
        m_fActionTime = 0.0f;
        m_fAliveTime = 0.0f;

        return true;
    }

    //-----
    // フェンスより外にあるかどうかのチェックを入れる
    //-----
    public bool IsOutSideFenceAfterFair( out int index )
    {
        // Returns the first segment that the foul scan in AddForce flagged as out of the fence, or
        // -1 with false.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i] == null )
            {
                continue;
            }
            if( m_BallBounceItem[i].IsOutFence() == true )
            {
                index = i;
                return true;
            }
        }
        index = -1;
        return false;
    }

    //-----------------------------------------------------------------------------
    // 現在位置を返す
    //-----------------------------------------------------------------------------
    public Vector3 GetPosition( )
    {
        // fTime秒のposを返す
        return GetPosition( m_fActionTime );
    }

    //-----------------------------------------------------------------------------
    // fTime秒の位置を返す
    //-----------------------------------------------------------------------------
    public Vector3 GetPosition( float fTime )
    {
        // Scans bounces, then rolls, for the segment whose time range holds fTime, and evaluates
        // it at the time relative to that segment's start. For example, a bounce starting at 1.2
        // that is queried at 1.5 is evaluated at 0.3.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i].CheckMyTimeRange( fTime ) )
            {
                return m_BallBounceItem[i].CalcPosition( fTime - m_BallBounceItem[i].GetStartTime() );
            }
        }
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            if( m_BallRollItem[i].CheckMyTimeRange( fTime ) )
            {
                return m_BallRollItem[i].CalcPosition( fTime - m_BallRollItem[i].GetStartTime() );
            }
        }

        // Past the end, the position is clamped to the live time. A negative time, or one that no
        // segment covers, gives Vector3.zero.
        if( GetLiveTime() < fTime ) {
            return GetPosition( GetLiveTime() );
        }

        return Vector3.zero;
    }

    //-----------------------------------------------------------------------------
    // fTime秒の初速を返す
    //-----------------------------------------------------------------------------
    public float GetRevertForce( float fTime )
    {
        // Passes the force of the segment active at fTime through PhysicsUtil.RevertForce, or
        // returns 0 when no segment covers fTime.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i].CheckMyTimeRange( fTime ) )
            {
                return PhysicsUtil.RevertForce( m_BallBounceItem[i].GetForce() );
            }
        }
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            if( m_BallRollItem[i].CheckMyTimeRange( fTime ) )
            {
                return PhysicsUtil.RevertForce( m_BallRollItem[i].GetForce() );
            }
        }
        return 0.0f;
    }

    //-----------------------------------------------------------------------------
    // Fieldのバウンド判定を取る
    //-----------------------------------------------------------------------------
    public bool IsBounce( float fTime, out int idx )
    {
        // idx is 0 on a false result too, so callers must check the return value before using it.
        idx = 0;
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i].CheckMyTimeRange( fTime ) )
            {
                idx = i;
                return true;
            }
        }
        return false;
    }
    public bool IsBounce( float fTime )
    {
        return IsBounce( fTime, out _ );
    }
    public bool IsRoll( float fTime, out int idx )
    {
        // As with IsBounce, idx is 0 when no roll covers fTime.
        idx = 0;
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            if( m_BallRollItem[i].CheckMyTimeRange( fTime ) )
            {
                idx = i;
                return true;
            }
        }
        return false;
    }

    //-----------------------------------------------------------------------------
    // fTime秒の方向を返す
    //-----------------------------------------------------------------------------
    public Vector3 GetDir( float fTime )
    {
        // Returns the unnormalized vector from the segment's start to its impact point. It is the
        // same for any time within that segment, not the instantaneous direction.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i].CheckMyTimeRange( fTime ) )
            {
                return m_BallBounceItem[i].GetImpactPos() - m_BallBounceItem[i].GetStartPos();
            }
        }
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            if( m_BallRollItem[i].CheckMyTimeRange( fTime ) )
            {
                return m_BallRollItem[i].GetImpactPos() - m_BallRollItem[i].GetStartPos();
            }
        }

        return Vector3.zero;

    }

    //-----------------------------------------------------------------------------
    // 現在時間がバウンド運動中か判定する ( バウンド時にReturn true）
    //-----------------------------------------------------------------------------
    public bool CheckBallisBound( out BallBounceItem boundItem )
    {
        // Uses the playback clock rather than a parameter; boundItem is null when the result is
        // false.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i].CheckMyTimeRange( m_fActionTime ) )
            {
                boundItem = m_BallBounceItem[i];
                return true;
            }
        }

        boundItem = null;

        return false;
    }

    //-----------------------------------------------------------------------------
    // 現在時間がロール運動中か判定する ( ロール時にReturn true）
    //-----------------------------------------------------------------------------
    public bool CheckBallisRoll( out BallRollItem rollItem )
    {
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            if( m_BallRollItem[i].CheckMyTimeRange( m_fActionTime ) )
            {
                rollItem = m_BallRollItem[i];
                return true;
            }
        }

        rollItem = null;

        return false;
    }

    public Vector3 GetPosition( int index, float fTime )
    {
        // fTime here is relative to the segment's start, unlike GetPosition(float), which takes
        // total time.
        return m_BallBounceItem[index].CalcPosition( fTime );
    }

    public Vector3 GetImpactPosition( int index = 0 )
    {
        return m_BallBounceItem[index].GetImpactPos();
    }

    //-----------------------------------------------------------------------------
    // 指定の高さのposを返す 到達時間はfTimeに入る
    //-----------------------------------------------------------------------------
    public Vector3 GetYPos( int index, float fHeight, out float fTime )
    {
        return m_BallBounceItem[index].GetYPos( fHeight, out fTime );
    }

    //-----------------------------------------------------------------------------
    // 打球がフェンスを超えたか
    //-----------------------------------------------------------------------------
    public bool IsOverFence( out int index )
    {
        // Returns the earliest segment flagged as over the fence, including index 0 when
        // AddForce's fence rule marked it.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i] == null )
            {
                continue;
            }
            if( m_BallBounceItem[i].IsOverFence() == true )
            {
                index = i;
                return true;
            }
        }
        index = -1;
        return false;
    }

    //-----------------------------------------------------------------------------
    // 最終位置が場外か
    //-----------------------------------------------------------------------------
    public bool IsBallOutSide()
    {
        // Tests the final resting point, which is the position at the live time.
        return Utility.BallOutSide( GetPosition( GetLiveTime() ) );
    }


    //-----------------------------------------------------------------------------
    // indexの玉が跳ね終わる時間を返す
    //-----------------------------------------------------------------------------
    public float GetImpactTime( int index )
    {
        if( m_BallBounceItem[index] == null )
        {
            return 0.0f;
        }
        return m_BallBounceItem[index].GetEndTime();
    }

    //-----------------------------------------------------------------------------
    // 衝突位置を返す
    //-----------------------------------------------------------------------------
    public bool IsCollision( out Vector3 collisionPos, out int index )
    {
        // Finds the first bounce that hit the fence and returns its impact point; roll collisions
        // are not considered.
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            if( m_BallBounceItem[i] == null )
            {
                continue;
            }
            if( m_BallBounceItem[i].GetFenceCollision() == true )
            {
                collisionPos = m_BallBounceItem[i].GetImpactPos();
                index = i;
                return true;
            }
        }
        collisionPos = Vector3.zero;
        index = -1;
        return false;
    }

    public float GetZPosTime( int index, float fZPos )
    {
        if( m_BallBounceItem[index] == null )
        {
            return 0.0f;
        }
        return m_BallBounceItem[index].GetZPosTime( fZPos );
    }

    public float GetZPosTime( float fZPos )
    {
        // Treats fZPos as a distance summed along the segments, subtracting each segment's impact
        // Z length until one is long enough. For example, segments of 30 and 10 with fZPos 35
        // subtract 30, then return the second segment's start time plus its time to reach 5.
        // Negative distances, and distances beyond every segment, give 0.
        if( fZPos < 0.0f )
        {
            return 0.0f;
        }

        float fLength = 0.0f;

        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; i++ )
        {
            fLength = m_BallBounceItem[i].GetImpactZPos();

            if( fZPos > fLength )
            {
                fZPos -= fLength;
            }
            else
            {
                return m_BallBounceItem[i].GetStartTime() + m_BallBounceItem[i].GetZPosTime( fZPos );
            }
        }

        for( int i = 0; i < PhysicsUtil.cfBallRollCount; i++ )
        {
            fLength = m_BallRollItem[i].GetImpactZPos();

            if( fZPos > fLength )
            {
                fZPos -= fLength;
            }
            else
            {
                return m_BallRollItem[i].GetStartTime() + m_BallRollItem[i].CalcZPosTime( fZPos );
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// Called each playback step with the current time; each of its two reports fires at most once
    /// between calls to Initialize.
    /// </summary>
    void CheckZeroImpact( float fTime )
    {
        // 衝突判定
        if( !m_bImpacted && m_BallBounceItem[0].GetEndTime() <= fTime )
        {
            m_bImpacted = true;
            if( m_ReportCallback != null )
            {
                m_ReportCallback( ObjectReportType.BallImpact );
            }
        }

        if( !m_bInfieldFlyJudge )
        {
            // The infield-fly timing fires at the table's call time or at the first flight's
            // GetMaxTime, whichever comes first.
            if( AIDefenseConstTBL.GetData( AIDefenseConstantsType.INFIELDFLY_CALL_TIME ) <= fTime ||
                m_BallBounceItem[0].GetMaxTime() <= fTime )
            {
                m_bInfieldFlyJudge = true;
                if( m_ReportCallback != null )
                {
                    m_ReportCallback( ObjectReportType.BallInfieldFlyJudgeTiming );
                }
            }
        }
    }

    

    /// <summary>
    /// Reports whether a segment before the one active at fTime hit something. The scan keeps the
    /// last matching index, and the active segment itself is not counted. Rolls are checked only
    /// when no bounce covers fTime, and each list's collisions are checked only within that list.
    /// </summary>
    public bool CheckFenseImpact( float fTime )
    {
        bool bCollision = false;
        bool bBound = false;
        bool bRoll = false;
        int hitIndex = -1;

        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; ++i )
        {
            if( m_BallBounceItem[i].CheckMyTimeRange( fTime ) )
            {
                bBound = true;
                hitIndex = i;
            }
        }
        if( bBound )
        {
            for( int i = 0; i < hitIndex; ++i )
            {
                if( m_BallBounceItem[i].GetFenceCollision() )
                {
                    bCollision = true;
                }
            }
            return bCollision;
        }

        hitIndex = -1;
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; ++i )
        {
            if( m_BallRollItem[i].CheckMyTimeRange( fTime ) )
            {
                bRoll = true;
                hitIndex = i;
            }
        }
        if( bRoll )
        {
            for( int i = 0; i < hitIndex; ++i )
            {
                if( m_BallRollItem[i].GetCollision() )
                {
                    bCollision = true;
                }
            }
            return bCollision;
        }

        return false;
    }

    /// <summary>
    /// True when any used segment, bounce or roll, carries the AfterFence flag.
    /// </summary>
    public bool CheckFenseImpact()
    {
        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; ++i )
        {
            if( m_BallBounceItem[i].GetUsedItem() && m_BallBounceItem[i].AfterFence )
            {
                return true;
            }
        }
        for( int i = 0; i < PhysicsUtil.cfBallRollCount; ++i )
        {
            if( m_BallRollItem[i].GetUseItem() && m_BallRollItem[i].AfterFence )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends BallDead once. When the first flight is over the fence, the report waits until that
    /// flight ends. Otherwise a later segment triggers it after its over-fence time, or after its
    /// end when flagged out of the fence. With no callback set, nothing is flagged and false is
    /// returned.
    /// </summary>
    private bool CheckHomeRun( float fTime )
    {
        if( !m_bRepHomerun )
        {
            if( m_BallBounceItem[0].IsOverFence() )
            {
                if( m_BallBounceItem[0].GetEndTime() <= fTime && m_ReportCallback != null )
                {
                    m_bRepHomerun = true;
                    m_ReportCallback( ObjectReportType.BallDead );
                    return true;
                }
            }
            else
            {
                for( int i = 1; i < PhysicsUtil.cfBallImpactCount; ++i )
                {
                    if( m_BallBounceItem[i].IsOverFence() && m_BallBounceItem[i].GetOverFenceTime() < fTime && m_ReportCallback != null )
                    {
                        m_bRepHomerun = true;
                        m_ReportCallback( ObjectReportType.BallDead );
                        return true;
                    }
                    if( m_BallBounceItem[i].IsOutFence() && fTime > m_BallBounceItem[i].GetEndTime() && m_ReportCallback != null )
                    {
                        m_bRepHomerun = true;
                        m_ReportCallback( ObjectReportType.BallDead );
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Maps a point onto the bounce path by straight-line distance from the launch point. It picks
    /// the first segment whose impact is farther away than v3Position and converts the remaining
    /// distance into a time with GetZPosTime. For example, impacts 40 and 55 from the start and a
    /// point 48 away select segment 1, which is queried at 8.
    /// </summary>
    public bool CheckBoundPosition( Vector3 v3Position, out Vector3 v3Result )
    {
        float fDis = Vector3.Distance( m_v3StartPos, v3Position );
        float fLen = 0.0f;

        for( int i = 0; i < PhysicsUtil.cfBallImpactCount; ++i )
        {
            fLen = Vector3.Distance( m_BallBounceItem[i].GetImpactPos(), m_v3StartPos );
            if( fDis < fLen )
            {
                if( i == 0 )
                {
                    float time = m_BallBounceItem[i].GetZPosTime(fDis);
                    v3Result = GetPosition( i, time );
                    return true;
                }
                else
                {
                    Vector3 startPos = m_BallBounceItem[i-1].GetImpactPos();
                    float fStartLen = Vector3.Distance( m_v3StartPos, startPos );
                    fDis -= fStartLen;
                    float time = m_BallBounceItem[i].GetZPosTime(fDis);

                    v3Result = GetPosition( i, time );
                    return true;
                }
            }
        }

        v3Result = Vector3.zero;
        return false;
    }

    //-----------------------------------------------------------------------------
    // 更新
    //-----------------------------------------------------------------------------
    void FixedUpdate()
    {
        // The alive clock runs every step regardless of m_bActive.
        m_fAliveTime += Time.fixedDeltaTime;

        if( m_bActive == true )
        {
            m_fActionTime += Time.fixedDeltaTime;

            // While the path lasts, moves the object to the computed position and runs the impact
            // and dead-ball checks.
            if( m_fActionTime <= m_fLiveTime )
            {
                Vector3 v3NextPos = GetPosition( m_fActionTime );
                gameObject.transform.position = v3NextPos;

                CheckZeroImpact( m_fActionTime );
                CheckHomeRun( m_fActionTime );
            }
            else
            {
                // After the end, a BallDead report on this step keeps the ball active for one more
                // step. On that next step CheckHomeRun returns false, so the final position is set
                // and BallEnd follows.
                if( !CheckHomeRun( m_fActionTime ) )
                {
                    CheckZeroImpact( m_fActionTime );
                    m_bActive = false;
                    Vector3 v3NextPos = GetPosition( m_fLiveTime );
                    gameObject.transform.position = v3NextPos;

                    if( m_ReportCallback != null )
                    {
                        m_ReportCallback( ObjectReportType.BallEnd );
                    }
                }
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Gizmos
    //-----------------------------------------------------------------------------
    public void OnDrawGizmos()
    {
    }

    /// <summary>
    /// While active, FixedUpdate continues from a newly set action time on its next step.
    /// </summary>
    public void SetAliveTime( float fTime ) { m_fAliveTime = fTime; }
    public void SetActionTime(float fTime) { m_fActionTime = fTime; }

    

    /**
        *	@brief		フェンス衝突時の時間取得
        */
    public float GetFenseImpactTime()
    {
        return m_fFenceImpactTime;
    }

    /**
        *	@brief		フェンス衝突時の初速取得
        */
    public float GetFenseImpactForce()
    {
        return m_fFenceImpactForce;
    }
}
