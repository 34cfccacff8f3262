/*
 * Shows one season mission's reward item and the players who have achieved it. Apply sets the item
 * slot and the empty-list text for the mission's group, hides both notice groups and returns the
 * old rows to the pool. It then shows either the empty notice or one pooled row per achieving
 * player. Group 3, the team group in SeasonMainMissionListUI.MissionGroup, gets its own empty text
 * and a team notice above the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonMainMissionRewardUI : UIBase
{
    [SerializeField] private Unit.ItemUnitUX uxItemSlot;
    [SerializeField] private UIScrollView   uiScrollView;
    [SerializeField] private UIGrid         uiGrid;
    [SerializeField] private UIBase         prefab_ListItem;
    
    [SerializeField] private GameObject     achievePlayerEmptyGroup;
    [SerializeField] private UILabel        label_PlayerEmptyDesc;
    [SerializeField] private GameObject     achieveTeamNotiGroup;
    [SerializeField] private UILabel        label_TeamNotiDesc;

    private GameObjectPool pool_ListItem = null;

    public override void Init()
    {
        base.Init();

        if (pool_ListItem == null)
        {
            // Built only once; repeated Init calls reuse the pool.
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 10, 10);
        }

        // The slot is set up with the AppResc.uiItemUnit64R resource and the shared ItemToolTip
        // instance.
        uxItemSlot.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);

        SetDefaultUI();
    }
    
    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_TeamNotiDesc, 911207);

        UIUtil.SetActive(achieveTeamNotiGroup, false);
        UIUtil.SetActive(achievePlayerEmptyGroup, false);
    }

    private void ClearListItem()
    {
        if (pool_ListItem.Remove(uiGrid.gameObject))
        {
            uiGrid.Reposition();
        }
    }

    public void Apply(Season.MissionInfo info)
    {
        SetMissionRewardInfo(info.data.reward);

        // The empty text is chosen before the player count is known, so it is already in place if
        // the list turns out empty.
        SetMissionAchievePlayerEmptyDesc(info.data.group);

        UIUtil.SetActive(achievePlayerEmptyGroup, false); // false로 초기화
        UIUtil.SetActive(achieveTeamNotiGroup, false);    // false로 초기화

        ClearListItem();

        int missionAchieveUserCount = info.players.Count;
        // With no achievers, the old rows are already gone and RefreshScrollUI is skipped, so the
        // scroll view keeps the state the previous mission left.
        if (missionAchieveUserCount == 0)
        {
            UIUtil.SetActive(achievePlayerEmptyGroup, true);
        }
        else
        {
            // The team notice shows only when the team mission has at least one achiever.
            if (info.data.group == 3)
            {
                UIUtil.SetActive(achieveTeamNotiGroup, true);
            }

            for (int loop = 0; loop < missionAchieveUserCount; loop++)
            {
                AddItem(info.players[loop]);
            }

            RefreshScrollUI();
        }
    }

    private void AddItem(PlayerBase player)
    {
        GameObject obj = pool_ListItem.AddChild(uiGrid.gameObject);
        if (obj != null)
        {
            SeasonMissionAchievePlayerListItem seasonMissionItemUI = obj.GetComponent<SeasonMissionAchievePlayerListItem>();
            if (seasonMissionItemUI != null)
            {
                seasonMissionItemUI.Apply(player);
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
        // Scrolling turns on only above four rows, one fewer than the mission list allows.
        uiScrollView.enabled = uiGrid.transform.childCount > 4;
    }

    private void SetMissionRewardInfo(ItemUnit itemInfo)
    {
        uxItemSlot.Apply(itemInfo, true);
    }

    private void SetMissionAchievePlayerEmptyDesc(int missionGroup)
    {
        // 911083 is used for every group except 3, which gets 911082.
        int desc = 911083;
        if (missionGroup == 3)
        {
            desc = 911082;
        }

        UIUtil.SetLabel(label_PlayerEmptyDesc, desc);
    }
}
