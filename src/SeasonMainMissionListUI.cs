/*
 * Lists the season missions of one group in a pooled, scrollable grid and tracks which mission is
 * selected. Apply returns the previous rows to the pool and walks the whole mission table. It adds
 * a row for each mission of the requested group that the mission manager has info for. Row clicks
 * come back to OnClickSelectMission, which tells the listener and then moves the selection mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonMainMissionListUI : UIBase
{
    public dgOnUIEventArg1 onClickSeasonMission;

    [SerializeField] private UIScrollView   uiScrollView;
    [SerializeField] private UIGrid         uiGrid;
    [SerializeField] private UIBase         prefab_ListItem;
    private GameObjectPool pool_ListItem = null;

    /// <summary>
    /// These numbers are compared with each mission's group field in the table. They differ from
    /// SeasonMainMissionUI.TabType, which maps between the two.
    /// </summary>
    public enum MissionGroup
    {
        PitcherMission  =   1,
        BatterMission   =   2,
        TeamMission     =   3,
    }

    public override void Init()
    {
        base.Init();

        // The pool is built only on the first Init; a repeated Init keeps the same pool and its
        // rows.
        if (pool_ListItem == null)
        {
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 30, 5);
        }
    }
    
    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        // The grid is repositioned only when Remove reports that something was taken from it.
        if (pool_ListItem.Remove(uiGrid.gameObject))
        {
            uiGrid.Reposition();
        }
    }

    public void Apply(MissionGroup groupType, Season.MissionManager missionMgr)
    {
        ClearListItem();

        Dictionary<int, SeasonMissionData> missionDataMap = SeasonMissionTBL.GetDataList();
        // Rows appear in the order the table's dictionary yields its values.
        foreach(SeasonMissionData missionData in missionDataMap.Values)
        {
            if (missionData.group != (int)groupType)
            {
                continue;
            }

            Season.MissionInfo missionInfo = missionMgr.GetMissionInfo(missionData.uID);
            if (missionInfo == null)
            {
                continue;
            }

            AddItem(missionInfo);
        }

        RefreshScrollUI();
    }

    private void AddItem(Season.MissionInfo missionInfo)
    {
        GameObject obj = pool_ListItem.AddChild(uiGrid.gameObject);
        if (obj != null)
        {
            SeasonMissionListItem seasonMissionItemUI = obj.GetComponent<SeasonMissionListItem>();
            if (seasonMissionItemUI != null)
            {
                seasonMissionItemUI.Apply(missionInfo);
                seasonMissionItemUI.onClickSeasonMission = OnClickSelectMission;
            }
        }
    }
    
    private void RefreshScrollUI()
    {
        if (uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }
        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }
        // Scrolling is turned on only for more than five rows; five or fewer stay fixed at the
        // reset position.
        uiScrollView.enabled = uiGrid.transform.childCount > 5;
    }

    private void RefreshMissionItems(int selectedMissionID)
    {
        int childCnt = uiGrid.transform.childCount;
        for (int loop = 0; loop < childCnt; loop++)
        {
            bool selected = false;
            // Each grid child is expected to carry a SeasonMissionListItem.
            SeasonMissionListItem seasonMissionItemUI = uiGrid.GetChild(loop).GetComponent<SeasonMissionListItem>();
            if(seasonMissionItemUI.SEASON_MISSON_UID == selectedMissionID)
            {
                selected = true;
            }
            seasonMissionItemUI.RefreshSelectMark(selected);
        }
    }
    
    /// <summary>
    /// SeasonMainMissionUI also calls this to preselect a group's first mission. The listener is
    /// told before the marks move, so both row clicks and that preselection reach the reward panel.
    /// </summary>
    public void OnClickSelectMission(int missionID)
    {
        if(onClickSeasonMission != null)
            onClickSeasonMission(missionID);
        
        RefreshMissionItems(missionID);
    }
}
