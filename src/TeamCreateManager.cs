/*
 * Builds the default player cards for a team being created. CreateCard reads the default player
 * rows and the league for the singleton's teamNo. It makes one PlayerBase per row and files it as
 * a pitcher or a batter, with a lineup index and, for batters, a field position. FindPlayerCard
 * then searches those two lists by player ID. TeamCreateInfo separately collects player IDs, slots
 * and positions through AddBatter and AddPitcher.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamCreateInfo
{
    public class PlayerInfo
    {
        public PlayerInfo(int pID, int slot, PlayerPosition pos)
        {
            playerID = pID;
            slotIndex = slot;
            position = pos;
        }

        public int playerID { get; private set; }
        public int slotIndex { get; private set; }
        public PlayerPosition position { get; private set; }
    }

    public TeamCreateInfo(int teamNo, string teamName)
    {
        this.teamNo = teamNo;
        this.teamName = teamName;

        // These are initial capacities only: the lists still grow past 15 batters or 11 pitchers,
        // the slot counts TeamLineupInfo allocates.
        batters = new List<PlayerInfo>(15);
        pitchers = new List<PlayerInfo>(11);
    }

    public int teamNo { get; private set; }
    public string teamName { get; private set; }
    public List<PlayerInfo> batters { get; private set; }
    public List<PlayerInfo> pitchers { get; private set; }

    public void AddBatter(int pID, int slot, PlayerPosition pos)
    {
        batters.Add(new PlayerInfo(pID, slot, pos));
    }

    public void AddPitcher(int pID, int slot, PlayerPosition pos)
    {
        pitchers.Add(new PlayerInfo(pID, slot, pos));
    }
}

public class TeamCreateManager : Singleton<TeamCreateManager>
{
    public int teamNo = 0;
    public int nation = 0;

    public string teamName = string.Empty;

    public int BatterPlayer = -1;
    public int PitcherPlayer = -1;

    public List<PlayerBase> BatterList = new List<PlayerBase>();
    public List<PlayerBase> PitcherList = new List<PlayerBase>();

    public TeamCreateManager() { }

    public void CreateCard()
    {
        // Emptied first so that calling CreateCard again rebuilds the lists instead of appending a
        // second copy of every player.
        BatterList.Clear();
        PitcherList.Clear();

        // Both table reads use the singleton instance's teamNo, so that field must be set before
        // calling.
        List<TeamCreatePlayerData> data = TeamCreatePlayerDefaultTBL.GetTeamNationData(Singleton<TeamCreateManager>.Inst.teamNo);

        TeamGroupData groupData = TeamGroupTBL.GetData(Singleton<TeamCreateManager>.Inst.teamNo);

        for (int i = 0; i < data.Count; i++)
        {
            PlayerBase playerBase = new PlayerBase(0, data[i].playeruID);

            // uniqueID mirrors playerID, so cards built here are identified by player ID alone,
            // which is what FindPlayerCard matches on.
            playerBase.uniqueID = playerBase.playerID;

            if (playerBase.isPitcher)
            {
                // teamLeague 1 selects the with-DH columns and any other value the without-DH
                // ones; table batting orders are one-based, so order 1 becomes index 0.
                playerBase.pitcherIndex = (groupData.teamLeague != 1) ? data[i].withoutDHBattingOrder-1 : data[i].withDHBattingOrder-1;
                PitcherList.Add(playerBase);
            }
            else
            {
                playerBase.batterPosition = (groupData.teamLeague != 1) ? (PlayerPosition)data[i].withoutDHPosition : (PlayerPosition)data[i].withDHPosition;
                playerBase.batterIndex = (groupData.teamLeague != 1) ? data[i].withoutDHBattingOrder - 1 : data[i].withDHBattingOrder - 1;
                BatterList.Add(playerBase);
            }
        }
    }

    public void ResetPlayer()
    {
        BatterPlayer = -1;
        PitcherPlayer = -1;
    }

    /// <summary>
    /// Batters are searched before pitchers and the first card with the ID wins; null when neither
    /// list holds it.
    /// </summary>
    public PlayerBase FindPlayerCard(int nPlayerID)
    {
        for (int i = 0; i < BatterList.Count; i++)
        {
            if (BatterList[i].playerID == nPlayerID)
                return BatterList[i];
        }

        for (int i = 0; i < PitcherList.Count; i++)
        {
            if (PitcherList[i].playerID == nPlayerID)
                return PitcherList[i];
        }

        return null;
    }
}
