/*
 * Shows the weekly home run ranking as a scrolling list. Init builds an item pool and fills the
 * four header labels. ApplyRankInfo clears the list, then adds one row per ranked user in list
 * order, numbered from 1, and turns scrolling off when fewer than six rows exist.
 */
using UnityEngine;

public class HomerunRankInfoUI : UIBase
{
    [SerializeField] Unit.StringUIs         stringUIs;
    [SerializeField] Unit.ScrollViewUI      uiScrollView;

    //-------------------------------------------------------
    //- Initialize
    //-------------------------------------------------------
    public override void Init()
    {
        base.Init();

        this.uiScrollView.MakeGameObjectPool(10, 5);
        this.SetTopBarInfo();
    }

    public override void Clear()
    {
        this.uiScrollView.RemoveAll();

        base.Clear();
    }

    private void SetTopBarInfo()
    {
        Unit.StringUIs.SetLabel( this.stringUIs, 0, 914003 );
        Unit.StringUIs.SetLabel( this.stringUIs, 1, 914004 );
        Unit.StringUIs.SetLabel( this.stringUIs, 2, 914005 );
        Unit.StringUIs.SetLabel( this.stringUIs, 3, 914006 );
    }

    //-------------------------------------------------------
    //- Public Methods..
    //-------------------------------------------------------
    public void ApplyRankInfo( HomerunManager hMgr )
    {
        // Clearing first means that a null rank info or a null user list leaves the view empty
        // rather than showing the previous rows.
        this.uiScrollView.RemoveAll();

        Homerun.RankListInfo info = hMgr.GetRankInfo();
        if(info == null)
        {
            return;
        }

        if(info.lstUserRank == null)
        {
            return;
        }

        int count = info.lstUserRank.Count;
        for(int i=0; i<count; i++)
        {
            this.AddItem( info.lstUserRank[i], (i+1) );
        }

        this.uiScrollView.ResetPosition();
        // Fewer than 6 grid children disables the scroll view, and 6 or more enables it; for
        // example, 5 users give a fixed list.
        this.uiScrollView.scrollView.enabled = (this.uiScrollView.grid.transform.childCount < 6) ? false : true;
    }

    // Item 추가..
    private void AddItem( Homerun.UserRankInfo info, int index )
    {
        HomerunRankListItem item = this.uiScrollView.AddItem<HomerunRankListItem>();
        if(null != item)
        {
            item.Apply(info, index);
            // The object name embeds rank and row as two-digit numbers; for example, rank 3 on row
            // 4 becomes HomerunRank_03_04.
            item.name = string.Format("HomerunRank_{0}_{1}", info.recordInfo.rank.ToString("00"), index.ToString("00"));
        }

        // Called after each added item, not once after the loop.
        this.uiScrollView.Reposition();
    }
}
