/*
 * Collects the rewards of a versus result: goal results, each with a reward item, and rewards
 * tagged by Type. GetRewadItems filters the tagged rewards by one Type. GetTotalRewardItem merges
 * every valid goal and tagged reward into one list, summing counts per item ID.
 */
using System;
using System.Collections.Generic;

namespace Versus
{
	//===============================================================================
	#region // Class : RewardInfo
	public class RewardInfo
	{
		#region // Enum : RankType
		public enum Type
		{
			PlayCount,
			PointRank,
			SuccessiveRank,
			HomeRunRank,
			StrikeOutRank,
		}
		#endregion


		#region // Class : GoalResult
		public class GoalResult
		{
			public int goalID;

			public int userValue;

			public bool isSuccess;

			public ItemUnit rewardItem;

			/// <summary>
			/// Builds a new GoalInfo from the current fields on every access.
			/// </summary>
			public GoalInfo goalInfo	{ get { return new GoalInfo(this.goalID, this.userValue, this.isSuccess); } }
		}
		#endregion

		public class RewardItemEx
		{
			public RewardInfo.Type type { get; private set; }

			public ItemUnit item;

			/// <summary>
			/// Defers to the wrapped ItemUnit. Both list getters skip invalid items.
			/// </summary>
			public bool isValid	{ get { return item.isValid; } }

			public RewardItemEx(RewardInfo.Type rType, int iID, int iCount)
			{
				this.item = new ItemUnit(iID, iCount);
				this.type = rType;
			}
		}

		public List<GoalResult> goldResults = new List<GoalResult>();

		public List<RewardItemEx> rewardItems = new List<RewardItemEx>();

		public static eRankKind GetRankKind(RewardInfo.Type type)
		{
			switch( type )
			{
			case RewardInfo.Type.PlayCount:		return eRankKind.UserClass;

			case RewardInfo.Type.PointRank:		return eRankKind.UserRank;

			case RewardInfo.Type.SuccessiveRank:	return eRankKind.MaxSuccessive;

			case RewardInfo.Type.HomeRunRank:	return eRankKind.HomeRun;

			case RewardInfo.Type.StrikeOutRank:	return eRankKind.StrikeOut;

			// Any value outside the five named types maps to eRankKind.Max.
			default: return eRankKind.Max;
			}
		}

		public List<ItemUnit> GetRewadItems(RewardInfo.Type type)
		{
			List<ItemUnit> rewards = new List<ItemUnit>(5);

			foreach( RewardItemEx rewardItem in this.rewardItems )
			{
				if( null != rewardItem && rewardItem.isValid && rewardItem.type == type)
					rewards.Add(rewardItem.item);
			}

			return rewards;
		}

		/// <summary>
		/// Goal rewards are merged before tagged rewards, so an ID found in both keeps the list
		/// position of the goal reward.
		/// </summary>
		public List<ItemUnit> GetTotalRewardItem()
		{
			List<ItemUnit> result = new List<ItemUnit>(8);

			foreach( GoalResult goalResult in this.goldResults )
			{
				if( null != goalResult && goalResult.rewardItem.isValid )
					AddRewardItem(goalResult.rewardItem, ref result);
			}

			foreach( RewardItemEx item in this.rewardItems )
			{
				if( null != item && item.isValid )
					AddRewardItem(item.item, ref result);
			}

			return result;
		}

		#region // cumulate

		/// <summary>
		/// Linear merge by itemID. A copy of the first ItemUnit added for an ID is kept in the list
		/// and has later counts added to it through AddCount.
		/// </summary>
		private void AddRewardItem(ItemUnit reward, ref List<ItemUnit> rewards)
		{
			for( int i=0; i<rewards.Count; ++i )
			{
				ItemUnit item = rewards[i];

				if( item.itemID == reward.itemID )
				{
					item.AddCount(reward.itemCount);
					// Writing the updated copy back keeps the summed count. Two rewards with the
					// same ID and counts 3 and 2 end as one entry of 5.
					rewards[i] = item;
					return;
				}
			}

			rewards.Add(reward);
		}

		#endregion
	}
	#endregion
} // namespace Versus
