/*
 * Lists club missions under two tabs, daily and weekly, filling a pooled grid with ClubMissionItem
 * rows. The receive-all button is enabled when any row can be claimed. clubMissionType holds the
 * current tab; the toggles change it and call Refresh, which empties the pool and grid before
 * Apply rebuilds the list, notice and tab titles. A row click is turned into a list of one uID and
 * passed to callbacks set by the owning scene, as are move and receive-all requests. A shop-close
 * event also triggers Refresh while the registration made in Init stands.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class ClubMissionUI : UIBase
{
    [SerializeField]
    UILabel label_UserMission;
    [SerializeField]
    UILabel label_ClubMission;
    [SerializeField]
    UILabel label_Notice;

    [SerializeField]
    UIButton button_AllRecieve;
    [SerializeField]
    UIToggle toggle_User;
    [SerializeField]
    UIToggle toggle_Club;

    [SerializeField]
    UIScrollView uiScrollView;
    [SerializeField]
    UIGrid uiGrid;
    [SerializeField]
    GameObject goPrefab;

    GameObjectPool goPool;
    /// <summary>
    /// Starts at Max, so nothing is listed before Init picks Daily. Apply and SetNotice ignore any
    /// type other than Daily and Weekly.
    /// </summary>
    Club.Mission.ClubMissionType clubMissionType = Club.Mission.ClubMissionType.Max;

    public System.Action<List<int>>                 onClickReward_Daily     { get; set; }
    public System.Action<List<int>>                 onClickReward_Weekly    { get; set; }
    public System.Action<int, int>                  onClickMove             { get; set; }
    public System.Action<Club.Mission.ClubMissionType>     onClickRecieveAll;

    ClubManager clubMgr
    {
        get { return Singleton<ClubManager>.Inst; }
    }

    public override void Init()
    {
        base.Init();

        clubMissionType = Club.Mission.ClubMissionType.Daily;

        SetStatic();

        // The pool is created once and reused across later Init calls.
        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
        }

        // Registered under the key "ClubMission", and Clear removes it.
        RefreshUI.Register("ClubMission", RefreshType.Shop_Close, Refresh);
    }

    private void SetStatic()
    {
        UIUtil.SetButton(button_AllRecieve, true, 951004);
    }

    public override void Clear()
    {
        base.Clear();

        RefreshUI.Remove("ClubMission");
    }

    /// <summary>
    /// Only the current tab's list is drawn, but SetTitie recomputes both tab titles from both
    /// lists every time.
    /// </summary>
    public void Apply()
    {
        switch (clubMissionType)
        {
        case Club.Mission.ClubMissionType.Daily:
            SetList_Daily(clubMgr.mission.GetMissionList(clubMissionType));
            break;
        case Club.Mission.ClubMissionType.Weekly:
            SetList_Weekly(clubMgr.mission.GetMissionList(clubMissionType));
            break;
        default:
            break;
        }

        SetNotice();
        SetTitie();
    }

    public void Refresh()
    {
        ClearPool();
        ClearGrid();
        Apply();
    }

    /// <summary>
    /// When the pool reports that it removed rows from the grid, the grid is flagged to reposition.
    /// </summary>
    private void ClearPool()
    {
        if (null != goPool && goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }
    }

    private void SetList_Daily(List<Club.IMission> lst)
    {
        if (null == lst)
            return;

        // The grid is emptied here as well, so a list can be filled without a prior Refresh.
        ClearGrid();

        // The button starts disabled and is enabled as soon as one listed mission is in the Reward
        // state. It stays off when nothing can be claimed.
        if (null != button_AllRecieve)
            UIUtil.SetButtonEnable(button_AllRecieve, false);

        for (int i = 0; i < lst.Count; ++i)
        {
            Club.MissionDailyData data = lst[i] as Club.MissionDailyData;
            // An entry that is not daily data ends the fill at that point: later entries are not
            // added and the scroll position is not reset.
            if (null == data)
                return;

            AddItem_Daily(data);

            if (Club.MissionState.Reward == data.state)
            {
                UIUtil.SetButtonEnable(button_AllRecieve, true);
            }

            if (null != uiGrid)
            {
                uiGrid.Reposition();
            }
        }

        if (null != uiScrollView)
        {
            uiScrollView.ResetPosition();
        }
    }

    private void AddItem_Daily(Club.MissionDailyData data)
    {
        GameObject goItem = goPool.AddChild(uiGrid.gameObject);
        if (null != goItem)
        {
            ClubMissionItem item = goItem.GetComponent<ClubMissionItem>();
            if (null != item)
            {
                // A pooled row is initialised again each time it is reused, before its new data
                // and callbacks are set.
                item.Init();
                item.Apply(data);

                item.onClickRecieve = OnClickRecieve_Daily;
                item.onClickMove    = OnClickMove;
            }
        }
    }

    private void SetList_Weekly(List<Club.IMission> lst)
    {
        if (null == lst)
            return;

        ClearGrid();

        if (null != button_AllRecieve)
            UIUtil.SetButtonEnable(button_AllRecieve, false);

        for (int i = 0; i < lst.Count; ++i)
        {
            Club.MissionWeeklyData data = lst[i] as Club.MissionWeeklyData;
            if (null == data)
                return;

            AddItem_Weekly(data);

            if (Club.MissionState.Reward == data.state)
            {
                UIUtil.SetButtonEnable(button_AllRecieve, true);
            }

            if (null != uiGrid)
            {
                uiGrid.Reposition();
            }
        }

        if (null != uiScrollView)
        {
            uiScrollView.ResetPosition();
        }
    }

    private void AddItem_Weekly(Club.MissionWeeklyData data)
    {
        GameObject goItem = goPool.AddChild(uiGrid.gameObject);
        if (null != goItem)
        {
            ClubMissionItem item = goItem.GetComponent<ClubMissionItem>();
            if (null != item)
            {
                item.Init();
                item.Apply(data);

                item.onClickRecieve = OnClickRecieve_Weekly;
                item.onClickMove    = OnClickMove;
            }
        }
    }

    /// <summary>
    /// Each remaining row is detached from the grid and handed back to the pool, and then the grid
    /// and scroll view are reset.
    /// </summary>
    private void ClearGrid()
    {
        List<Transform> lstChilds = uiGrid.GetChildList();
        foreach (Transform child in lstChilds)
        {
            if (null != child)
            {
                uiGrid.RemoveChild(child);
                goPool.Delete(child.gameObject);
            }
        }

        uiGrid.repositionNow = true;
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
    }

    #region Toggle
    public void OnClickUserToggle()
    {
        clubMissionType = Club.Mission.ClubMissionType.Daily;
        Refresh();
    }

    public void OnClickClubToggle()
    {
        clubMissionType = Club.Mission.ClubMissionType.Weekly;
        Refresh();
    }
    #endregion

    #region Button
    private void SetNotice()
    {
        // The value -1 means there is no notice for the current type, and the label then keeps its
        // previous text.
        int id = -1;
        switch (clubMissionType)
        {
        case Club.Mission.ClubMissionType.Daily:
            id = 951010;
            break;
        case Club.Mission.ClubMissionType.Weekly:
            id = 951011;
            break;
        default:
            break;
        }

        if (0 < id)
        {
            UIUtil.SetLabel(label_Notice, id);
        }
    }

    private void SetTitie()
    {
        UIUtil.SetLabel(label_UserMission, Utility.GetString(970232) + GetCountString(clubMgr.mission.GetMissionList(Club.Mission.ClubMissionType.Daily)));
        UIUtil.SetLabel(label_ClubMission, Utility.GetString(970233) + GetCountString(clubMgr.mission.GetMissionList(Club.Mission.ClubMissionType.Weekly)));
    }

    /// <summary>
    /// Counts every mission that is not in the Doing state, so 5 missions with 2 still Doing give
    /// "(3/5)".
    /// </summary>
    private string GetCountString(List<Club.IMission> lst)
    {
        int total   = lst.Count;
        int count   = 0;

        for (int i = 0; i < total; ++i)
        {
            if (Club.MissionState.Doing != lst[i].state)
            {
                ++count;
            }
        }

        return string.Format("({0}/{1})", count, total);
    }

    #endregion

    #region Button_Event
    /// <summary>
    /// A single claim is sent as a one-element list, the same shape the receive-all path sends.
    /// </summary>
    private void OnClickRecieve_Daily(int uID)
    {
        if (null != onClickReward_Daily)
        {
            List<int> uIDs = new List<int>();
            uIDs.Add(uID);
            onClickReward_Daily(uIDs);
        }
    }

    private void OnClickRecieve_Weekly(int uID)
    {
        if (null != onClickReward_Weekly)
        {
            List<int> uIDs = new List<int>();
            uIDs.Add(uID);
            onClickReward_Weekly(uIDs);
        }
    }

    private void OnClickMove(int scene, int subScene)
    {
        if (null != onClickMove)
        {
            onClickMove(scene, subScene);
        }
    }

    private List<int> GetClearReward(List<Club.IMission> lst)
    {
        if (null == lst)
            return null;

        List<int> targetList = new List<int>();
        for (int i = 0; i < lst.Count; ++i)
        {
            Club.IMission data = lst[i];
            if (null == data)
                continue;

            if (Club.MissionState.Reward == data.state)
            {
                targetList.Add(data.uID);
            }
        }

        if (0 >= targetList.Count)
            return null;

        return targetList;
    }

    /// <summary>
    /// Plays the sound and then passes only the current tab's type. The owner works out which
    /// missions to claim.
    /// </summary>
    public void OnClickAllRecieve()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickRecieveAll)
        {
            onClickRecieveAll(clubMissionType);
        }
    }
    #endregion

    #region Sound
    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    #endregion
}
