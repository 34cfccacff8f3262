using System.Collections.Generic;
using Match;

/// <summary>
/// 선수교체 관리자: the substitutions chosen for one team during a pause, kept until they are
/// completed (sent or applied) or reset. On offence the main players are the runners on first,
/// second and third and the batter (3); on defence the pitcher (0) and the fielders from catcher
/// to right field. The benches are the team's changeable substitute pitchers (subDefenders) and
/// batters (subOffenders).
/// </summary>
public class MatchChangeManager
{
    static readonly PlayerPosition[] defensePositions =
    {
        PlayerPosition.P, PlayerPosition.C, PlayerPosition.FB, PlayerPosition.SB, PlayerPosition.TB,
        PlayerPosition.SS, PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF,
    };

    static readonly E_PLAYER_POSITION[] runnerRoles =
    {
        E_PLAYER_POSITION.ePP_RUNNER_1B, E_PLAYER_POSITION.ePP_RUNNER_2B, E_PLAYER_POSITION.ePP_RUNNER_3B,
    };

    Team team;
    bool isOffence;
    List<ChangeData> changes = new List<ChangeData>();

    public PlayerChangeData[] mainPlayers { get; private set; }
    public List<PlayerChangeData> subDefenders { get; private set; }
    public List<PlayerChangeData> subOffenders { get; private set; }

    /// <summary>
    /// Begins the choice for the attacking team (isOffence) or the defending one.
    /// </summary>
    public void Start(bool isOffence)
    {
        GameManager gameMgr = Match.Instance.gameMgr;
        this.isOffence = isOffence;
        team = isOffence ? gameMgr.attackTeam : gameMgr.defenseTeam;
        changes.Clear();
        Build();
    }

    void Build()
    {
        if (isOffence)
        {
            mainPlayers = new PlayerChangeData[runnerRoles.Length + 1];
            foreach (Player batter in team.batters)
            {
                if (batter == null)
                    continue;
                int index = System.Array.IndexOf(runnerRoles, batter.playerRole);
                if (0 <= index)
                    mainPlayers[index] = new PlayerChangeData(batter);
            }
            mainPlayers[runnerRoles.Length] = team.curBatter == null ? null : new PlayerChangeData(team.curBatter);
        }
        else
        {
            mainPlayers = new PlayerChangeData[defensePositions.Length];
            for (int i = 0; i < defensePositions.Length; i++)
            {
                Player player;
                if (team.defender.TryGetValue(defensePositions[i], out player) && player != null)
                    mainPlayers[i] = new PlayerChangeData(player);
            }
        }

        subDefenders = Wrap(team.GetChangeableSubPitchers());
        subOffenders = Wrap(team.GetChangeableSubBatters());
    }

    static List<PlayerChangeData> Wrap(List<Player> players)
    {
        var list = new List<PlayerChangeData>();
        if (players != null)
        {
            foreach (Player player in players)
                list.Add(new PlayerChangeData(player));
        }
        return list;
    }

    int FindMain(int playerID)
    {
        for (int i = 0; i < mainPlayers.Length; i++)
        {
            if (mainPlayers[i] != null && mainPlayers[i].playerID == playerID)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Puts inPlayerID in the place of outPlayerID, a main player; a main player coming in swaps
    /// places with him. False when either is not there or the incoming one has already come in.
    /// </summary>
    public bool Change(int inPlayerID, int outPlayerID)
    {
        if (team == null || inPlayerID == 0 || outPlayerID == 0 || inPlayerID == outPlayerID || IsChangedPlayer(inPlayerID))
            return false;

        int outIndex = FindMain(outPlayerID);
        Player inPlayer = team.FindPlayer(inPlayerID);
        if (outIndex < 0 || inPlayer == null)
            return false;

        int inIndex = FindMain(inPlayerID);
        if (0 <= inIndex)
            mainPlayers[inIndex] = mainPlayers[outIndex];
        mainPlayers[outIndex] = new PlayerChangeData(inPlayer);
        changes.Add(new ChangeData(inPlayerID, outPlayerID));
        return true;
    }

    public bool IsChanged()
    {
        return 0 < changes.Count;
    }

    public bool IsChangedPlayer(int playerID)
    {
        foreach (ChangeData change in changes)
        {
            if (change.inPlayerID == playerID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The changes chosen, in order; null (and false) when there are none.
    /// </summary>
    public bool ChangeComplete(out List<ChangeData> changeList)
    {
        if (!IsChanged())
        {
            changeList = null;
            return false;
        }

        changeList = new List<ChangeData>(changes);
        changes.Clear();
        return true;
    }

    /// <summary>
    /// Drops the changes chosen and shows the team as it stands.
    /// </summary>
    public void Reset()
    {
        changes.Clear();
        if (team != null)
            Build();
    }

    public void Clear()
    {
        changes.Clear();
        team = null;
        mainPlayers = null;
        subDefenders = null;
        subOffenders = null;
    }

    public void Destroy()
    {
        Clear();
    }
}
