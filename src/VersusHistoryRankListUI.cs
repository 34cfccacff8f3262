/*
 * Renders a scrollable ranking list for one rank kind using pooled row objects. Apply sets the
 * column headers, returns all rows to the pool, and then builds new rows. For most kinds it builds
 * them from the given user rank entries and flags the row whose ranking equals the player's team
 * rank. For UserClass it builds one row per class from a static table. Lineup clicks on rows and
 * the two header buttons are forwarded outward through onLineupView and onChangeReward.
 */
using System;
using UnityEngine;

/// <summary>
/// 랭크 리스트
/// </summary>
public class VersusHistoryRankListUI : UIBase
{
    //----------------------------------------------------------------
    public Action<int, byte> onLineupView { get; set; }
    /// <summary>
    /// Invoked with false for the rank-info button and true for the reward-info button.
    /// </summary>
    public dgOnChangeReward onChangeReward { get; set; }

    //----------------------------------------------------------------

    [SerializeField] UILabel label_TitleRank = null;
    [SerializeField] UILabel label_TitleTeamName = null;
    [SerializeField] UILabel label_TitleRecord = null;
    [SerializeField] UILabel label_TitleClass = null;
    [SerializeField] UIScrollView svList = null;
    [SerializeField] UIGrid grid = null;

    //================================================================
    // Ref

    public GameObjectPool goPool { get; private set; }

    //================================================================

    public override void Init()
    {
        base.Init();

        // The pool is built from the row prefab with 30 and 30 as its sizing arguments. Init must
        // run before Apply, because ClearPool uses goPool.
        goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("Versus/VersusRankListItem")), 30, 30);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Versus.eRankKind kind, VersusInfo info, Versus.UserRankList lst)
    {
        SetListTitle(kind);

        // Rows from the previous Apply are returned to the pool first, so switching kinds does not
        // stack lists.
        ClearPool();

        if (kind == Versus.eRankKind.UserClass)
        {
            SetClassList(info, lst);
            return;
        }

        SetRankList(info, lst);
    }

    public void Refresh()
    {
        SetActive(true);

        grid.Reposition();
        svList.ResetPosition();
    }

    public void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
        {
            // The grid is only marked for repositioning when the pool reports that it removed
            // children.
            grid.repositionNow = true;
        }
    }

    private void SetRankList(VersusInfo info, Versus.UserRankList lst)
    {
        for (int i = 0; i < lst.userRankList.Count; ++i)
        {
            // A row is flagged by rank value. For example, if nowMyTeamRank is 12, the row ranked
            // 12 is marked, and every row that shares that rank would be marked too.
            bool isMyInfo = (info.rateInfo.nowMyTeamRank == lst.userRankList[i].ranking ? true : false);

            GameObject go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                VersusRankListItemUI ui = go.GetComponent<VersusRankListItemUI>();
                if (null != ui)
                {
                    ui.Apply(lst.userRankList[i], isMyInfo);

                    // Plain assignment replaces any handler left on a reused pooled row, so clicks
                    // never fire twice.
                    ui.onLineupView = OnClickLineupView;
                }
                grid.Reposition();
            }
        }

        // The scroll view is reset once, after all rows have been placed.
        svList.ResetPosition();
    }

    private void SetClassList(VersusInfo info, Versus.UserRankList lst)
    {
        // Rows come from the table for lst.modeType; the user entries in lst are not read in this
        // path.
        VersusUserGroupPointList list = VersusUserGroupPointTBL.GetDataList(lst.modeType);
        // Sorted before rows are built, so row order follows this sort.
        list.SortByClassNo();

        for (int i = 0; i < list.lstCount; ++i)
        {
            GameObject go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                VersusRankListItemUI ui = go.GetComponent<VersusRankListItemUI>();
                if (null != ui)
                {
                    // Class rows are never highlighted and get no lineup handler.
                    ui.Apply(list.lstData[i], false);
                }
                grid.Reposition();
            }
        }
        svList.ResetPosition();
    }

    /// <summary>
    /// Orders by ascending classID, returning -1, 1 or 0 for equal IDs.
    /// </summary>
    private int CompareByClassNo(VersusUserGroupPointData left, VersusUserGroupPointData right)
    {
        if (left.classID < right.classID)
            return -1;
        else if (left.classID > right.classID)
            return 1;
        return 0;
    }

    private void SetListTitle(Versus.eRankKind kind)
    {
        switch (kind)
        {
            case Versus.eRankKind.UserRank: SetTitle(900151, 912037, 912039); break;
            // Class mode shows the class column in place of the team-name column.
            case Versus.eRankKind.UserClass: SetTitleForClass(912027, 913010, 912039); break;
            case Versus.eRankKind.MaxSuccessive: SetTitle(900151, 912037, 912028); break;
            case Versus.eRankKind.HomeRun: SetTitle(900151, 912037, 912096); break;
            case Versus.eRankKind.StrikeOut: SetTitle(900151, 912037, 912087); break;
        }
    }

    private void SetTitle(int rankID, int teamNameID, int recordID)
    {
        SetActiveTitleClass(false);
        UIUtil.SetLabel(label_TitleRank, rankID);
        UIUtil.SetLabel(label_TitleTeamName, teamNameID);
        UIUtil.SetLabel(label_TitleRecord, recordID);
    }

    private void SetTitleForClass(int rankID, int classNameID, int recordID)
    {
        SetActiveTitleClass(true);
        UIUtil.SetLabel(label_TitleRank, rankID);
        UIUtil.SetLabel(label_TitleClass, classNameID);
        UIUtil.SetLabel(label_TitleRecord, recordID);
    }

    /// <summary>
    /// Swaps which of the two middle header labels is visible.
    /// </summary>
    private void SetActiveTitleClass(bool isClass)
    {
        UIUtil.SetActive(label_TitleClass, isClass);
        UIUtil.SetActive(label_TitleTeamName, !isClass);
    }

    //----------------------------------------------------------------

    //Event
    public void OnClickRankInfo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onChangeReward != null)
            onChangeReward(false);
    }

    public void OnClickRewardInfo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onChangeReward != null)
            onChangeReward(true);
    }

    private void OnClickLineupView(int nUserKey, byte btUserDevision)
    {
        // The confirm sound plays before the click is forwarded.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onLineupView != null)
        {
            onLineupView(nUserKey, btUserDevision);
        }
    }
    //----------------------------------------------------------------
}
