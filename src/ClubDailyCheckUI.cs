/*
 * Draws club attendance progress as a slider with reward markers. The gift table is sorted by
 * personCount in ascending order. Init takes its last entry, the largest threshold, as the
 * slider's maximum, so Init must run before Apply. Apply sets the slider fill from the number of
 * members given. It then places each reward item and its count label along the slider background
 * in proportion to its threshold.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Unit;

public class ClubDailyCheckUI : UIBase
{
    [SerializeField]
    private UILabel label_ClubCheck;    //클럽 출석하기.

    [SerializeField]
    private UISlider uiSlider;        //슬라이더

    [SerializeField]
    private UILabel label_MemberCount;  //맴버 수 라벨   N/30

    [SerializeField]
    private UILabel label_Guide;    //안내사항

    [SerializeField]
    private ItemUnitUI[] itemUIs;       //인원을 달성하면 나오는 아이템들

    [SerializeField]
    private UILabel[] label_Count;  //각 인원 달성의 카운트

    /// <summary>
    /// The largest gift threshold, used as the denominator for both the fill fraction and the
    /// marker positions.
    /// </summary>
    private int maxMemberCnt; //인원 수

    /// <summary>
    /// Each access fetches the table again and sorts it, so every read in a loop repeats the sort.
    /// </summary>
    List<ClubAddDailyGiftData> giftList
    {
        get
        {
            return GetClubAddDailyGiftDataList();
        }
    }

    public override void Init()
    {
        base.Init();
        uiSlider.value = 0;
        // After the ascending sort, the last entry holds the largest threshold, so the list is
        // expected to have at least one entry.
        maxMemberCnt = giftList[giftList.Count - 1].personCount;
        UIUtil.SetLabel(label_MemberCount, string.Empty);
        UIUtil.SetLabel(label_Guide, Manage.Utility.GetString(970407));
        UIUtil.SetLabel(label_ClubCheck, Manage.Utility.GetString(970408));
        Init_Item();
    }

    void Init_Item()
    {
        if (itemUIs == null)
            return;

        for (int i = 0; i < itemUIs.Length; i++)
        {
            itemUIs[i].SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUIs[i].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
            itemUIs[i].SetViewer(new ItemUnitUI.Viewer(true, false, 0));
        }
    }

    public void Apply(List<int> memberList)
    {
        if (memberList == null)
            return;

        // The fill fraction is members divided by the largest threshold. For example, 12 members
        // with a maximum of 30 give 0.4.
        uiSlider.value = (float)memberList.Count / maxMemberCnt;
        UIUtil.SetLabel(label_MemberCount, string.Format(Manage.Utility.GetString(970404), memberList.Count));
        Apply_Item();
    }

    void Apply_Item()
    {
        if (giftList == null)
            return;

        // t advances in step with i, so item UI i shows gift i. The gift list and label_Count are
        // expected to be at least as long as itemUIs.
        var t = 0;
        for(int i=0; i < itemUIs.Length; i++)
        {
            UIUtil.SetLabel(label_Count[i], string.Format(Manage.Utility.GetString(970404), giftList[t].personCount));
            itemUIs[i].Apply(new ItemUnit(giftList[t].rewardItem, giftList[t].rewardItemCount));
            SetPosition(giftList[t].personCount, label_Count[i].gameObject);
            SetPosition(giftList[t].personCount, itemUIs[i].gameObject);
            t++;
        }
    }

    /// <summary>
    /// The new position keeps the current y and sets z to 0. With a background 600 wide, a
    /// threshold of 15 and a maximum of 30, the marker sits 300 to the right of the slider's x.
    /// </summary>
    void SetPosition(int personPoint, GameObject go)
    {
        //백그라운드 위의 인원수별 포지션 계산
        //인원수 / 맥시멈인원 * 슬라이더 값 ( 슬라이더의 원하는 위치까지의 값을 구한다 )
        float pos = uiSlider.backgroundWidget.width * (personPoint / (float)maxMemberCnt);
        
        //각 포지션 
        go.transform.localPosition = new Vector3(uiSlider.transform.localPosition.x + pos, go.transform.localPosition.y);
    }

    List<ClubAddDailyGiftData> GetClubAddDailyGiftDataList()
    {
        List<ClubAddDailyGiftData> dailyList = ClubAddDailyGiftTBL.GetGiftDataList();
        if (dailyList != null)
        {
            dailyList.Sort(CompareMemberCount);
            return dailyList;
        }
        return null;
    }

    /// <summary>
    /// Sorts ascending by personCount; equal counts compare as 0.
    /// </summary>
    int CompareMemberCount(ClubAddDailyGiftData a, ClubAddDailyGiftData b)
    {
        if (a.personCount < b.personCount)
        {
            return -1;
        }
        else if (a.personCount > b.personCount)
        {
            return 1;
        }
        return 0;
    }
}
