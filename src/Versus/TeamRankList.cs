/*
 * Gathers team rank entries for one mode, then sorts them with TeamRankInfo.Compare and assigns
 * ranks by win rate.
 */
using System;
using System.Collections.Generic;


namespace Versus
{
	//===============================================================================
	#region // Class : TeamRankList
	public class TeamRankList
	{
		public eModeType modeType { get; private set; }
		public List<TeamRankInfo> teamRankList { get; private set; }

		public TeamRankList(eModeType mType, int capacity = 10)
		{
			this.modeType= mType;
			this.teamRankList = new List<TeamRankInfo>(capacity);
		}

		public void AddTeamRankInfo(TeamRankInfo rankInfo)
		{
			this.teamRankList.Add(rankInfo);
		}

		/// <summary>
		/// Adjacent equal win rates share the rank of the first of them, and the next rank skips
		/// ahead. After sorting, rates 0.7, 0.5, 0.5, 0.3 give ranks 1, 2, 2, 4. Returns false for
		/// an empty list.
		/// </summary>
		public bool ApplyTeamRanking()
		{
			if( 0 >= this.teamRankList.Count ) return false;

			this.teamRankList.Sort(TeamRankInfo.Compare);

			int curIdx = 0,
				staticRank = 0;
			float prevV = -1f;

			foreach( TeamRankInfo item in this.teamRankList )
			{
				curIdx++;

				if( prevV != item.winRate )
				{
					staticRank = curIdx;
					prevV = item.winRate;
				}

				item.ranking = staticRank;
			}

			return true;
		}
	}
	#endregion
} // namespace Versus
