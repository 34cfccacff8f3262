/*
 * Defines club settings as enums, several ending in a Max count, plus contracts for club buffs and
 * missions; ClubOccupyHistory adds tab and step enums.
 */
namespace Club
{
    public enum AccessType : int
    {
        Public = 0,
        Private = 1,
        Max = 2,
    }

    public enum AttackerType : int
    {
        None = -1,
        First = 0,
        Second = 1,
        Max = 2,
    }

    public enum BuffType : int
    {
        Use = 0,
        Wait = 1,
        Shop = 2,
    }

    public enum ConnectState : int
    {
        None = 0,
        Create = 1,
        Enter = 2,
    }

    /// <summary>
    /// data holds the ClubBuffData, SetData fills it from an int ID and returns a bool, and SetType
    /// chooses among the Use, Wait and Shop kinds.
    /// </summary>
    public interface IBuff
    {
        ClubBuffData data { get; set; }
        BuffType type { get; set; }
        bool SetData(int uID);
        void SetType(BuffType type);
    }

    /// <summary>
    /// A mission carries its ID, its condition and a received byte beside its MissionState;
    /// RefreshState is handed the received flag.
    /// </summary>
    public interface IMission
    {
        int uID { get; set; }
        int condition { get; set; }
        byte btRecv { get; set; }
        MissionState state { get; set; }
        bool isRecv { get; }
        bool isVaild { get; }
        bool Setting();
        void RefreshState(bool isRecv);
    }

    public enum JoinType : int
    {
        Signup = 0,
        Auto = 1,
        Reject = 2,
        Max = 3,
        /// <summary>
        /// All is 100, well past Max at 3, so a range bounded by Max leaves it out.
        /// </summary>
        All = 100,
    }

    public enum MissionState : int
    {
        Reward = 0,
        Doing = 1,
        Complete = 2,
    }

    public enum OccupyState : int
    {
        None = -1,
        Receive = 0,
        ReceiveOk = 1,
        Ing = 2,
    }
}

namespace ClubOccupyHistory
{
    public enum ClubHistoryTabType : int
    {
        MatchRecord = 0,
        PitcherRecord = 1,
        BatterRecord = 2,
    }

    public enum StepType : int
    {
        ClubHistory = 0,
        TeamHistory = 1,
        Max = 2,
    }
}
