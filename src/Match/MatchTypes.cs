/*
 * Defines the match engine's shared vocabulary: enums for bases, innings, controllers, play
 * modules, statuses, state-machine states, pitch and swing grades, and turn outcomes. Small
 * contracts cover resources, state UIs, background music and resets. Most enums end in a Max equal
 * to the number of members before it, so it can size arrays or bound loops. Members after Max are
 * aliases or, in StateType, one extra state. MatchPlayerChange adds the steps of a player swap and
 * a sub-UI refresh contract.
 */
namespace Match
{
    public enum AbilityType : int
    {
        Power = 0,
        Max = 1,
    }

    public enum AnimatorEventType : int
    {
        Throw = 0,
        Hit = 1,
        Max = 2,
    }

    public enum BaseType : int
    {
        Base_1 = 0,
        Base_2 = 1,
        Base_3 = 2,
        Base_H = 3,
        Max = 4,

        /// <summary>
        /// The position names alias the Base_ values, and BaseMax aliases Max. For example, First
        /// and Base_1 are the same value, 0.
        /// </summary>
        First = Base_1,
        Second = Base_2,
        Third = Base_3,
        Home = Base_H,
        BaseMax = Max,
    }

    public enum BuntType : int
    {
        Left = 0,
        Right = 1,
    }

    public enum ControlType : int
    {
        Player = 0,
        AI = 1,
        Server = 2,
        Max = 3,
    }

    public enum ControllerType : int
    {
        Auto = 0,
        Manual = 1,
        Max = 2,
    }

    public enum GameLevel : int
    {
        VeryEasy = 0,
        Easy = 1,
        Normal = 2,
        Hard = 3,
        VeryHard = 4,
    }

    /// <summary>
    /// Has no Max member; values run from None at 0 to PitcherChange at 25.
    /// </summary>
    public enum GameMissionType : int
    {
        None = 0,
        Hit = 1,
        Hit_2 = 2,
        Hit_3 = 3,
        Steal = 4,
        DoublePlay = 5,
        Score = 6,
        SoloHomerun = 7,
        TwoRunHomerun = 8,
        ThreeRunHomerun = 9,
        Grandslam = 10,
        Bunt = 11,
        PerfectPitch = 12,
        StealBlock = 13,
        SacrifyFly = 14,
        CyclingHits = 15,
        StrikeOut = 16,
        Shutout = 17,
        CompleteGame = 18,
        Save = 19,
        QualityStart = 20,
        MatchWin = 21,
        BaseOnBalls = 22,
        NoScore = 23,
        GoodPitch = 24,
        PitcherChange = 25,
    }

    public enum GameMode : int
    {
        None = 0,
        Season = 1,
        Versus = 2,
        TurnVersus = 3,
        Tutorial = 4,
        HomerunMode = 5,
        ClubOccupy = 6,
        Editor = 7,
        /// <summary>
        /// Max is 8, the count of None through Editor.
        /// </summary>
        Max = 8,
    }

    public enum GameRule : int
    {
        Normal = 0,
        FullCount = 1,
        Max = 2,
    }

    public enum GameSituationType : int
    {
        HIT = 0,
        HIT_2B = 1,
        HIT_3B = 2,
        HR = 3,
        BB = 4,
        HBP = 5,
        SF = 6,
        SAC = 7,
        E = 8,
        SB = 9,
        CS = 10,
        OOB = 11,
        PKO = 12,
        SO = 13,
        GO = 14,
        AO = 15,
        GDP = 16,
        TP = 17,
        CHANGE_IN = 18,
        CHANGE_OUT = 19,
        /// <summary>
        /// Max is 20, the count of the codes from HIT through CHANGE_OUT.
        /// </summary>
        Max = 20,
    }

    public enum HRDerbyStatus : int
    {
        Waiting = 0,
        Playing = 1,
        Ending = 2,
    }

    public enum HRGameResult : int
    {
        Hit = 0,
        Homerun = 1,
        Combo = 2,
        Crash = 3,
        Cycling = 4,
        BullsEye = 5,
        PoleHit = 6,
        /// <summary>
        /// Max is 7, the count of Hit through PoleHit.
        /// </summary>
        Max = 7,
    }

    public enum HitResult : int
    {
        None = 0,
        Strike = 1,
        Ball = 2,
        HitByPitch = 3,
        Balls = 4,
        StrikeOut = 5,
        FlyOut = 6,
        BuntOut = 7,
        SacrificeFly = 8,
        SacrificeBunt = 9,
        GroundBall = 10,
        GroundDouble = 11,
        Homerun = 12,
        Foul = 13,
    }

    public interface IForce
    {
        void Reset();
    }

    /// <summary>
    /// Each resource reports its RescType and loads through Load. Load takes no arguments and
    /// returns bool, the same shape as dgRescLoad.
    /// </summary>
    public interface IGameResc
    {
        RescType type { get; }
        bool Load();
    }

    /// <summary>
    /// OnEnter, OnUpdate and OnExit each receive the StateType, so one implementer can tell which
    /// state it is entering, running or leaving.
    /// </summary>
    public interface IGameStateUI
    {
        bool isActive { get; }
        void OnEnter(StateType type);
        void OnUpdate(StateType type);
        void OnExit(StateType type);
    }

    public interface ISoundBGM
    {
        /// <summary>
        /// By default the music is forced, with no fade and no delay. The StopBGMSound overload
        /// without parameters takes no type and uses no fade.
        /// </summary>
        void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f);
        void StopBGMSound(BGMSoundType eType, float fadeTime = 0f);
        void StopBGMSound();
    }

    public enum InningType : int
    {
        Top = 0,
        Bottom = 1,
        Max = 2,
    }

    public enum MatchPlayerStatus : int
    {
        Disconnect = 0,
        Init = 1,
        Ready = 2,
        Loading = 3,
        Wait = 4,
        Play = 5,
        View = 6,
        /// <summary>
        /// Max is 7, the count of Disconnect through View.
        /// </summary>
        Max = 7,
    }

    /// <summary>
    /// Many statuses have a Complete partner on the next value, for example Load 4 and LoadComplete
    /// 5. Max is 29, the count of Init through Exit.
    /// </summary>
    public enum MatchStatus : int
    {
        Init = 0,
        Buff = 1,
        Ready = 2,
        Start = 3,
        Load = 4,
        LoadComplete = 5,
        Intro = 6,
        IntroComplete = 7,
        BatterAdmission = 8,
        BatterAdmissionComplete = 9,
        PlayerStatusView = 10,
        Prepare2Throw = 11,
        Prepare2ThrowComplete = 12,
        Throw = 13,
        ThrowEnd = 14,
        TurnEnd = 15,
        TurnEndComplete = 16,
        Swing = 17,
        InPlay = 18,
        InPlayEnd = 19,
        Score = 20,
        ScoreComplete = 21,
        Pause = 22,
        ChangePlayerComplete = 23,
        ChangeInning = 24,
        ChangeInningComplete = 25,
        Wait = 26,
        End = 27,
        Exit = 28,
        Max = 29,
    }

    /// <summary>
    /// Grades a release from Fail at 0 to Best at 3, and Max at 4 counts those four. Fastball and
    /// Perfect, declared after Max, alias Power and Best.
    /// </summary>
    public enum PitchRelease : int
    {
        Fail = 0,
        Normal = 1,
        Power = 2,
        Best = 3,
        Max = 4,

        Fastball = Power,
        Perfect = Best,
    }

    /// <summary>
    /// The pitch release read as a yes/no pick: Yes is the best release.
    /// </summary>
    public static class YNPickType
    {
        public const PitchRelease Yes = PitchRelease.Best;
    }

    /// <summary>
    /// Max is 13, the count of Single through ClubOccupyView. Three modes come as a plain, AI and
    /// View triple, for example Network 3, NetworkAI 4 and NetworkView 5.
    /// </summary>
    public enum PlayModuleType : int
    {
        Single = 0,
        SingleAI = 1,
        SingleView = 2,
        Network = 3,
        NetworkAI = 4,
        NetworkView = 5,
        TurnVersus = 6,
        Tutorial = 7,
        HomerunDerby = 8,
        HomerunMode = 9,
        ClubOccupy = 10,
        ClubOccupyAI = 11,
        ClubOccupyView = 12,
        Max = 13,
    }

    public enum PlayStyle : int
    {
        All = 0,
        Attack = 1,
        Defense = 2,

        /// <summary>
        /// Styles the play modules name: None, no half played (the view module sends View);
        /// TwoMatch, the simulated game (the AI module sends Simul).
        /// </summary>
        None = 3,
        TwoMatch = 4,
    }

    public enum PlayType : int
    {
        Play = 0,
        Simul = 1,
        View = 2,
    }

    /// <summary>
    /// The prefixes group the stats into runs: P_ 0-2, B_ 3-6, C_ 7-9, D_ 10-16 and R_ 17-18. Max
    /// is 19, the count of all of them.
    /// </summary>
    public enum PlayerStatusType : int
    {
        P_Stamina = 0,
        P_Spirit = 1,
        P_Recovery = 2,
        B_ContactR = 3,
        B_ContactL = 4,
        B_Power = 5,
        B_BattingEye = 6,
        C_Speed = 7,
        C_Defense = 8,
        C_Throw = 9,
        D_Position = 10,
        D_ReactionTime = 11,
        D_ReactionTimeOutField = 12,
        D_MoveSpeedTime = 13,
        D_Height = 14,
        D_ThrowPower = 15,
        D_DirectThrowLimit = 16,
        R_SpeedTime = 17,
        R_NextBaserunningDistance = 18,
        Max = 19,
    }

    /// <summary>
    /// Max is 4, the count of the resource kinds an IGameResc can report.
    /// </summary>
    public enum RescType : int
    {
        Cache = 0,
        Stadium = 1,
        Player = 2,
        Match = 3,
        Max = 4,
    }

    /// <summary>
    /// Max is 28, the count of None through BenchClearing_Test. PitchStart, at 29, lies past Max,
    /// so a range bounded by Max leaves it out.
    /// </summary>
    public enum StateType : int
    {
        None = 0,
        StartWait = 1,
        Wait = 2,
        MatchInfo = 3,
        AttackLineupInfo = 4,
        DefenseLineupInfo = 5,
        PitcherAdmission = 6,
        BatterAdmission = 7,
        PlayerStatusView = 8,
        PitchAndSteal = 9,
        ThrowWait = 10,
        ThrowStart = 11,
        Throw = 12,
        Hit = 13,
        ThrowEnd = 14,
        Hold = 15,
        Control = 16,
        ControlEnd = 17,
        TurnEnd = 18,
        HomeRun = 19,
        Score = 20,
        ChangeInning = 21,
        ChangeInningEnd = 22,
        ChangePlayer = 23,
        Pause = 24,
        GameEnd = 25,
        GameExit = 26,
        BenchClearing_Test = 27,
        Max = 28,

        /// <summary>
        /// Named in the home-run derby's timed states; no module enters it.
        /// </summary>
        PitchStart = 29,
    }

    /// <summary>
    /// Ordered from VeryFast at 0 to VerySlow at 4, with Normal in the middle at 2.
    /// </summary>
    public enum SwingTiming : int
    {
        VeryFast = 0,
        Fast = 1,
        Normal = 2,
        Slow = 3,
        VerySlow = 4,
    }

    /// <summary>
    /// Max is 12, the count of Strike through InFieldFly.
    /// </summary>
    public enum TurnResult : int
    {
        Strike = 0,
        StrikeOut = 1,
        Out = 2,
        Safe = 3,
        Foul = 4,
        Ball = 5,
        BaseOnBalls = 6,
        HitByPitch = 7,
        GroundRuleDouble = 8,
        Homerun = 9,
        Grandslam = 10,
        InFieldFly = 11,
        Max = 12,
    }

    /// <summary>
    /// Returns the ModuleUI for a given play module type.
    /// </summary>
    public delegate ModuleUI dgOnGetModuleUI(PlayModuleType moduleType);
    public delegate bool dgRescLoad();
}

namespace MatchPlayerChange
{
    /// <summary>
    /// The steps of a player change, numbered upward from None at 0 to Changeable at 3.
    /// </summary>
    public enum ChangingStep : int
    {
        None = 0,
        MainSelect = 1,
        SubSelect = 2,
        Changeable = 3,
    }

    public interface ISubUI
    {
        void Refresh();
    }
}
