/*
 * Lists the in-game announcement and notification kinds; both start with None as 0.
 */
namespace InGameUI
{
    public enum GameAnnounce : int
    {
        None = 0,
        PitcherStamina = 1,
        Hold = 2,
    }

    public enum GameNotify : int
    {
        None = 0,
        Skipable = 1,
        Waiting = 2,
        Inputing = 3,
        MatchReady = 4,
        ChangeAi = 5,
        ChangeView = 6,
        ChangeManual = 7,
        AutoRunning = 8,
        AutoThrow = 9,
        ViewGame = 10,
    }
}
