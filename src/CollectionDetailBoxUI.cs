/*
 * Shows a popup with the details of one collection: its reward item, a progress gauge, the series
 * title and logo, and a scrollable list of its cards. Open activates the popup and calls Apply.
 * Apply stores the data and the reward callback and sends an auction base-price request for keys
 * built from that collection, but it draws nothing itself. Drawing happens in RefreshUIs, which
 * Init registers under the "CollectionDetailBox" key and which the static Refresh also reaches.
 * RefreshUIs passes the same CollectionData to the nested TitleGroup, ItemGroup and SliderGroup,
 * then rebuilds the card list. Clear removes the registration that Init made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionDetailBoxUI : UIBase
{
    #region Group

    [SerializeField]
    private ItemGroup group_item;

    [SerializeField]
    private SliderGroup group_Slider;

    [SerializeField]
    private TitleGroup group_Title;

    [SerializeField]
    private Unit.ScrollViewUI unit_ScrollView;


    [SerializeField]
    private BoxBaseFrameUI baseFrameUI;

    [SerializeField]
    private UILabel[] label;

    [SerializeField]
    private UISlider slider_value;

    [SerializeField]
    private UILabel label_value;

    [SerializeField]
    private UILabel label_maxValue;

    [SerializeField]
    private UILabel label_curValue;

    [SerializeField]
    private UILabel label_desc;

    [SerializeField]
    private UILabel label_state;

    [SerializeField]
    private Unit.ItemUnitUI itemUI;

    [SerializeField]
    private UIButtonEx button_reward;

    [SerializeField]
    private GameObject complete;

    [SerializeField]
    private UIScrollView Scroll;

    [SerializeField]
    private UIGrid Grid;

    [SerializeField]
    private GameObjectPool pool;

	#endregion

    #region Variable

    /// <summary>
    /// Callback given to Open and Apply; OnReward invokes it with the stored collection's UniqueID.
    /// </summary>
    private Action<int> rewardAction;

    /// <summary>
    /// Collection from the last Apply; each RefreshUIs reads every group and the card list from
    /// this field.
    /// </summary>
    private CollectionData data;

    #endregion

    #region Function

    /// <summary>
    /// Applies the data only when MainUI.ActiveUI returns an instance, so callers can get null back
    /// with nothing applied.
    /// </summary>
    public static CollectionDetailBoxUI Open(CollectionData data, Action<int> rewardAction)
    {
        var ui = MainUI.ActiveUI<CollectionDetailBoxUI>(UI.CollectionDetailBoxUI, new UIResc("Mission/CollectionDetailBoxUI"), true, false);

        if (ui != null)
        {
            ui.Apply(data, rewardAction);
        }

        return ui;
    }

    /// <summary>
    /// Redraws an existing popup without needing a reference to it, but only when an instance comes
    /// back and its GameObject is active; a hidden popup keeps its old contents until it is shown
    /// and refreshed again.
    /// </summary>
    public static void Refresh()
    {
        var ui = MainUI.ActiveUI<CollectionDetailBoxUI>(UI.CollectionDetailBoxUI, new UIResc("Mission/CollectionDetailBoxUI"), false);

        if (null != ui && ui.gameObject.activeSelf)
        {
            ui.RefreshUIs();
        }
    }

    #endregion

    /// <summary>
    /// Sets three fixed labels by index, so the inspector array must hold at least three entries.
    /// </summary>
    void Awake()
    {
        UIUtil.SetLabel(label[0], 953002);
        UIUtil.SetLabel(label[1], 951005);
        UIUtil.SetLabel(label[2], 951007);
    }

    /// <summary>
    /// RefreshUIs is registered here with RefreshType.Auction_Price rather than called from Apply,
    /// so the popup draws through that registered refresh.
    /// </summary>
    public override void Init()
    {
        base.Init();

        unit_ScrollView.Init();

        RefreshUI.Register("CollectionDetailBox", RefreshType.Auction_Price, RefreshUIs);
    }

    /// <summary>
    /// Removes the same key that Init registered before base cleanup runs.
    /// </summary>
    public override void Clear()
    {
        RefreshUI.Remove("CollectionDetailBox");

        base.Clear();
    }

    /// <summary>
    /// Closing always goes through OnClose (cancel sound, then deactivate) and reports that the
    /// close was handled.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    /// <summary>
    /// Stores the data first because MakeKeyList reads it; the price request is the only work done
    /// here.
    /// </summary>
    public void Apply(CollectionData _data, Action<int> _rewardAction)
    {
        data = _data;
        rewardAction = _rewardAction;

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_BASEPRICE_EX(PlayerPriceManager.MakeKeyList(data));
    }

    /// <summary>
    /// Each nested group is skipped when it is not assigned in the inspector.
    /// </summary>
    public void RefreshUIs()
    {
        UIUtil.SetLabel(baseFrameUI.Title, 953014);

        if (group_item != null)
        {
            group_item.Apply(data);
        }

        if (group_Slider != null)
        {                       
            group_Slider.Apply(data);                       
        }

        if (group_Title != null)
        {
            group_Title.Apply(data);
        }

        if (null != unit_ScrollView)
        {
            // Emptying the scroll view first means repeated refreshes rebuild the list instead of
            // appending duplicate cards.
            unit_ScrollView.RemoveAll();

            // A null collection or a null card list leaves the scroll view empty after RemoveAll.
            List<CollectionListItemData> lst_dat = data == null ? null : data.GetCardInfo();

            if (lst_dat != null)
            {
                for (int i = 0; i < lst_dat.Count; i++)
                {
                    var item = unit_ScrollView.AddItem<CollectionDetailCardItem>(); //카드 
                    // A failed AddItem skips only that card; the loop continues with the rest.
                    if (null == item)
                        continue;

                    // Builds a card from the entry's UID, enchant value and experience; IsActive
                    // is then passed as the card item's bHaveCard flag, which controls dimming and
                    // the band.
                    var info = PlayerFactory.BuildNewCard(lst_dat[i].CardUID, lst_dat[i].CardEnchantValue, lst_dat[i].CardExp);
                    // Init must come before Apply because Init creates the DualCardItem that Apply
                    // fills; without it Apply skips the card image.
                    item.Init();
                    item.Apply(info, lst_dat[i].IsActive);
                }
            }
        }
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the OK sound and hands the collection ID to the callback; the popup itself stays open.
    /// </summary>
    public void OnReward()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        rewardAction.Invoke(data.UniqueID);
    }

    /// <summary>
    /// Fills the series name and a logo; when no team data exists for the series group, it falls
    /// back to a fixed emblem name.
    /// </summary>
    [Serializable]
    public class TitleGroup
    {
        [SerializeField]
        private UILabel label_Title;

        [SerializeField]
        private UITexture texture_Logo;

        public void Apply(CollectionData data)
        {
            CollectionSeriesData Info = data == null ? null : data.GetBasicInfo();

            if (null != label_Title)
            {
                UIUtil.SetLabel(label_Title, Info.NameEx);
            }

            if (null != texture_Logo)
            {
                // A null series yields team number -1 for the lookup below.
                int nTeamNo = Info == null ? -1 : Info.Group;
                TeamListData teamData = Manage.Utility.GetTeamListData(Manage.Utility.GetTeamIDFromTeamNO(nTeamNo));
                if (teamData != null)
                {
                    // Group 31 with no team data gets the AL emblem; any other group without team
                    // data gets an emblem chosen by the project flags, checked in the order KBO,
                    // CPBL, then NL.
                    UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture(teamData.teamLogo_Temp02));
                }
                else if (nTeamNo == 31)
                {
                    UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("AL_256x256"));
                }
                else
                {
                    if (Config.isKBO)
                        UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("KBO_256x256"));
                    else
                    if (Config.isCPBL)
                        UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("CPBL_256x256_PrimaryMarks"));
                    else
                        UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("NL_256x256"));
                }

            }

        }

    }

    /// <summary>
    /// Shows the series reward item and its name; a null collection builds an item with ID 0 and
    /// count 0.
    /// </summary>
    [Serializable]
    public class ItemGroup
    {
        [SerializeField]
        private Unit.ItemUnitUX unit_ItemUX;

        [SerializeField]
        private UILabel label_ItemName;

        public void Apply(CollectionData data)
        {
            CollectionSeriesData _list = data == null ? null : data.GetBasicInfo();

            ItemUnit item = new ItemUnit(_list == null ? 0 : _list.RewardItemID, _list == null ? 0 : _list.RewardItemCount);

            // The unit is re-initialised with the empty-label 128 resource on every Apply, before
            // the item is set.
            unit_ItemUX.Init(new UIResc(AppResc.uiItemUnit128LabelEmpty));
            unit_ItemUX.Apply(item, true,false);

            if (null != label_ItemName)
            {
                // The second argument is true only when the reward count is above zero.
                UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(item, item.itemCount > 0));
            }
        }
    }

    /// <summary>
    /// Draws collection progress: owned and total card counts, the gauge, the collecting or
    /// complete labels, and the band button.
    /// </summary>
    [Serializable]
    public class SliderGroup
    {
        [SerializeField]
        private UIProgressBar progress_Gauge;

        [SerializeField]
        private UILabel label_curValue;

        [SerializeField]
        private UILabel label_maxValue;

        [SerializeField]
        private UILabel label_Slash;

        [SerializeField]
        private UILabel label_Collecting;

        [SerializeField]
        private UILabel label_Complete;

        [SerializeField]
        private BandButtonUI button_BandButton;

        public void Apply(CollectionData data)
        {
            int nHaveCardCount = 0,
                nMaxCardCount = 0;

            float fProgressBarValue = 0;

            if (data != null)
            {
                // The owned-card count is the return value, and the gauge value comes back through
                // the out parameter.
                nHaveCardCount = data.HaveCardCount2Collection(out fProgressBarValue);
                nMaxCardCount = data.CardListCount;
            }

            // Any state other than Normal is treated as complete for the labels and for enabling
            // the button, while only Complete shows the band; a NeedReward collection therefore
            // gets an enabled button without the band.
            bool bIsCompleteState = data.State != CollectionSeriesData.State.Normal,
                 bIsCompleteBand = data.State == CollectionSeriesData.State.Complete;
            if (null != label_Collecting)
            {
                UIUtil.SetLabel(label_Collecting, 953012);
                UIUtil.SetActive(label_Collecting, !bIsCompleteState);
            }

            if (null != label_Complete)
            {
                UIUtil.SetLabel(label_Complete, 953013);
                UIUtil.SetActive(label_Complete, bIsCompleteState);
            }

            if (null != label_Slash)
            {
                UIUtil.SetActive(label_Slash, !bIsCompleteState);
            }

            if (null != progress_Gauge)
            {
                // Values at or below zero map to 0; other values are divided by 100, so 40 gives a
                // gauge of 0.4.
                progress_Gauge.value = fProgressBarValue <= 0.0f ? 0.0f : fProgressBarValue/100.0f;
            }

            if (null != label_curValue)
            {
                // The count labels and the slash are hidden together once the state is no longer
                // Normal.
                UIUtil.SetActive(label_curValue, !bIsCompleteState);
                UIUtil.SetLabel(label_curValue, nHaveCardCount.ToString());
            }

            if (null != label_maxValue)
            {
                UIUtil.SetActive(label_maxValue, !bIsCompleteState);
                UIUtil.SetLabel(label_maxValue, nMaxCardCount.ToString());
            }

            if (null != button_BandButton)
            {
                button_BandButton.SetActiveBand(bIsCompleteBand);
                button_BandButton.SetButtonEnabled(bIsCompleteState);
            }
        }
    }
}
