using UnityEngine;


public enum EffectSoundType
{
    /// <summary>
    /// Numbering starts at 1, so no sound type has the value 0 that this enum defaults to.
    /// </summary>
    CallBall = 1,
    CallBall0 = CallBall,   // the first ball; CallBall0 + balls before the call picks the call
    CallBall2,
    CallBall3,
    CallBaseOnBalls,
    CallFair,
    CallFoul,
    CallHitByPitch,
    CallHomeRun,
    CallOut,
    CallHomeOut,
    CallSafe,
    CallHomeSafe,
    CallStrike,
    CallStrike2,
    CallStrikeOut,
    CallTime,

    CatcherCatch,
    DefenseCatch,
    CatchMiss,

    Hit1,
    Hit2,
    Hit3,
    Bunt,
    FenceHit,
    HitMiss1,

    Score,
    CrowdCheerHit_Home,		// 1.응원팀 안타
    CrowdCheerHomerun_Home, // 2.응원팀 홈런
    CrowdIdle,              // 3.기본멘트
    CrowdIdleFullcount,     // 4.풀카운트
    CrowdJeer_Home,			// 5.응원팀 야유
    DefenseThrow,
    RunnerSliding,
    DefenderSliding,
    PitchBall,
    HitByPitch,
    HitBump,
    BallAppear,

	// V2
	BurningCrowd,           // 10. 불타는 응원
	CrowdCheerHit_Away,		// 6.응원팀 엄살
	CrowdCheerHomerun_Away, // 7.응원팀 홈런
	CrowdJeer_Away,			// 8.응원팀 야유

	/// <summary>
	/// Max is one past the last sound and does not count a 0 entry.
	/// </summary>
	Max
}

public enum EffectType
{
    /// <summary>
    /// Effects are numbered from 0, so Max equals the number of effects.
    /// </summary>
    PitchPowderL = 0,
    PitchPowderR,

    HitLow,
    HitNormal,
    HitCritical,
	HitCritical_UI,

	HomeRun,
    Flash,
    CollisionTarget,

    Max
}

public enum FieldType
{
    /// <summary>
    /// Away is 0 and Home is 1, so Max (2) can size arrays indexed per side.
    /// </summary>
    Away = 0,
    Home = 1,
    Max,
    ChangeAway,
    ChangeHome,
}
