/*
 * Names the contexts a lineup view serves, and the read-only player info it shows: base data,
 * order name, record and stamina.
 */
namespace LineupView
{
    public enum ContentsType : int
    {
        None = 0,
        Auction = 1,
        Season = 2,
        VersusSimul = 3,
        VersusAction = 4,
        TurnVersus = 5,
        UserView = 6,
        Friend = 7,
        Ranker = 8,
        Preview = 9,
    }

    public interface IPlayerInfo
    {
        PlayerBase playerBase { get; }
        string orderName { get; }
        string record { get; }
        float stamina { get; }
    }
}
