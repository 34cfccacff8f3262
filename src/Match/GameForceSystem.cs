using UnityEngine;

namespace Match
{
    /// <summary>
    /// 강제 타격: a scripted swing, a sure miss or a hit with its launch.
    /// </summary>
    public class HitForceData : IForce
    {
        public bool isHitMiss = false;
        public bool isForceHit = false;
        public Vector3 hitPosition = Vector3.zero;
        public float LHValue = 0.0f;
        public float LRValue = 0.0f;
        public float hitForce = 0.0f;

        public void Reset()
        {
            isHitMiss = false;
            isForceHit = false;
            hitPosition = Vector3.zero;
            LHValue = LRValue = hitForce = 0.0f;
        }
    }

    /// <summary>
    /// 강제 투구: a scripted pitch, its release and where it arrives.
    /// </summary>
    public class PitchForceData : IForce
    {
        public bool isForcePitch = false;
        public bool isForceRelease = false;
        public bool isHitByPitch = false;
        public PitchType pitchType = PitchType.Pitch1;
        public PitchRelease pitchRelease = PitchRelease.Normal;
        public Vector2 pitchPosition = Vector2.zero;

        public void Reset()
        {
            isForcePitch = false;
            isForceRelease = false;
            isHitByPitch = false;
            pitchType = PitchType.Pitch1;
            pitchRelease = PitchRelease.Normal;
            pitchPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// 강제 주루: when a scripted steal starts.
    /// </summary>
    public class RunForceData : IForce
    {
        public float StealDelayTime = 0.0f;

        public void Reset() { StealDelayTime = 0.0f; }
    }

    /// <summary>
    /// Scripted outcomes for a match that must play out the same way each time (the tutorial):
    /// forced stats per team, and, once started, forced swings, pitches and steals.
    /// </summary>
    public class GameForceSystem
    {
        public StatForceData statForce { get; private set; }
        public HitForceData hitForce { get; private set; }
        public PitchForceData pitchForce { get; private set; }
        public RunForceData runForce { get; private set; }

        // Forced swings, pitches and steals apply once this is set.
        public bool isActive { get; private set; }

        public GameForceSystem()
        {
            statForce = new StatForceData();
            hitForce = new HitForceData();
            pitchForce = new PitchForceData();
            runForce = new RunForceData();
        }

        // Starts a scripted play: the play forces start clean, the forced stats stay.
        public void Start()
        {
            hitForce.Reset();
            pitchForce.Reset();
            runForce.Reset();
            isActive = true;
        }
    }
}
