/*
 * Works out which synergies a roster's lineup satisfies and which PlayerInfo entries are in a
 * lineup. The roster-number overloads fetch players from CardManager, and for an empty roster they
 * log an error and return false. The lineup versions count the players that satisfy a synergy and
 * write that count and the usable flag back onto the SynergyData itself. ApplySynergy adds nothing
 * beyond a null check to IsEnableAtLineup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Synergy
{
    public static class Utility
    {
        static public RosterManager rosterMgr
        {
            get { return Singleton<RosterManager>.Inst; }
        }

        static public CardManager cardMgr
        {
            get { return Singleton<CardManager>.Inst; }
        }

        /// <summary>
        /// IDs of 0 or below return null without a table lookup, and the ID overloads pass that on
        /// as a failing synergy.
        /// </summary>
        static public SynergyData FindSynergy(int uID)
        {
            return (0 < uID) ? PlayerSynergyTBL.GetData(uID) : null;
        }

        /// <summary>
        /// Returns the table's synergy list after refreshing each entry's playerCount and
        /// usableSynergy for this roster; callers read the results from the entries, not from the
        /// return value of IsEnableAtLineup. With an empty roster, the entries keep their earlier
        /// values.
        /// </summary>
        static public List<SynergyData> GetApplySynergyList(int rosterNo)
        {
            List<SynergyData> synergíList = PlayerSynergyTBL.GetDataList();
            if (synergíList != null && 0 < synergíList.Count)
            {
                List<PlayerBase> playerList = cardMgr.GetRosterPlayers(rosterNo);
                foreach (SynergyData synergy in synergíList)
                {
                    if (playerList != null && 0 < playerList.Count)
                    {
                        Utility.IsEnableAtLineup(synergy, playerList);
                    }
                }
            }
            return synergíList;
        }

        static public bool IsEnableAtRoster(int uID, int rosterNo)
        {
            return IsEnableAtRoster(FindSynergy(uID), rosterNo);
        }

        static public bool IsEnableAtRoster(SynergyData synergy, int rosterNo)
        {
            List<PlayerBase> playerList = cardMgr.GetRosterPlayers(rosterNo);
            if (playerList.Count <= 0)
            {
                Debug.LogErrorFormat("[TEAMDECK] lineup({0}) list error!", rosterNo.ToString());
                return false;
            }

            return Utility.IsEnableAtLineup(synergy, playerList);
        }

        /// <summary>
        /// A null synergy or a null player counts as satisfied; the result is false only when
        /// IsSatisfy rejects the player.
        /// </summary>
        static public bool IsEnableAtPlayer(SynergyData synergy, PlayerBase player)
        {
            if (synergy != null && player != null)
            {
                if (synergy.IsSatisfy(player) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example: with lstCount 3 and four of five players satisfying the synergy, playerCount
        /// becomes 4 and usableSynergy becomes true. A null synergy returns false and writes
        /// nothing.
        /// </summary>
        static public bool IsEnableAtLineup(SynergyData synergy, List<PlayerBase> playerList)
        {
            int playerCount = 0;
            if (synergy != null)
            {
                foreach (PlayerBase player in playerList)
                {
                    if (IsEnableAtPlayer(synergy, player))
                    {
                        ++playerCount;
                    }
                }
            }
            if (synergy == null)
                return false;
            synergy.playerCount = playerCount;
            synergy.usableSynergy = (synergy.lstCount <= playerCount) ? true : false;
            return synergy.usableSynergy;
        }

        static public bool ApplySynergy(int uID, int roster)
        {
            return ApplySynergy(FindSynergy(uID), roster);
        }

        static public bool ApplySynergy(SynergyData synergy, int roster)
        {
            if (synergy == null)
                return false;

            List<PlayerBase> playerList = cardMgr.GetRosterPlayers(roster);
            if (playerList.Count <= 0)
            {
                Debug.LogErrorFormat("[TEAMDECK] lineup({0}) list error!", roster.ToString());
                return false;
            }
            return Utility.ApplySynergy(synergy, playerList);
        }

        static public bool ApplySynergy(SynergyData synergy, List<PlayerBase> playerList)
        {
            if (synergy == null)
                return false;

            return Utility.IsEnableAtLineup(synergy, playerList);
        }

        static public bool ApplyPlayerInfoByRoster(List<PlayerInfo> lstInfo, int rosterNo)
        {
            List<PlayerBase> playerList = cardMgr.GetRosterPlayers(rosterNo);
            if (playerList.Count <= 0)
            {
                Debug.LogErrorFormat("[Synergy] lineup({0}) list error!", rosterNo.ToString());
                return false;
            }
            return ApplyPlayerInfoByLineup(lstInfo, playerList);
        }

        /// <summary>
        /// Returns false for a null or empty info list and true otherwise, whatever each entry's
        /// lineup result is.
        /// </summary>
        static public bool ApplyPlayerInfoByLineup(List<PlayerInfo> lstInfo, List<PlayerBase> playerList)
        {
            if (lstInfo == null || lstInfo.Count <= 0)
                return false;

            foreach (PlayerInfo pInfo in lstInfo)
            {
                ApplyPlayerInfoByLineup(pInfo, playerList);
            }
            return true;
        }

        /// <summary>
        /// Clears isLineup first, then sets it when any lineup player has the same playerID, so a
        /// null or empty list leaves it false.
        /// </summary>
        static public bool ApplyPlayerInfoByLineup(PlayerInfo pInfo, List<PlayerBase> playerList)
        {
            if (pInfo == null)
                return false;

            pInfo.isLineup = false;
            if (playerList != null && 0 < playerList.Count)
            {
                foreach (PlayerBase player in playerList)
                {
                    if (pInfo.playerID == player.playerID)
                    {
                        pInfo.isLineup = true;
                        break;
                    }
                }
            }

            return pInfo.isLineup;
        }
    }
}
