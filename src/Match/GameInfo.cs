/*
 * Holds the state of one match: the rule settings, the score and inning (kept in a GameScore), the
 * out, ball and strike counts, and many per-pitch values for the pitch, swing, hit and steal.
 * Reset(SetInfo) has to run first, because it creates the GameScore, StealBaseInfo and
 * UIControlData objects that other members dereference. ResetResult clears the per-pitch values
 * between pitches and keeps the settings, score and counts. The count methods clamp to fixed
 * ranges, and ProcessTurnEnd and ChangeInning clear the counts when a plate appearance or an
 * inning finishes.
 */
using UnityEngine;

namespace Match
{
    public class GameInfo
    {
        /// <summary>
        /// These fields back the count properties. Their setters are private, so the counts change
        /// only through this class's Inc, Dec and Set methods and its resets.
        /// </summary>
        private int _Out;
        private int _Ball;
        private int _Strike;

        public GameInfo()
        {

        }

        /// <summary>
        /// These are the match settings. Only Reset and SetPlayStyle_All write them.
        /// </summary>
        public GameRule gameRule { get; private set; }
        public PlayStyle playStyle { get; private set; }
        public int passInning { get; private set; }
        public bool isWithDH { get; private set; }

        public bool isAllStar { get; private set; }

        /// <summary>
        /// Neither Reset nor ResetResult clears isGameStop, so it keeps its value across both.
        /// </summary>
        public bool isGameStop { get; set; }

        public GameScore gameScore { get; private set; }

        /// <summary>
        /// The inning and score members pass straight through to gameScore, so they throw a
        /// NullReferenceException until Reset has created it.
        /// </summary>
        public int inning { get { return gameScore.inning; } set { SetInning(value); } }
        public InningType inningType { get { return gameScore.inningType; } set { SetInningType(value); } }
        public int inningLimit { get { return gameScore.inningLimit; } }
        public int inningScore { get { return gameScore.inningScore; } }

        public int finishInning { get; private set; }
        public InningType finishInningType { get; private set; }

        public int outCount { get { return _Out; } private set { _Out = value; } }
        public int ballCount { get { return _Ball; } private set { _Ball = value; } }
        public int strikeCount { get { return _Strike; } private set { _Strike = value; } }
        /// <summary>
        /// The score setters write the gameScore fields directly and do not go through AddScore.
        /// </summary>
        public int awayScore { get { return gameScore.awayScore; } set { gameScore.awayScore = value; } }
        public int homeScore { get { return gameScore.homeScore; } set { gameScore.homeScore = value; } }

        public bool mainClient { get; set; }
        public bool isAttackThrowEnd { get; set; }

        public int pitchID { get; set; }
        public Vector2 pitchPos { get; set; }
        public PitchRelease pitchRelease { get; set; }
        /// <summary>
        /// This is the backing store for releaseRate. Only the validated setter and the two resets
        /// write it, so it stays within 0 to 1.
        /// </summary>
        private float pitchReleaseRate { get; set; }
        public float ballSpeed { get; set; }
        public float ballSpeedRate { get; set; }
        public float ballMovement { get; set; }

        public float throwForce { get; set; }
        public Vector2 hitIndicatorPos { get; set; }
        public Vector2 pitchIndicatorPos { get; set; }
        public BaseType holdBase { get; set; }
        public float aimSizeRate { get; set; }

        public bool isPitchStart { get; set; }
        public StealBaseInfo stealInfo { get; set; }

        public bool aiSwing { get; set; }
        public bool aiBunt { get; set; }
        public float aiHitTiming { get; set; }

        public float hitRatio { get; set; }

        public bool  isFoul { get; set; }
        public bool isHitByPitch { get; set; }
        public bool isIBB { get; set; }
        public bool isSwing { get; set; }
        public bool isHit { get; set; }
        public bool isBuntReady { get; set; }

        public BuntType buntType { get; set; }

        public Vector3 hitPos { get; set; }
        public float LHValue { get; set; }
        public float LRValue { get; set; }
        public float hitForce { get; set; }
        public float impactDistance { get; set; }
        public bool hitSlice { get; set; }
        public float sliceAngle { get; set; }
        public float slicePoint { get; set; }

        public SwingType swingType { get; set; }

        public HitResult hitResult { get; set; }
        public TurnResult turnResult { get; set; }
        public SwingTiming swingTiming { get; set; }

        public bool isContactMiss { get; set; }

        public float playerStatusTime { get; set; }
        public float pitchAndStealTime { get; set; }
        public float changePlayerTime { get; set; }
        public float hrModeStartTime { get; set; }
        public int holdCount { get; set; }
        public bool isMyPause { get; set; }

        public bool isOtherPause { get; set; }

        public bool checkInput { get; set; }

        public float errorFumbleChance { get; set; }
        public float errorTunnelChance { get; set; }
        public float errorLRDegeree { get; set; }
        public byte errorLHDegeree { get; set; }
        public byte errorPower { get; set; }

        public UIControlData uiDatas { get; set; }

        //Simulation
        public int simulaionSpeed { get; set; }


        public MatchStatus matchStatus { get; set; }
        public IngameDirectionType nextDirectionType { get; set; }

        /// <summary>
        /// Needs stealInfo to exist, which Reset creates. It is true when any of the three steal
        /// flags is set.
        /// </summary>
        public bool isSteal { get { return stealInfo.steal1Bto2B || stealInfo.steal2Bto3B || stealInfo.steal3BtoHome; } }
        public float releaseRate
        {
            get { return pitchReleaseRate; }
            set {
                // NaN and any value outside 0..1 are stored as 0 rather than clamped. For example,
                // 1.2 becomes 0, not 1, while 0.5 is kept as is.
                if (float.IsNaN(value) || value < 0 || 1 < value)
                    pitchReleaseRate = 0;
                else
                    pitchReleaseRate = value;
            } 
        }

        /// <summary>
        /// Starts a match from setInfo. It copies the settings, builds a fresh GameScore seeded
        /// with the start inning and the maximum inning, zeroes the counts and pitch values, and
        /// replaces stealInfo and uiDatas with new instances.
        /// </summary>
        public void Reset(SetInfo setInfo)
        {
            gameRule = setInfo.gameRule;
            playStyle = setInfo.playStyle;
            passInning = setInfo.passInning;
            isWithDH = setInfo.isWithDH;
            isAllStar = setInfo.isAllStar;

            gameScore = new GameScore();
            gameScore.Reset(setInfo.startInning, setInfo.gameMaxInning);

            finishInning = setInfo.finishInning;
            finishInningType = setInfo.finishInningType;

            // gameRule is assigned above before these calls, which matters because the count
            // setters read it. Under FullCount a new match therefore starts at three balls and two
            // strikes, not zero.
            SetOutCount(0);
            SetStrikeCount(0);
            SetBallCount(0);

            mainClient = false;
            isAttackThrowEnd = false;

            pitchID = 0;
            pitchRelease = PitchRelease.Max;
            pitchReleaseRate = 0.0f;
            ballSpeed = 0;
            ballSpeedRate = 0;
            ballMovement = 0.0f;
            holdBase = BaseType.Max;


            //Ready
            isPitchStart = false;

            aiSwing = false;
            aiBunt = false;



            //Swing
            isFoul = false;
            isHitByPitch = false;
            isIBB = false;
            isSwing = false;
            isHit = false;
            isBuntReady = false;
            impactDistance = 0.0f;
            hitResult = HitResult.None;
            turnResult = TurnResult.Max;
            nextDirectionType = IngameDirectionType.Max;

            matchStatus = MatchStatus.Max;


            isOtherPause = false;
            hitRatio = 0.0f;
            stealInfo = new StealBaseInfo();
            stealInfo.Reset();


            uiDatas = new UIControlData();
            uiDatas.Init();
        }

        /// <summary>
        /// Clears the per-pitch values between pitches. Unlike Reset, it leaves the settings,
        /// score, counts, mainClient, isOtherPause and uiDatas alone. It also reuses the existing
        /// stealInfo, so Reset must have run at least once.
        /// </summary>
        public void ResetResult()
        {
            //Ready
            isAttackThrowEnd = false;

            pitchID = 0;
            pitchRelease = PitchRelease.Max;
            pitchReleaseRate = 0.0f;
            ballSpeed = 0;
            ballSpeedRate = 0;
            ballMovement = 0.0f;

            holdBase = BaseType.Max;

            isPitchStart = false;

            aiSwing = false;
            aiBunt = false;

            //Swing
            isFoul = false;
            isHitByPitch = false;
            isIBB = false;
            isSwing = false;
            isHit = false;
            isBuntReady = false;
            impactDistance = 0.0f;
            hitResult = HitResult.None;
            turnResult = TurnResult.Max;
            nextDirectionType = IngameDirectionType.Max;

            hitRatio = 0.0f;
            stealInfo.Reset();
        }

        public void SetPlayStyle_All()
        {
            this.playStyle = PlayStyle.All;
            // Switching to PlayStyle.All also forces passInning to 1.
            this.passInning = 1;
        }

        public void AddScore(int value)
        {
            gameScore.AddScore(value);
        }

        public void IncOutCount()
        {
            // Outs are capped at 3, and a call at 3 does nothing. SetOutCount stores any value
            // without a bound.
            if (outCount < 3)
                outCount++;
        }

        public void DecOutCount()
        {
            if (outCount > 0)
                outCount--;
        }

        public void SetOutCount(int value)
        {
            outCount = value;
        }

        public void IncBallCount()
        {
            // Balls cap at 4 here even under FullCount, so a full count of 3 can still be
            // incremented once.
            if (ballCount < 4)
                ballCount++;
        }

        public void DecBallCount()
        {
            if (ballCount > 0)
                ballCount--;
        }

        public void SetBallCount(int value)
        {
            // Under FullCount the argument is ignored, so SetBallCount(0) still sets 3. Every
            // count reset under that rule therefore starts at three balls.
            if (this.gameRule == GameRule.FullCount)
                ballCount = 3;
            else
                ballCount = value;
        }

        public void IncStrikeCount()
        {
            if (strikeCount < 3) //최대 스트라이크수
                strikeCount++;
        }

        public void DecStrikeCount()
        {
            if (strikeCount > 0) //최소 스트라이크수
                strikeCount--;
        }

        public void SetStrikeCount(int value)
        {
            // Under FullCount the argument is ignored and strikes become 2. With the ball setter,
            // this makes each reset a three-ball, two-strike count.
            if (this.gameRule == GameRule.FullCount)
                strikeCount = 2;
            else
                strikeCount = value;
        }


        /// <summary>
        /// Hands the current out count to gameScore, which decides whether the match is over.
        /// </summary>
        public bool IsGameEnd()
        {
            return gameScore.IsGameEnd(this.outCount);
        }

        /// <summary>
        /// A batter's turn continues only on None, Strike, Ball or Foul. Any other result moves on
        /// to the next batter, including results not named here.
        /// </summary>
        public bool IsNextBatter()
        {
            switch (hitResult)
            {
                case HitResult.None:
                case HitResult.Strike:
                case HitResult.Ball:
                case HitResult.Foul:
                    return false;
                default:
                    return true;
            }

        }

        /// <summary>
        /// The listed results end the plate appearance and clear balls and strikes. Strike, Ball,
        /// Foul, None and any unlisted result leave the count as it is. Outs are never changed
        /// here.
        /// </summary>
        public void ProcessTurnEnd()
        {

            switch (hitResult)
            {
                case HitResult.Strike:
                    break;
                case HitResult.Ball:
                    break;
                case HitResult.HitByPitch:
                case HitResult.Balls:
                case HitResult.StrikeOut:
                case HitResult.FlyOut:
                case HitResult.BuntOut:
                case HitResult.SacrificeFly:
                case HitResult.SacrificeBunt:
                case HitResult.GroundBall:
                case HitResult.GroundDouble:
                case HitResult.Homerun:
                    SetStrikeCount(0);
                    SetBallCount(0);
                    break;
                case HitResult.Foul:
                    break;
                case HitResult.None:
                    break;
            }
        }

        public void SetInning(int value)
        {
            gameScore.SetInning(value);
        }

        public void SetInningType(InningType value)
        {
            gameScore.SetInningType(value);
        }


        /// <summary>
        /// Zeroes the outs first, then the strikes and balls (two and three under FullCount). Only
        /// after that does gameScore advance the inning.
        /// </summary>
        public void ChangeInning()
        {
            SetOutCount(0);
            SetStrikeCount(0);
            SetBallCount(0);
            gameScore.ChangeInning();
        }

        /// <summary>
        /// Returns false for the listed swing types and true for every other value.
        /// </summary>
        public bool IsHit(SwingType type)
        {
            switch (type)
            {
                case SwingType.Hut_HR_1:
                case SwingType.Hut_HR_2:

                case SwingType.Hut_Center_1:
                case SwingType.Hut_Center_2:
                case SwingType.Hut_Center_3:

                case SwingType.Hut_Top:
                case SwingType.Hut_Left:
                case SwingType.Hut_Right:
                case SwingType.Hut_Bottom:

                case SwingType.OutRight:
                case SwingType.OutLeft:
                case SwingType.BuntHut:
                    return false;
            }

            return true;
        }

        public void ResetHoldCount()
        {
            // Restores the pick-off allowance from the rule table's PickOffLimitCount entry, cast
            // to int. DecHoldCount then counts it down.
            this.holdCount = (int)GameRuleTBL.GetData(GameRuleData.PickOffLimitCount);
        }

        public void DecHoldCount()
        {
            // Decrements and then clamps at 0, so extra calls do no harm. For example, with a
            // limit of 2, two calls reach 0 and CheckAvailableHold returns false.
            holdCount--;
            if (holdCount < 0)
                holdCount = 0;
        }

        public bool CheckAvailableHold()
        {
            return holdCount > 0 ? true : false;
        }
    }
}
