using System.Collections.Generic;
using UnityEngine;

namespace TeamDeck
{
	/// <summary>
	/// Team deck look-ups: which decks a roster's players satisfy, and the stats the decks of an
	/// IDs set add to players.
	/// </summary>
	public static class Utility
	{
		static public CardManager cardMgr
		{
			get { return Singleton<CardManager>.Inst; }
		}

		static public TeamDeckData FindTeamDeck(int uID)
		{
			return (0 < uID) ? TeamDeckTBL.GetData(uID) : null;
		}

		/// <summary>
		/// The table's decks that match info, each with playerCount and usableDeck set for the
		/// roster's players. False when none match.
		/// </summary>
		static public bool SearchTeamDeckEx(SearchInfo info, int rosterNo, out List<TeamDeckData> outData)
		{
			outData = new List<TeamDeckData>();
			List<PlayerBase> playerList = cardMgr.GetRosterPlayers(rosterNo);
			foreach (TeamDeckData data in TeamDeckTBL.GetDataList())
			{
				if (data.IsSatisfy(info) == false)
					continue;

				IsEnableAtLineup(data, playerList);
				outData.Add(data);
			}
			return 0 < outData.Count;
		}

		static public bool IsEnableAtPlayer(int uID, PlayerBase player)
		{
			TeamDeckData data = FindTeamDeck(uID);
			return data != null && player != null && data.deckTerms.IsSatisfy(new PlayerInfo(player));
		}

		/// <summary>
		/// Stores the count of players meeting the deck's terms; the deck is usable when that count
		/// reaches the terms' count.
		/// </summary>
		static public bool IsEnableAtLineup(TeamDeckData data, List<PlayerBase> playerList)
		{
			if (data == null)
				return false;

			int playerCount = 0;
			if (playerList != null)
			{
				foreach (PlayerBase player in playerList)
				{
					if (player != null && data.deckTerms.IsSatisfy(new PlayerInfo(player)))
						++playerCount;
				}
			}
			data.playerCount = playerCount;
			data.usableDeck = data.deckTerms.count <= playerCount;
			return data.usableDeck;
		}

		/// <summary>
		/// True when every deck set in teamDeckIDs is usable with the roster's players.
		/// </summary>
		static public bool IsEnableAtRoster(IDs teamDeckIDs, int rosterNo)
		{
			List<PlayerBase> playerList = cardMgr.GetRosterPlayers(rosterNo);
			if (playerList == null || playerList.Count <= 0)
			{
				Debug.LogErrorFormat("[TEAMDECK] lineup({0}) list error!", rosterNo.ToString());
				return false;
			}

			GroupType[] types = { GroupType.Year, GroupType.Team, GroupType.PlayerKind, GroupType.Enchant };
			foreach (GroupType type in types)
			{
				if (teamDeckIDs.IsValid(type) && IsEnableAtLineup(FindTeamDeck(teamDeckIDs[type]), playerList) == false)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Adds the stats of the team's decks to each of its players' deck stats.
		/// </summary>
		static public void ApplyTeamDeck(Match.TeamInfo team)
		{
			if (team == null || team.players == null)
				return;

			foreach (PlayerBase player in team.players)
			{
				if (player == null)
					continue;

				player.deckStatus.Reset();
				ApplyTeamDeck(team.teamDeckIDs, player.deckStatus);
			}
		}

		static public void ApplyTeamDeck(IDs teamDeckIDs, StatUnit addStat)
		{
			if (addStat == null)
				return;

			int[] stats = teamDeckIDs.GetTotalStatsArray();
			for (int i = 0; i < stats.Length; ++i)
			{
				if (stats[i] != 0)
					addStat.Add((PlayerAddStat)i, stats[i]);
			}
		}
	}
}
