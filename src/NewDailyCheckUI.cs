/*
 * Builds the new-daily attendance grid from a list of NewDailyGiftTBLData, using pooled
 * Element_Daily cells keyed by day. Apply rebuilds the cells. On a first open with days remaining
 * it sends a comeback-attendance update; otherwise it shows the stored checks through the
 * parameterless AdjustCheck. AdjustCheck(today) plays the effect on today's cell and sets
 * effectCheck, which blocks closing until that cell's animation calls EndCheckEffect.
 * EndCheckEffect then opens a reward dialog for the day.
 */
using System.Collections.Generic;

using UnityEngine;

using Manage;

public class NewDailyCheckUI : UIBase
{
    [SerializeField]
    private UIGrid grid_List = null;
    [SerializeField]
    private GameObject element_Daily = null;
    [SerializeField]
    private UIScrollView sv = null;
    [SerializeField]
    private UILabel label_OKTitle = null;
    [SerializeField]
    private UIButton btn_OK = null;
    [SerializeField]
    private UILabel label_Guide = null;

    public dgOnUIEventArg1 onClickElement = null;

    /// <summary>
    /// Maps day to cell. Keys are list position plus one, but lookups use data.nDay, so they match
    /// only when entries are in day order starting at 1.
    /// </summary>
    private Dictionary<int, GameObject> dailyObjList = null;

    /// <summary>
    /// True from AdjustCheck(today) until EndCheckEffect runs. While true, closing is blocked.
    /// </summary>
    private bool effectCheck = false;
    private GameObjectPool goPool_Daily = null;

    /// <summary>
    /// One-based day. EndCheckEffect uses it to index m_dailyList.
    /// </summary>
    private int loginCount = 0;

    private List<NewDailyGiftTBLData> m_dailyList { get; set; }
    public bool firstOpen { get; private set; }

    public override void Init()
    {
        base.Init();

        if (dailyObjList == null)
        {
            dailyObjList = new Dictionary<int, GameObject>();
        }

        if (null == goPool_Daily)
        {
            goPool_Daily = GameObjectPool.MakeComponent(this.gameObject, this.element_Daily, 30, 1);
        }

        UIUtil.SetLabel(this.label_Guide, 936016, CustomColor.Color_10);
        UIUtil.SetLabel(this.label_OKTitle, 900081);
    }

    /// <summary>
    /// Sets the dictionary to null. Init recreates it only when it is null, so Init must run before
    /// Apply is used again.
    /// </summary>
    public override void Clear()
    {
        this.dailyObjList.Clear();
        this.dailyObjList = null;

        base.Clear();
    }

    /// <summary>
    /// Always returns true, but closes only when no effect is playing.
    /// </summary>
    public override bool Shuts()
    {
        if (false == effectCheck)
        {
            OnClick_Close();
        }

        return true;
    }

    public void Apply(int nLoginCount, List<NewDailyGiftTBLData> listGift, int userCase, bool firstOpen = true, bool isPlayCheckEffect = true)
    {
        this.firstOpen = firstOpen;

        this.m_dailyList = listGift;
        this.loginCount = nLoginCount;

        this.Apply_GuideText(userCase);
        this.Apply_RewardList();
        
        // For example, with 7 entries: firstOpen true and nLoginCount 3 sends the update and shows
        // no checks here, while nLoginCount 7 goes to AdjustCheck() and shows each entry's
        // isCheck.
        if (firstOpen == true && nLoginCount < m_dailyList.Count)
        {
            Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK();
        }
        else
        {
            AdjustCheck();
        }
    }

    private void Apply_GuideText(int userCase)
    {
        if (userCase == 1)
        {
            UIUtil.SetLabel(this.label_Guide, 936016, CustomColor.Color_10);
        }
        else if (userCase == 2)
        {
            UIUtil.SetLabel(this.label_Guide, 936033, CustomColor.Color_10);
        }
    }

    /// <summary>
    /// Returns the old cells to the pool and empties the map. The scroll view stays disabled while
    /// cells are added, and the grid is repositioned at the end.
    /// </summary>
    private void Apply_RewardList()
    {
        if (null != this.goPool_Daily)
        {
            goPool_Daily.Remove(this.grid_List.gameObject);
        }
        this.dailyObjList.Clear();

        this.SetScrollViewState(false);

        for (int i = 0; i < m_dailyList.Count; i++)
        {
            NewDailyGiftTBLData giftData = m_dailyList[i];

            GameObject dailyObj = MakePoolElement(this.grid_List.gameObject, giftData);
            if (null != dailyObj)
            {
                Element_Daily element = dailyObj.GetComponent<Element_Daily>();
                element.day = i + 1;

                dailyObjList.Add(element.day, dailyObj);
            }
        }

        this.grid_List.repositionNow = true;

        this.SetScrollViewState(true);
    }

    void SetScrollViewState(bool state)
    {
        if (null != this.sv)
        {
            sv.enabled = state;
        }
    }

    GameObject MakePoolElement(GameObject grid, NewDailyGiftTBLData data)
    {
        GameObject elementDaily = goPool_Daily.AddChild(grid);
        if (null == elementDaily)
        {
            return null;
        }

        Element_Daily element = elementDaily.GetComponent<Element_Daily>();
        if (null != element)
        {
            element.Apply(data.nItemUID, data.nItemValue);

            element.ActiveCheck(false);
            element.ActiveCheck_Effect(false);

            element.endCheckAnimation = EndCheckEffect;

            UIUtil.SetLabel(element.label, string.Format(Utility.GetString(936023), data.nDay));
            // Every seventh day gets the alternate colours. For example, nDay 14 gives 14 % 7 ==
            // 0, so Color_07 and Color_20; nDay 10 gives Color_04 and Color_08.
            UIUtil.SetColor(element.label, data.nDay % 7 != 0 ? CustomColor.Color_04 : CustomColor.Color_07);
            UIUtil.SetColor(element.sprite, data.nDay % 7 != 0 ? CustomColor.Color_08 : CustomColor.Color_20);
        }

        return elementDaily;
    }

    /// <summary>
    /// For example, with today 3: cell 3 plays the effect, cells 1 and 2 show the check, and cells
    /// 4 and later are cleared. effectCheck becomes true even if no cell has today's number.
    /// </summary>
    public void AdjustCheck(int today)
    {
        loginCount = today;
        this.effectCheck = true;

        foreach (NewDailyGiftTBLData data in this.m_dailyList)
        {
            GameObject dailyObj = null;
            this.dailyObjList.TryGetValue(data.nDay, out dailyObj);
            if (null == dailyObj)
            {
                continue;
            }

            Element_Daily element = dailyObj.GetComponent<Element_Daily>();
            if (null == element)
            {
                continue;
            }

            if (element.day == today)
            {
                element.ActiveCheck_Effect(true);
            }
            else
            {
                element.ActiveCheck(element.day < today);
                element.ActiveCheck_Effect(false);
            }
        }
    }

    /// <summary>
    /// Uses the isCheck flags set by NewDailyCheckListData and leaves effectCheck unchanged.
    /// </summary>
    public void AdjustCheck()
    {
        foreach (NewDailyGiftTBLData data in this.m_dailyList)
        {
            GameObject dailyObj = null;
            this.dailyObjList.TryGetValue(data.nDay, out dailyObj);
            if (null == dailyObj)
            {
                continue;
            }

            Element_Daily element = dailyObj.GetComponent<Element_Daily>();
            if (null == element)
            {
                continue;
            }

            element.ActiveCheck(data.isCheck);
            element.ActiveCheck_Effect(false);
        }
    }

    /// <summary>
    /// Clears the block on closing, then skips the dialog if loginCount is negative or past the
    /// list. For example, loginCount 3 reads m_dailyList[2]. The dialog text depends on userCase 1
    /// or 2; any other value shows no dialog.
    /// </summary>
    void EndCheckEffect()
    {
        this.effectCheck = false;
        if (m_dailyList.Count < loginCount || loginCount < 0)
        {
            return;
        }

        NewDailyGiftTBLData data = m_dailyList[loginCount - 1];
        if (null == data)
        {
            return;
        }

        if (Singleton<UserBase>.Inst.newDailyData.userCase == 1)
        {
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.nItemUID, data.nItemValue, MsgType.Ok, null, NotiType.Notification, null, string.Format(Utility.GetString(936028), loginCount));
        }
        else if (Singleton<UserBase>.Inst.newDailyData.userCase == 2)
        {
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.nItemUID, data.nItemValue, MsgType.Ok, null, NotiType.Notification, null, string.Format(Utility.GetString(936029), loginCount));
        }
    }

    public bool ActiveEffectCheck()
    {
        return this.effectCheck;
    }

    /// <summary>
    /// Hides the page only when no check effect is playing.
    /// </summary>
    public void OnClick_Close()
    {
        if (false == this.effectCheck)
        {
            SetActive(false);
        }
    }
}
