/*
 * Builds the scrollable weekly reward list for a versus ranking kind. Init creates a pool of
 * reward row objects and sets the static header text. Apply returns any pooled rows, then fills
 * the grid in one of two ways. The class ranking pairs each reward with a class emblem. Every
 * other kind shows rank ranges, sorted by rank. Refresh shows the panel, lays it out again, and
 * asks each row to reposition its own grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Unit;

public class VersusHistoryRewardListUI : UIBase
{
	// ************************************************************
	// SerializeField
	// ************************************************************

	[SerializeField]
	private StringUIs stringUIs;				// バリューリスト
	[SerializeField]
	private UIScrollView svList;				// ステージ報酬スクロール
	[SerializeField]
	private UIGrid grid;						// ステージ報酬グリッド

	// ************************************************************
	// fields
	// ************************************************************

	/// <summary>
	/// オブジェクトプール.
	/// </summary>
	public GameObjectPool goPool
	{
		get;
		private set;
	} // goPool

	// ************************************************************
	// UIBase
	// ************************************************************
	
	public override void Init()
	{
		base.Init();

		// The pool is attached to this object and is built from the list item prefab; Apply and
		// ClearPool rely on it, so Init must run before either of them.
		goPool = GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc( "Versus/VersusRewardListItem" ) ), 30, 30 );
		InitializeUI();
	} // Init()

	public override void Clear()
	{
		base.Clear();
	} // Clear()

	private void InitializeUI()
	{
		StringUIs.SetLabel( stringUIs, ( int )TextType.interval, 912234 ); // 報酬獲得間隔
		StringUIs.SetLabel( stringUIs, ( int )TextType.reward, 912235 ); // 報酬
	}

	public void Apply( Versus.eRankKind kind, VersusInfo info, Versus.UserRankList lst )
	{
		// The rows from the previous kind are returned to the pool first, so switching tabs never
		// stacks old rows under new ones.
		ClearPool();
		if( kind == Versus.eRankKind.UserClass )
		{// クラス
			SetClassRewardList( info );
		}
		else
		{
			SetRewardList( kind, info );
		}
	}
	
	public void Refresh()
	{
		SetActive( true );
		grid.Reposition();
		svList.ResetPosition();
		RefreshItemList();
	}

	public void ClearPool()
	{
		// The grid is flagged for a relayout only when the pool actually removed children, which
		// avoids an extra reposition when the list was already empty.
		if( goPool.Remove( grid.gameObject ) )
		{
			grid.repositionNow = true;
		}
	} // ClearPool()

	private void SetRewardList( Versus.eRankKind kind, VersusInfo info )
	{
		List<VersusNewResultRewardData> lst = VersusNewWeeklyResultRewardTBL.GetDataList( info.modeType, kind );
        // Sorting ascending by rankMin puts the best rank ranges at the top. For example, a reward
        // for 1–1 comes before one for 2–10.
        lst.Sort( CompareByRank );

		for( int i = 0; i < lst.Count; i++ )
		{
			GameObject go = goPool.AddChild( grid.gameObject );

			if( null != go )
			{
				VersusHistoryRewardListItemUI ui = go.GetComponent<VersusHistoryRewardListItemUI>();

				if( null != ui )
				{
					ui.ApplyRank( lst[ i ].rankIcon );
					ui.ApplyReward( lst[ i ] );
					ui.SetRankInfo( lst[ i ].rankMin, lst[ i ].rankMax );
				}

				// The grid is repositioned after each added row, and the scroll view is reset once
				// after the loop, so the list starts at its top.
				grid.Reposition();
			}
		}

		svList.ResetPosition();
	}

	private void SetClassRewardList( VersusInfo info )
	{
		List<VersusNewResultRewardData> rewardList = VersusNewWeeklyResultRewardTBL.GetDataList( info.modeType, Versus.eRankKind.UserClass );
		// Rewards are sorted by descending rankMin and then paired by index with the class list
		// sorted by class number. That pairing assumes both tables line up in these orders, and
		// that pointList has at least as many entries as rewardList.
		rewardList.Sort( CompareByRewardNo );

		VersusUserGroupPointList pointList = VersusUserGroupPointTBL.GetDataList( info.modeType );
		pointList.SortByClassNo();
		

		for( int i = 0; i < rewardList.Count; i++ )
		{
			GameObject go = goPool.AddChild( grid.gameObject );

			if( null != go )
			{
				VersusHistoryRewardListItemUI ui = go.GetComponent<VersusHistoryRewardListItemUI>();

				if( null != ui )
				{
					ui.SetActiveMark( false );
					ui.ApplyReward( rewardList[ i ] );
					ui.ApplyClassIcon( pointList.lstData[ i ] );
				}
			}
		}
	}

	private void RefreshItemList()
	{
		// Walks the grid's children rather than the pool, so only rows currently parented under
		// the grid are refreshed.
		for( int i = 0; i < grid.transform.childCount; i++ )
		{
			VersusHistoryRewardListItemUI ui = grid.GetChild( i ).GetComponent<VersusHistoryRewardListItemUI>();

			if( null != ui && ui != null )
			{
				ui.RefreshUI();
			}
		}
	}

    /// <summary>
    /// Ascending order on rankMin. For example, rankMin 1 against rankMin 11 returns -1, so the
    /// rank-1 reward sorts first.
    /// </summary>
    private int CompareByRank( VersusNewResultRewardData left, VersusNewResultRewardData right )
    {
        if( left.rankMin < right.rankMin )
        {
            return -1;
        }

        if( left.rankMin > right.rankMin )
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// The same test with the signs swapped gives descending order. For example, rankMin 11 against
    /// rankMin 1 returns -1, so 11 sorts first.
    /// </summary>
    private int CompareByRewardNo( VersusNewResultRewardData left, VersusNewResultRewardData right )
    {
        if( left.rankMin < right.rankMin )
        {
            return 1;
        }

        if( left.rankMin > right.rankMin )
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Ascending order on classID, returning 0 when the two IDs are equal.
    /// </summary>
    private int CompareByClassNo( VersusUserGroupPointData left, VersusUserGroupPointData right )
    {
        if( left.classID > right.classID )
        {
            return 1;
        }

        if( left.classID < right.classID )
        {
            return -1;
        }

        return 0;
    }
}
