/*
 * Fills the standings header labels once on Awake, using the same MLB and non-MLB split as the
 * scroll view version. Apply then rebuilds pooled rows under the grid, one per team, and resets
 * the scroll position.
 */
using UnityEngine;

public class SeasonTeamRankUI : MonoBehaviour 
{
	[SerializeField]
	UILabel[] label;

	[SerializeField]
	UIScrollView scrool;
	[SerializeField]
	UIGrid grid;
	[SerializeField]
	GameObjectPool pool;

	void Awake()
	{
		UIUtil.SetLabel( label[0], 900151 );
		UIUtil.SetLabel( label[1], 900152 );
		UIUtil.SetLabel( label[2], 900153 );
		UIUtil.SetLabel( label[3], 900154 );

		if( Config.isMLB )
		{
			UIUtil.SetLabel( label[4], 900156 );
			UIUtil.SetLabel( label[5], 900157 );
		}
		else
		{
			UIUtil.SetLabel( label[4], 900155 );
			UIUtil.SetLabel( label[5], 900156 );
			UIUtil.SetLabel( label[6], 900157 );
		}
	}

	public void Apply( Season.TeamRanking rank )
	{
		// Returns the previous rows to the pool before the new ranking is added. The grid is
		// repositioned once, after all rows exist.
		pool.Remove( grid.gameObject );
		for( int i=0 ; i < rank.teamRanks.Count ; i++ )
		{
			GameObject obj = pool.AddChild( grid.gameObject );

			SeasonTeamRankListItem teamitem = obj.GetComponent<SeasonTeamRankListItem>();
			teamitem.Apply( rank.teamRanks[i] );
		}
		scrool.ResetPosition();
		grid.Reposition();
	}
}
