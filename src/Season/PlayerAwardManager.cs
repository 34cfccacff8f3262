/*
 * Keeps the season's award list and fills it from rankings, holding one entry per award type and
 * ranking place. Position, best-player and MVP awards come from PlayerPosRanking at place 1;
 * record awards take up to three ranked players per statistic from PlayerRecRanking; the series
 * MVP comes from the winner's recordInfoPS through PlayerPosRanking.GetTeamMVP. Adding an entry
 * first removes any entry with the same type and place, so reapplying replaces rather than
 * duplicates. The gather methods filter the list by team and by contiguous ranges of
 * PlayerAwardType values.
 */
using System.Collections.Generic;
using UnitEnum;
using UnityEngine;

namespace Season {
public class PlayerAwardManager
{
    protected List<PlayerAwardInfo> lstPlayerAwards = null;

    public PlayerAwardManager()
    {
        // Starts empty with room for 64 entries; isValid stays false until an award is added.
        lstPlayerAwards = new List<PlayerAwardInfo>(64);
    }

    public bool isValid {
        get {
            return (0 < lstPlayerAwards.Count);
        }
    }

    public void Clear()
    {
        lstPlayerAwards.Clear();
    }

    /// <summary>
    /// Linear search returning the first entry matching both type and place, or null; place 1 is
    /// the only one position awards use.
    /// </summary>
    public PlayerAwardInfo GetPlayerAwardInfo(PlayerAwardType type, int ranking = 1)
    {
        for (int index = 0; index < lstPlayerAwards.Count; index++)
        {
            var info = lstPlayerAwards[index];

            if (info.type == type && info.ranking == ranking)
                return info;
        }

        return null;
    }

    /// <summary>
    /// Same effect as Clear.
    /// </summary>
    public void ClearPlayerAwards()
    {
        lstPlayerAwards.Clear();
    }

    public bool ApplyPlayerPosAwards(PlayerPosRanking rank, int userTeamID)
    {
        // Refreshed before the validity check every time, whereas ApplyPlayerRecAwards refreshes
        // only when the ranking is invalid.
        rank.RefreshPlayerPosRanking(false, false);

        if (rank.isValid == false)
        {
            Debug.LogError("[SEASON] player position awards is failed!");
            return false;
        }

        // With &= every award is still attempted after one fails, so a missing top player makes
        // the result false while the others are stored.
        bool bVal = true;

        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_P, rank.GetTopPlayer(PlayerPosition.P, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_C, rank.GetTopPlayer(PlayerPosition.C, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_1B, rank.GetTopPlayer(PlayerPosition.FB, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_2B, rank.GetTopPlayer(PlayerPosition.SB, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_3B, rank.GetTopPlayer(PlayerPosition.TB, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_SS, rank.GetTopPlayer(PlayerPosition.SS, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_LF, rank.GetTopPlayer(PlayerPosition.LF, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_CF, rank.GetTopPlayer(PlayerPosition.CF, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_RF, rank.GetTopPlayer(PlayerPosition.RF, userTeamID));
        bVal &= AddPlayerPosAward(PlayerAwardType.Golden_DH, rank.GetTopPlayer(PlayerPosition.DH, userTeamID));
        // These three use the GetTopPlayer overload taking userTeamID and a number instead of a
        // position.
        bVal &= AddPlayerPosAward(PlayerAwardType.Best_Pitcher, rank.GetTopPlayer(userTeamID, 1));
        bVal &= AddPlayerPosAward(PlayerAwardType.Best_Batter, rank.GetTopPlayer(userTeamID, 2));
        bVal &= AddPlayerPosAward(PlayerAwardType.Season_MVP, rank.GetTopPlayer(userTeamID, 0));

        return bVal;
    }

    private bool AddPlayerPosAward(PlayerAwardType type, PlayerPoint player)
    {
        if (player == null)
        {
            return false;
        }

        // Replacing the place-1 entry keeps a single winner per award, so reapplying after
        // rankings change swaps the old record for the new one.
        var info = GetPlayerAwardInfo(type, 1);
        if (info != null)
        {
            lstPlayerAwards.Remove(info);
        }

        lstPlayerAwards.Add(new PlayerAwardInfo(type, player.record, 1));

        return true;
    }

    public bool ApplyPlayerRecAwards(PlayerRecRanking rank, int userTeamID)
    {
        if (rank.isValid == false)
            rank.RefreshPlayerRecRanking(userTeamID, false);

        if (rank.isValid == false)
        {
            Debug.LogError("[SEASON] player record awards is failed!");
            return false;
        }

        bool bVal = true;

        // Each record award stores up to three places; fewer returned rankers store fewer entries.
        int rankerCount = 3;

        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_AVG, rank, PlayerRecord.B_AVG, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_Hits, rank, PlayerRecord.B_HIT, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_Homerun, rank, PlayerRecord.B_Homerun, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_Steal, rank, PlayerRecord.B_StealSuccess, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_RBI, rank, PlayerRecord.B_RBI, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_Runs, rank, PlayerRecord.B_Runs, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_OBP, rank, PlayerRecord.B_OBP, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Batter_SLG, rank, PlayerRecord.B_SLG, true, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Win, rank, PlayerRecord.P_Win, false, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Save, rank, PlayerRecord.P_Save, false, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Pitcher_WHIP, rank, PlayerRecord.P_WHIP, false, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Innings, rank, PlayerRecord.P_Inning, false, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Pitcher_SO, rank, PlayerRecord.P_PStrikeOut, false, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Pitcher_ERA, rank, PlayerRecord.P_ERA, false, rankerCount);
        bVal &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Hold, rank, PlayerRecord.P_Hold, false, rankerCount);

        return bVal;
    }

    private bool AddPlayerRecAwards(PlayerAwardType type, PlayerRecRanking rank, PlayerRecord recType, bool isBatter, int rankerCount)
    {
        // A null list fails this award; null entries inside it are skipped by AddPlayerRecAward
        // and do not change the result.
        var rankers = rank.GetTopPlayers(recType, isBatter, rankerCount);
        if (rankers == null)
            return false;

        for (int index = 0; index < rankers.Count; index++)
            AddPlayerRecAward(type, rankers[index], index + 1);

        return true;
    }

    private bool AddPlayerRecAward(PlayerAwardType type, TopRankerInfo ranker, int ranking)
    {
        if (ranker == null)
        {
            return false;
        }

        var info = GetPlayerAwardInfo(type, ranking);
        if (info != null)
        {
            lstPlayerAwards.Remove(info);
        }

        lstPlayerAwards.Add(new PlayerAwardInfo(type, ranker.record, ranking));

        return true;
    }

    public bool ApplyFinalSerisMVP(Team winner)
    {
        if (winner == null)
        {
            return false;
        }

        // The MVP is taken from winner.recordInfoPS and stored as the place-1 Series_MVP entry,
        // replacing any earlier one.
        var player = PlayerPosRanking.GetTeamMVP(winner.recordInfoPS);
        if (player == null)
        {
            return false;
        }

        return AddPlayerPosAward(PlayerAwardType.Series_MVP, player);
    }

    public bool GatherAwardPlayers(out List<PlayerAwardInfo> awardPlayers)
    {
        // Hands out the stored list itself, so changes the caller makes alter the stored awards.
        awardPlayers = lstPlayerAwards;

        return (0 < awardPlayers.Count);
    }

    public bool GatherAwardPlayersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers)
    {
        // Builds a new list on each call, so changing it leaves the stored awards untouched.
        awardPlayers = new List<PlayerAwardInfo>(30);

        foreach (var x in lstPlayerAwards)
        {
            if (x.teamID == teamID)
                awardPlayers.Add(x);
        }

        return (0 < awardPlayers.Count);
    }

    public bool GatherGoldenGloveOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers)
    {
        awardPlayers = new List<PlayerAwardInfo>(10);

        foreach (var x in lstPlayerAwards)
        {
            // Relies on Golden_P through Golden_DH being a contiguous range of PlayerAwardType
            // values; a type outside that range is not gathered.
            if ((int)PlayerAwardType.Golden_P <= (int)x.type && (int)x.type <= (int)PlayerAwardType.Golden_DH 
                && x.teamID == teamID)
            {
                awardPlayers.Add(x);
            }
        }

        return (0 < awardPlayers.Count);
    }

    public bool GatherAwardBattersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
    {
        awardPlayers = new List<PlayerAwardInfo>(24);

        foreach (var x in lstPlayerAwards)
        {
            // A ranking of 0 or less takes every place; a positive one keeps only that place, e.g.
            // 1 for leaders only.
            if (0 < ranking && ranking != x.ranking)
                continue;

            // Same range rule, covering Batter_AVG through Batter_SLG.
            if ((int)PlayerAwardType.Batter_AVG <= (int)x.type && (int)x.type <= (int)PlayerAwardType.Batter_SLG 
                && x.teamID == teamID)
            {
                awardPlayers.Add(x);
            }
        }

        return (0 < awardPlayers.Count);
    }

    public bool GatherAwardPitchersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
    {
        awardPlayers = new List<PlayerAwardInfo>(24);

        foreach (var x in lstPlayerAwards)
        {
            if (0 < ranking && ranking != x.ranking)
                continue;

            // Same range rule, covering Pitcher_Win through Pitcher_Hold.
            if ((int)PlayerAwardType.Pitcher_Win <= (int)x.type && (int)x.type <= (int)PlayerAwardType.Pitcher_Hold 
                && x.teamID == teamID)
            {
                awardPlayers.Add(x);
            }
        }

        return (0 < awardPlayers.Count);
    }
}
}
