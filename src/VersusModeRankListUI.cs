/*
 * Weekly ranking panel. Init writes fixed labels and builds, once, a pool of rank item objects
 * loaded from a UI resource. Apply sets the season label from the manager's seasonNo, fills the
 * user's own rank summary and rebuilds the list. Rebuilding returns pooled children under the
 * grid, adds one item per entry in userRankList, repositions the grid and resets the scroll view.
 */
using UnityEngine;

public class VersusModeRankListUI : UIBase
{
	[SerializeField]
	private UILabel				label_SeasonDesc;
	[SerializeField]
	private UIScrollView		uiScrollView;
	[SerializeField]
	private UIGrid				uiGrid;

	[SerializeField]
	private MyRankDescUI		uiMyRankDesc;

	/// <summary>
	/// Created only in Init, so ClearPool and Apply need Init to have run first.
	/// </summary>
	private GameObjectPool		goPool;

	public System.Action		onRankHistory;




	public override void	Init()
	{
		base.Init();

		SetStaticUI();

		if ( null == goPool )
		{
			goPool = GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc( "Versus/VersusModeWeeklyRankItemUI" ) ), 100, 100 );
		}
	}

	private void	SetStaticUI()
	{
		UIUtil.SetLabel( transform, "Label_MyCurrRankDesc", 913057, null );
		UIUtil.SetLabel( transform, "Label_MyPrevRankDesc", 913058, null );
	}

	private void	ClearPool()
	{
		goPool.Remove( uiGrid.gameObject );
	}

#region interface
	public void	Apply( VersusMode.SetInfo setInfo )
	{
		UIUtil.SetLabel( label_SeasonDesc, Manage.Utility.GetStringFormat( 913056, setInfo.versusMgr.seasonNo ), null );
		SetMyRankDesc( setInfo );
		SetRankerList( setInfo );
	}

	public void		OnRankHistory()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true );

		if ( null != onRankHistory )
		{
			onRankHistory();
		}
	}
#endregion
	
	private void	SetMyRankDesc( VersusMode.SetInfo setInfo )
	{
		if ( null != uiMyRankDesc )
		{
			uiMyRankDesc.Apply( setInfo.vsInfo );
		}
	}
	
	/// <summary>
	/// Items are returned to the pool before the rebuild, so repeated Apply calls do not stack old
	/// entries. The grid repositions after each item, and the scroll resets once at the end.
	/// </summary>
	private void	SetRankerList( VersusMode.SetInfo setInfo )
	{
		ClearPool();

		foreach ( Versus.UserRankInfo info in setInfo.vsInfo.rankerInfos.userRankList )
		{
			GameObject	goRankItem = goPool.AddChild( uiGrid.gameObject );

			if ( null != goRankItem )
			{
				VersusModeWeeklyRankItemUI	script = goRankItem.GetComponent<VersusModeWeeklyRankItemUI>();

				if ( null != script )
				{
					script.Apply( info );
				}
			}

			uiGrid.Reposition();
		}

		uiScrollView.ResetPosition();
	}
#region sub classes
	/// <summary>
	/// The shift is prevRank minus nowRank. Example: prev 10 and now 7 show 3 with the up arrow;
	/// prev 7 and now 10 show -3 with the down arrow; equal ranks show "-". The label and arrows
	/// appear only when both ranks are positive.
	/// </summary>
	[System.Serializable]
	public class MyRankDescUI
	{
		public UILabel		label_CurrRank;
		public UILabel		label_CurrRankPoint;
		public UILabel		label_PrevRank;
		public UILabel		label_CompareRank;
		public GameObject	goUpArrow;
		public GameObject	goDownArrow;

		public void		Apply( VersusInfo vsInfo )
		{
			SetRankNo( label_CurrRank, vsInfo.nowRank );
			UIUtil.SetLabel( label_CurrRankPoint, Manage.Utility.GetStringFormat( 913060, Manage.Utility.GetMoneyText( vsInfo.nowRankPoint ) ), null );
			SetRankNo( label_PrevRank, vsInfo.prevRank );

			bool	bRankEnable		= ( 0 < vsInfo.prevRank && 0 < vsInfo.nowRank );
			bool	bSameRank		= ( ( vsInfo.prevRank - vsInfo.nowRank ) == 0 );

			UIUtil.SetActive( label_CompareRank, bRankEnable );
			UIUtil.SetLabel( label_CompareRank, ( false == bSameRank )? ( Manage.Utility.GetMoneyText( vsInfo.prevRank - vsInfo.nowRank )) : "-", null );
			UIUtil.SetActive( goUpArrow, ( vsInfo.nowRank < vsInfo.prevRank && 0 < vsInfo.prevRank && bRankEnable ) );
			UIUtil.SetActive( goDownArrow, ( vsInfo.nowRank > vsInfo.prevRank && 0 < vsInfo.prevRank && bRankEnable ) );
		}

		private void	SetRankNo( UILabel uiLabel, int rankNo )
		{
			// A rank of 0 or less shows a fixed string instead of a number.
			string	label = ( 0 >= rankNo )? Manage.Utility.GetString( 912079 ) : Manage.Utility.GetStringFormat( 913059, Manage.Utility.GetMoneyText( rankNo ) );
			UIUtil.SetLabel( uiLabel, label, null );
		}
	}
#endregion
}
