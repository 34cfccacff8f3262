/*
 * Shows seven stats side by side for two players, a destination and a source, and colors each
 * value and its background to show which one is higher. The outer Apply picks the seven batter or
 * pitcher stats and hands one to each row in order. Each row reads that stat from both players and
 * treats a missing player as zero.
 */
using System;
using UnityEngine;

public class TeamManagePlayerStatCompareUI : UIBase
{
	[Serializable]
	public class StatCompareUI
	{
		public PlayerAddStat	statType;
		public UILabel			label_DestStat;
		public UISprite			sprite_DestBG;
		public UILabel			label_SrcStat;
		public UISprite			sprite_SrcBG;
		public UILabel			label_StatName;
		
		public void Apply( PlayerBase destPlayer, PlayerBase srcPlayer)
		{
			ResetUI();
			
			// Both stats start at zero, so a null player shows a dash and a neutral background.
			int destStat = 0;
			int srcStat = 0;
			if( destPlayer != null)
				destStat = destPlayer.GetStat(statType);
			if( srcPlayer != null)
				srcStat = srcPlayer.GetStat(statType);
			
			UIUtil.SetLabel( label_DestStat, GetStatLabel( destStat), GetColorStatLabel( destStat));
			UIUtil.SetLabel( label_SrcStat, GetStatLabel( srcStat), GetColorStatLabel( srcStat));
			UIUtil.SetLabel(  label_StatName, Manage.Utility.GetAddStatName( statType));
			UIUtil.SetColor(  sprite_DestBG, GetColorStatBG( destStat, srcStat));
			// The arguments are swapped so that each side is judged against the other.
			UIUtil.SetColor(  sprite_SrcBG, GetColorStatBG( srcStat, destStat));
		}
		/// <summary>
		/// Stores the stat type on the row before drawing, so a later two-argument Apply reuses it.
		/// </summary>
		public void Apply( PlayerAddStat stat, PlayerBase destPlayer, PlayerBase srcPlayer)
		{
			statType = stat;
			Apply( destPlayer, srcPlayer);
		}

		/// <summary>
		/// Zero or negative values show as a dash instead of a number.
		/// </summary>
		private string GetStatLabel( int myStat)
		{
			if( 0 < myStat)
				return myStat.ToString();
			else
				return "-";
		}

		private UIColor GetColorStatLabel( int myStat)
		{
			if( 0 < myStat)
				return CustomColor.Color_07;
			else
				return CustomColor.Color_09;
		}

		private UIColor GetColorStatBG( int myStat, int compareStat)
		{
			// Values are compared only when both are positive. For example, 60 against 75 gives
			// Color_19 on the 60 side and Color_14 on the 75 side. Equal values, or any value of
			// zero or below, give Color_08.
			if( 0 < myStat && 0 < compareStat)	
			{
				if( myStat < compareStat)
					return CustomColor.Color_19;
				else if( compareStat < myStat)
					return CustomColor.Color_14;
			}
			return CustomColor.Color_08;
		}
		
		private void ResetUI()
		{
			UIUtil.SetLabel(  label_DestStat, "-",  CustomColor.Color_09);
			UIUtil.SetLabel(  label_SrcStat, "-",  CustomColor.Color_09);
			UIUtil.SetColor(  sprite_DestBG,  CustomColor.Color_08);
			UIUtil.SetColor(  sprite_SrcBG,  CustomColor.Color_08);
		}
	}

	/// <summary>
	/// Rows are filled in order from index 0, so the array needs at least seven entries or the
	/// seventh Apply goes past its end and throws.
	/// </summary>
	[SerializeField] private StatCompareUI[]	uiStatCompare;
	
	public void Apply( PlayerBase destPlayer, PlayerBase srcPlayer, bool bPitcher)
	{
		if( uiStatCompare != null)
		{
			int i = 0;
			if( !bPitcher)
			{
				uiStatCompare[i++].Apply( PlayerAddStat.B_LContact, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.B_RContact, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.B_Power, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.B_Eye, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.B_Speed, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.B_Defense, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.B_Throw, destPlayer, srcPlayer);
			}
			else
			{
				uiStatCompare[i++].Apply( PlayerAddStat.P_Control, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.P_Movement, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.P_Power, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.P_Speed, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.P_Stamina, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.P_Spirits, destPlayer, srcPlayer);
				uiStatCompare[i++].Apply( PlayerAddStat.P_Recovery, destPlayer, srcPlayer);			
			}
		}
	}
}
