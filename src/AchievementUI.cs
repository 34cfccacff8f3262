/*
 * Shows achievements as a chain of tier lists. Picking an entry in one tier rebuilds every tier
 * after it, and picking an entry in the last tier opens the detail panel. The
 * ELEMENT_ACHIEVEMENT_TYPE value of a tier is used as the index into the Scroll, Grid and pool
 * arrays, so those arrays must follow the enum's order. The public Apply seeds the chain, and
 * Refresh redraws rows and counters after state changes. Callbacks supplied by the owner carry the
 * single and bulk reward requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class AchievementUI : UIBase
{
    #region Type
    public enum ScrollType
    {
        ultimatetheme,
        theme,
        article,
    }
    #endregion

    #region Value

    [SerializeField]
    UILabel[] label;
    [SerializeField]
    UILabel label_rewardablecount;
    [SerializeField]
    UILabel label_totalcount;

    [SerializeField]
    private UIScrollView[] Scroll;
    [SerializeField]
    private UIGrid[] Grid;
    [SerializeField]
    private GameObjectPool[] pool;
    [SerializeField]
    private AchievementDetailInfo detailInfo;
    #endregion

    #region Delegate
    Action AllRewardAction;
    #endregion


    #region Init
    public override void Init()
    {
        UIUtil.SetLabel(label[0], 952001);
        UIUtil.SetLabel(label[1], 951004);

        base.Init();
    }

    /// <summary>
    /// While the detail panel is open, a close request only hides the panel and returns true. The
    /// window itself stays open until the next request.
    /// </summary>
    public override bool Shuts()
    {
        if (null != detailInfo && true == detailInfo.gameObject.activeSelf)
        {
            UIUtil.SetActive(detailInfo.gameObject, false);
            return true;
        }

        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion



    #region Apply
    public void Apply(Action<int, int> rewardAction, Action allRewardAction)
    {
        detailInfo.rewardAction = rewardAction;
        AllRewardAction = allRewardAction;




        // Only the first entry of the manager's list is used. It seeds the Large tier, and the
        // private Apply then fills every tier after it.
        foreach (var item in Singleton<AchievementManager>.Inst.m_achieveList)
        {
            Apply(ELEMENT_ACHIEVEMENT_TYPE.Large, item.Value);
            break;
        }
    }

    public void Refresh()
    {
        for (int i = 0; i < Grid.Length; i++)
        {
            for (int j = 0; j < Grid[i].transform.childCount; j++)
            {
                Grid[i].transform.GetChild(j).GetComponent<AchievementItem>().Refresh();
            }
        }

        UIUtil.SetLabel(label_rewardablecount, Singleton<AchievementManager>.Inst.RewardableCount.ToString());
        UIUtil.SetLabel(label_totalcount, Utility.GetStringFormat(952008,
            (Singleton<AchievementManager>.Inst.CompelteCount.ToString() + " / " + Singleton<AchievementManager>.Inst.TotalCount.ToString())));


        detailInfo.Refresh();

        // Once the detail entry reports that everything is complete, the panel is hidden right
        // after its refresh.
        if (detailInfo.IsAllComplete() == true)
            detailInfo.Hide();
    }

    public void AllReceive()
    {
        AllRewardAction();
    }

    #endregion


    /// <summary>
    /// Rebuilds the list for type from the group that data belongs to. It then recurses into each
    /// following tier with the same data until it reaches Max, so one call refreshes this tier and
    /// every later one.
    /// </summary>
    void Apply(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
    {
        List<AchievementData> lst = null;
        // The group is looked up using the first two values of nMission_Group, and the manager
        // fills lst.
        Singleton<AchievementManager>.Inst.GetAchievementDataByGroup(type, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out lst);



        // 1. 풀에 Remove
        pool[(int)type].Remove(Grid[(int)type].gameObject);

        // 2. 리스트 개수 만큼 add
        for (int i = 0; i < lst.Count; i++)
        {
            GameObject obj = pool[(int)type].AddChild(Grid[(int)type].gameObject);
            obj.GetComponent<AchievementItem>().Apply(type, lst[i], onSelect);
            // Every new row is compared with data, so the entry that caused this rebuild shows as
            // selected.
            obj.GetComponent<AchievementItem>().Select(data);
        }

        // 3. scroll view, grid reposition
        Scroll[(int)type].ResetPosition();
        Grid[(int)type].Reposition();


        if (ELEMENT_ACHIEVEMENT_TYPE.Max > type + 1)
            Apply(type + 1, data);


        // This runs at each level of the recursion, so the detail panel is left hidden after any
        // rebuild.
        UIUtil.SetActive(detailInfo.gameObject, false);
    }


    void onSelect(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
    {
        for (int i = 0; i < Grid[(int)type].transform.childCount; i++)
        {
            Grid[(int)type].transform.GetChild(i).GetComponent<AchievementItem>().Select(data);
        }

        // Selecting an entry in any tier but the last rebuilds the following tiers, and that
        // rebuild also hides the detail panel. Only a selection in the last tier opens the detail
        // view for the chosen entry.
        if (ELEMENT_ACHIEVEMENT_TYPE.Max > type + 1)
            Apply(type + 1, data);
        else
            detailInfo.Apply(data);
    }
}
