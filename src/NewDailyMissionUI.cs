/*
 * Shows a row of stepped missions scrolled along x. NewDailyMissionUI.Apply takes the mission
 * table rows plus the current step, the rewards received, the maximum count and the clear count.
 * It returns the pooled rows, builds one NewDailyMissionListItemUI per row and scrolls so the
 * relevant step is in view. Each item derives its state (Current, Reward, Complete, Reservation,
 * Lock) by comparing its stage number with those counts, then uses the state to choose the lock
 * overlay, the single visible button and the title colors. Adjust re-evaluates every item after
 * the reward count changes. Move clicks jump through AppMove, and reward clicks send the comeback
 * mission reward request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Net;

public class NewDailyMissionListItemUI : UIBase
{
    public enum MissionState
    {
        Current,
        Reward,
        Complete,
        Reservation,
        Lock
    }

    [SerializeField]
    UISprite sprite_Title;
    [SerializeField]
    UILabel label_Title;
    [SerializeField]
    UILabel label_ClearCount;

    [SerializeField]
    UILabel label_Mission;

    [SerializeField]
    Unit.ItemUnitUI itemUI;

    [SerializeField]
    UnityEngine.GameObject goLockGroup;
    [SerializeField]
    UILabel label_Rock;
    [SerializeField]
    UISprite sprite_Arrow;

    [SerializeField]
    UIButton Btn_Complete;
    [SerializeField]
    UIButton Btn_Move;
    [SerializeField]
    UIButton Btn_GetReward;

    public dgOnUIEventArg2 onClickGetReward;
    public System.Action<object> onClickMove;

    public NewDailyMissionTBLData data { get; private set; }
    public int currMissionStep { get; private set; }
    public int rewardCnt { get; private set; }
    public int missionMaxCnt { get; private set; }

    // 미션 상태 값
    public MissionState missionState { get { return GetMissionState(); } }
    public int missionClearCount { get; private set; }

    public void Apply(NewDailyMissionTBLData data, int currMissionStep, int rewardCnt, int missionMaxCnt, int clearCount)
    {
        // A null row is ignored and the item keeps its previous contents.
        if (data == null) return;

        this.data = data;
        this.currMissionStep = currMissionStep;
        this.rewardCnt = rewardCnt;
        this.missionMaxCnt = missionMaxCnt;
        this.missionClearCount = clearCount;

        Apply_MissionState();
    }

    public void Adjust(int recvRewardCnt)
    {
        // Only the reward count changes; the step, maximum and clear count from the last Apply are
        // reused.
        Apply(data, currMissionStep, recvRewardCnt, missionMaxCnt, missionClearCount);
    }

    private ItemTBLData GetItemData(int itemUID)
    {
        return ItemTBL.GetData(itemUID);
    }

    void Apply_MissionState()
    {
        Apply_BtnState();
        Apply_Title();

        if (null != itemUI)
        {
            itemUI.SetToolTip(null, false);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
            // Shows this mission's reward item and count from the table row.
            itemUI.Apply(new ItemUnit(data.nReward_Item, data.nReward_Count), false);
        }

        UIUtil.SetLabel(label_Mission, data.szMission_Text, CustomColor.Color_10);

        // 화살표
        UIUtil.SetActive(sprite_Arrow, missionMaxCnt > data.nMission_Stage);
    }

    /// <summary>
    /// 버튼 세팅
    /// </summary>
    void Apply_BtnState()
    {
        // 버튼이 잠겨있는지
        UIUtil.SetActive(goLockGroup, missionState == MissionState.Lock || missionState == MissionState.Reservation);

        // 잠김 상태
        if (missionState == MissionState.Lock)
            UIUtil.SetLabel(label_Rock, 936037, null);
        
        // 예약 상태
        else if (missionState == MissionState.Reservation)
            UIUtil.SetLabel(label_Rock, 936038, null);
        
        // 완료, 이동, 보상 버튼 텍스트 셋팅
        UIUtil.SetButton(Btn_Complete, true, 936014, null);
        UIUtil.SetButton(Btn_Move, true, 936012, null);
        UIUtil.SetButton(Btn_GetReward, true, 936013, null);

        // 각 상태에 따른 버튼 Active 연산
        UIUtil.SetActive(Btn_Complete, missionState == MissionState.Complete);
        // Complete, Current and Reward each show exactly one of the three buttons. Lock and
        // Reservation show none and show the lock group instead.
        UIUtil.SetActive(Btn_Move, missionState == MissionState.Current);
        UIUtil.SetActive(Btn_GetReward, missionState == MissionState.Reward);
    }

    /// <summary>
    /// 타이틀 세팅
    /// </summary>
    void Apply_Title()
    {
        // Current and Reward rows use the highlight colors; every other state uses the muted ones.
        UIUtil.SetColor(sprite_Title, missionState == MissionState.Current || missionState == MissionState.Reward ? CustomColor.Color_20 : CustomColor.Color_09);
        UIUtil.SetLabel(label_Title, Manage.Utility.GetString(936010), missionState == MissionState.Current || missionState == MissionState.Reward ? CustomColor.Color_07 : CustomColor.Color_11);
        UIUtil.SetLabel(label_ClearCount, GetMissionStageText(), missionState == MissionState.Current || missionState == MissionState.Reward ? CustomColor.Color_13 : CustomColor.Color_11);
    }

    // 1/3 같은 텍스트 뽑기
    string GetMissionStageText()
    {
        // The stage and maximum fill the format string, for example stage 1 of 3.
        return string.Format(Manage.Utility.GetString(936011), data.nMission_Stage, missionMaxCnt);
    }

    // 각 미션의 상태값 계산
    MissionState GetMissionState()
    {
        // Example with step 2 and condition 5. With rewardCnt 1 and clear count 3, stage 1 is
        // Complete, stage 2 is Current (Reward once the clear count reaches 5) and stage 3 is
        // Lock. With rewardCnt 2, stage 2 is Complete, stage 3 is Reservation and stage 4 is Lock.
        // A current stage with rewardCnt above the step also ends as Lock.
        if (data.nMission_Stage == currMissionStep)
        {
            if (currMissionStep == rewardCnt)
                return MissionState.Complete;

            else if (rewardCnt < currMissionStep)
                return missionClearCount < data.nMission_Condition ? MissionState.Current : MissionState.Reward;
        }
        else
        {
            if (data.nMission_Stage < currMissionStep)
                return MissionState.Complete;

            else if (currMissionStep <= rewardCnt && data.nMission_Stage == currMissionStep + 1)
                return MissionState.Reservation;
        }

        return MissionState.Lock;
    }

    public void OnClickMove()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (data == null)
            return;

        // The parent screen sets this in MakePoolElement and receives the table row.
        if (onClickMove != null)
            onClickMove(data);
    }

    public void OnClickGetReward()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);        
        // The request carries no mission identifier.
        GProtocol.OnSend_R_COMEBACK_MISSION_REWARD(); 
    }
}

public class NewDailyMissionUI : UIBase
{
    List<NewDailyMissionTBLData> missionList { get; set; }
    /// <summary>
    /// Items created by Apply and revisited by Adjust; Clear sets it to null and Init recreates it.
    /// </summary>
    List<NewDailyMissionListItemUI> missionObjList = null;
    public int currMission { get; private set; }
    public int missionMaxCnt { get; private set; }
    public int missionClearCount { get; private set; }

    GameObjectPool goPool_NewDailyMission = null;

    [SerializeField]
    private UIGrid grid_List;
    [SerializeField]
    private UIScrollView sv;
    [SerializeField]
    private UnityEngine.GameObject element_NewDailyMission;
    [SerializeField]
    private UILabel label_Guide;
    [SerializeField]
    private UILabel label_OKTitle;

    public override void Init()
    {
        base.Init();

        // The list and the pool are created only once, so repeated Init calls reuse them.
        if (missionObjList == null) missionObjList = new List<NewDailyMissionListItemUI>();
        // 풀 생성
        if (null == goPool_NewDailyMission)
            goPool_NewDailyMission = GameObjectPool.MakeComponent(
                gameObject, element_NewDailyMission, 30, 1);

        UIUtil.SetLabel(label_OKTitle, 900081, null);
    }

    public override void Clear()
    {
        // After Clear, Init must run again before Apply or Adjust, since both use this list.
        missionObjList.Clear();
        missionObjList = null;

        base.Clear();
    }

    /// <summary>
    /// Returns true without running any close logic of its own.
    /// </summary>
    public override bool Shuts() { return true; }

    /// <summary>
    /// Pooled rows under the grid are returned to the pool before new ones are made for the list.
    /// </summary>
    public void Apply(List<NewDailyMissionTBLData> list, int currMission, int rewardCount, int maxCount, int clearCount, int userCase)
    {
        this.currMission = currMission;
        this.missionMaxCnt = maxCount;
        this.missionClearCount = clearCount;

        Apply_GuideText(userCase);
        
        // 기존에 적용돼있는 데이터 지움
        if (null != goPool_NewDailyMission)
            goPool_NewDailyMission.Remove(grid_List.gameObject);

        // 생성
        for (int idx = 0; idx < list.Count; idx++)
        {
            NewDailyMissionTBLData data = list[idx];

            NewDailyMissionListItemUI ui = MakePoolElement(grid_List.gameObject, data, currMission, rewardCount, maxCount, clearCount);
            if (null != ui)
            {
                missionObjList.Add(ui);
            }
        }

        // Asks the grid to lay out the newly added children.
        grid_List.repositionNow =true;

        if (null != sv)
        {
            sv.ResetPosition();

            // Shifts the content left by rewardCount cells, or one fewer when every reward is
            // taken, so the last cell stays in view. For example, with cellWidth 200 and max 5,
            // rewardCount 2 moves -400 and rewardCount 5 moves -800.
            if (maxCount == rewardCount)
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(rewardCount - 1), 0, 0));
            else
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(rewardCount), 0, 0));
        }
    }

    void Apply_GuideText(int userCase)
    {
        // Any userCase other than 1 or 2 leaves the guide label as it was.
        if (userCase == 1)
            UIUtil.SetLabel(label_Guide, 936016, CustomColor.Color_10);
        else if (userCase == 2)
            UIUtil.SetLabel(label_Guide, 936033, CustomColor.Color_10);
    }

    NewDailyMissionListItemUI MakePoolElement(GameObject grid, NewDailyMissionTBLData data, int currMission, int rewardCount, int maxCount, int clearCount)
    {
        // Returns null when the pool cannot supply an object, and Apply then skips that row.
        GameObject obj = goPool_NewDailyMission.AddChild(grid);
        if (null == obj)
        {
            return null;
        }

        NewDailyMissionListItemUI ui = obj.GetComponent<NewDailyMissionListItemUI>();
        if (null != ui)
        {
            // Move clicks are routed back to this screen's OnClickMove.
            ui.onClickMove          = OnClickMove;
            ui.Apply(data, currMission, rewardCount, maxCount, clearCount);
        }

        return ui;

    }

    /// <summary>
    /// Re-evaluates each item with the new reward count, then applies the same scroll rule as Apply
    /// using the stored maximum.
    /// </summary>
    public void Adjust(int missionStep, int recvRewardCnt)
    {
        foreach (var item in missionObjList)
        {
            item.Adjust(recvRewardCnt);
        }
        
        if (null != sv)
        {
            sv.ResetPosition();
            if (missionMaxCnt == recvRewardCnt)
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(recvRewardCnt - 1), 0, 0));
            else
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(recvRewardCnt), 0, 0));
        }
    }
    
    public void OnClickGetRewardBtn()
    {
        // Sends the same request as the item's reward button.
        GProtocol.OnSend_R_COMEBACK_MISSION_REWARD();
    }

    public void OnClickMove(object mission)
    {
        // Objects that are not mission rows give null and are ignored.
        NewDailyMissionTBLData data = mission as NewDailyMissionTBLData;

        if (data != null)
            AppMove.Action(data.link_Type, data.link_SubType);
    }
}
