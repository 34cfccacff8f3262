/*
 * Popup showing a week's homerun result and its reward items. OpenDialog activates it through
 * MainUI and calls Apply, which fetches the weekly reward info from the homerun manager and fills
 * the title, rank, record and reward slots. Init must run first: it finds the box frame, creates
 * the scroll view pool, hides all slots and sets fixed labels. Closing by button or through Shuts
 * plays a sound and hides the box, and Clear drops the reward info and empties the scroll view.
 */
using UnityEngine;
using Manage;
using Utility = Manage.Utility;
using Unit;

public class HomerunWeeklyRewardBoxUI : UIBase
{
    //--------------------------------------------------------------------------------------------------------------------------------------
    private Homerun.WeeklyRewardInfo rewardInfo;

    //--------------------------------------------------------------------------------------------------------------------------------------
    [SerializeField] private StringUIs stringUIs;
    [SerializeField] private ScrollViewUI uiScrollView;
    /// <summary>
    /// Holds four slots, and SetRewardItemInfo shows one for each reward.
    /// </summary>
    [SerializeField] private ItemUnitUI[] uiItemSlot = new ItemUnitUI[4];
    [SerializeField] private UILabel label_Rank;
    [SerializeField] private UILabel label_Record;

    private SmallBoxBaseFrameUI uiBoxFrame;
    /// <summary>
    /// Read from the singleton on each access rather than stored.
    /// </summary>
    private HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        uiBoxFrame = this.gameObject.GetComponent<SmallBoxBaseFrameUI>();
        // Without a SmallBoxBaseFrameUI on this object, Init stops here and leaves the pool, slots
        // and fixed labels unset.
        if (uiBoxFrame == null)
        {
            return;
        }

        uiScrollView.MakeGameObjectPool(10, 5);


        for (int i = 0; i < uiItemSlot.Length; ++i)
        {
            uiItemSlot[i].SetActive(false);
        }

        SetDefaultUI();
    }

    public override void Clear()
    {
        if (rewardInfo != null)
        {
            rewardInfo = null;
        }

        uiScrollView.RemoveAll();
        base.Clear();
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public override bool Shuts()
    {
        // A system close goes through the same path as the close button, including its sound.
        OnClick_Close();
        return true;
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public void Apply()
    {
        if (rewardInfo != null)
        {
            // Cleared first so a failed fetch leaves no stale info; in that case the labels keep
            // their previous text and only an error is logged.
            rewardInfo = null;
        }

        rewardInfo = homerunMgr.GetWeeklyRewardInfo();
        if (rewardInfo != null)
        {
            SetTitle();
            SetResultInfo();
            SetRewardItemInfo();
        }
        else
        {
            Debug.LogError("HomerunWeeklyRewardBoxUI Apply Error");
        }
    }

    private void SetDefaultUI()
    {
        StringUIs.SetLabel(this.stringUIs, 0, 914034);
        StringUIs.SetLabel(this.stringUIs, 1, 914035);
        StringUIs.SetLabel(this.stringUIs, 2, 914036);
        StringUIs.SetLabel(this.stringUIs, 3, 914040);
        StringUIs.SetLabel(this.stringUIs, 4, 900951);
    }

    private void SetTitle()
    {
        // The title is a formatted string key filled with the week index.
        UIUtil.SetLabel(uiBoxFrame.Title, Utility.GetStringFormat(914033, rewardInfo.weeklyIndex));
    }

    private void SetResultInfo()
    {
        int rank = rewardInfo.resultRecordInfo.rank;
        // A rank or record of 0 shows "-" instead of a number; a rank of 3, for example, goes
        // through format key 900414 with 3.
        if(rank == 0)
        {
            UIUtil.SetLabel(label_Rank, "-");
        }
        else
        {
            UIUtil.SetLabel(label_Rank, Utility.GetStringFormat(900414, rank));
        }

        int record = rewardInfo.resultRecordInfo.value;
        if (record == 0)
        {
            UIUtil.SetLabel(label_Record, "-");
        }
        else
        {
            // Records go through GetMoneyText for display.
            UIUtil.SetLabel(label_Record, Utility.GetMoneyText(record));
        }

    }

    /// <summary>
    /// More than four rewards would index past uiItemSlot. Slots from earlier calls are turned off first.
    /// </summary>
    private void SetRewardItemInfo()
    {
        for (int i = 0; i < uiItemSlot.Length; ++i)
        {
            uiItemSlot[i].SetActive(false);
        }

        for(int i = 0; i < rewardInfo.rewardItemInfo.GetRewardItemCount(); ++i)
        {
            int itemID = rewardInfo.rewardItemInfo.lstRewardItem[i].itemID;
            int itemCount = rewardInfo.rewardItemInfo.lstRewardItem[i].itemCount;

            uiItemSlot[i].SetActive(true);
            SetItemIcon(uiItemSlot[i], itemID, itemCount);
        }

        uiScrollView.ResetPosition();
        // Scrolling is enabled only with more than four grid children, so 4 keeps the view fixed
        // and 5 lets it scroll.
        uiScrollView.scrollView.enabled = uiScrollView.grid.transform.childCount>4;
    }

    private void SetItemIcon(ItemUnitUI itemIcon, int itemID, int itemCount)
    {
        // The viewer and icon prefab are set before Apply so the item is drawn with them.
        itemIcon.SetViewer(new ItemUnitUI.Viewer(true, true));
        itemIcon.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
        itemIcon.Apply(new ItemUnit(itemID, itemCount));
    }
    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }

    public static HomerunWeeklyRewardBoxUI OpenDialog()
    {
        // Returns null when MainUI can't activate the box, and Apply is then skipped.
        HomerunWeeklyRewardBoxUI poUI = MainUI.ActiveUI<HomerunWeeklyRewardBoxUI>(UI.HomerunWeeklyRewardBox, new UIResc("Homerun/HomerunWeeklyRewardBox"));
        if (null != poUI)
        {
            poUI.Apply();
        }
        return poUI;
    }
}
