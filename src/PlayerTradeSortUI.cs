/*
 * Drives the sort bar of the trade screen: one dropdown picks a position filter and the other
 * picks a sort order. Each dropdown holds option buttons whose array index sets the enum value
 * they report. Clicking an option reports that value to the sort bar's callback and closes its
 * group a frame later. The scene casts the reported int to TeamManage.PlayerUpgrade enums, while
 * these buttons are labeled with TeamManage.PlayerTrade enums, so the two enum sets must have
 * matching numbers.
 */
using System.Collections;
using UnityEngine;
using PlayerTrade = TeamManage.PlayerTrade;

public class PlayerTradeSortItemUI : FrameFilterSortItem
{
    public int type { get; private set; }
    public GameObject root { get; private set; }
    public dgOnUIEventArg1 onClickItem { get; private set; }

    [SerializeField] private UIToggle toggle;

    /// <summary>
    /// Colors the label for the current selection state right after the base set-up.
    /// </summary>
    public override void Init()
    {
        base.Init();

        UIUtil.SetColor(this.label_Name, GetColorByLabel(currSelType));
    }

    /// <summary>
    /// Stores the value to report, the callback and the group to close on click, and sets the label
    /// from the string table.
    /// </summary>
    public void Apply(int type, int stringID, GameObject root, dgOnUIEventArg1 dg)
    {
        this.type = type;

        this.onClickItem = dg;
        this.root = root;
        UIUtil.SetLabel(this.label_Name, stringID);
    }

    /// <summary>
    /// Waits one frame before hiding the group, so the hide comes after the click callback has run.
    /// </summary>
    IEnumerator Close()
    {
        yield return null;
        if (null != this.root)
        { UIUtil.SetActive(this.root, false); }
    }

    public override void OnPressItem()
    {
       base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
       base.OnReleaseItem();
    }

    /// <summary>
    /// Plays the sound and runs the base click first. Then it reports type to the callback and
    /// closes the group.
    /// </summary>
    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();
 
        if (null != this.onClickItem)
            this.onClickItem(this.type);

        // The coroutine is started by name, so renaming Close stops the group from closing.
        StartCoroutine("Close");
    }

    /// <summary>
    /// Does nothing without a toggle. Otherwise it maps an off toggle to Default and an on toggle
    /// to Select, then recolors the label.
    /// </summary>
    public void OnToggle()
    {
        if (null == toggle)
        {
            return;
        }

        currSelType = (toggle.value == false) ? SelectType.Default : SelectType.Select;
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }
}

public class PlayerTradeSortUI : UIBase
{
    [SerializeField] FillterMenu fillterMenu;
    [SerializeField] FillterOption fillterOption;
    [System.Serializable]
    public class FillterMenu
    {
        [SerializeField] GameObject group;
        [SerializeField] PlayerTradeSortItemUI[] btn;

        public void Init(dgOnUIEventArg1 dgSort)
        {
            if (this.btn == null)
            {
                return;
            }

            for (int i = 0; i < this.btn.Length; i++)
            {
                if (null == this.btn[i])
                {
                    continue;
                }

                this.btn[i].Init();
                // Only indexes matching PosAll, PosBatter and PosPitcher get a label and callback;
                // any other button is initialized but reports nothing.
                Apply_SortBtn(this.btn[i], (PlayerTrade.PositionFilterType)i, dgSort);
            }
        }

        private void Apply_SortBtn(PlayerTradeSortItemUI btn, PlayerTrade.PositionFilterType type, dgOnUIEventArg1 dgSort)
        {
            switch (type)
            {
                case PlayerTrade.PositionFilterType.PosAll:
                    btn.Apply((int)type, 925727, this.group, dgSort);
                    break;
                case PlayerTrade.PositionFilterType.PosBatter:
                    btn.Apply((int)type, 925729, this.group, dgSort);
                    break;
                case PlayerTrade.PositionFilterType.PosPitcher:
                    btn.Apply((int)type, 925728, this.group, dgSort);
                    break;
            }
        }

        public bool IsActive { get { return group.activeSelf; } }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(this.group, active);
        }
    }

    [System.Serializable]
    public class FillterOption
    {
        [SerializeField] GameObject group;
        [SerializeField] PlayerTradeSortItemUI[] btn;

        public void Init(dgOnUIEventArg1 dgFilter)
        {
            if (this.btn == null)
            {
                return;
            }

            for (int i = 0; i < this.btn.Length; i++)
            {
                if (null == this.btn[i])
                {
                    continue;
                }

                this.btn[i].Init();
                Apply_SortBtn(this.btn[i], (PlayerTrade.PlayerSortType)i, dgFilter);
            }
        }

        private void Apply_SortBtn(PlayerTradeSortItemUI btn, PlayerTrade.PlayerSortType type, dgOnUIEventArg1 dgFilter)
        {
            switch (type)
            {
                case PlayerTrade.PlayerSortType.LowOverall:
                    btn.Apply((int)type, 925519, this.group, dgFilter);
                    break;
                case PlayerTrade.PlayerSortType.HighOverall:
                    btn.Apply((int)type, 925518, this.group, dgFilter);
                    break;
                case PlayerTrade.PlayerSortType.NewPlayer:
                    btn.Apply((int)type, 925725, this.group, dgFilter);
                    break;
                case PlayerTrade.PlayerSortType.OldPlayer:
                    btn.Apply((int)type, 925726, this.group, dgFilter);
                    break;
            }
        }

        public bool IsActive { get { return group.activeSelf; } }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(this.group, active);
        }
    }

    [SerializeField] UISprite sprite_Arrow;
    [SerializeField] UILabel label_Title;

    [SerializeField] UIButtonEx btn_Filter;
    [SerializeField] UIButtonEx btn_Sort;

    public dgOnUIEventArg1 onClickFilter;
    public dgOnUIEventArg1 onClickSort;

    /// <summary>
    /// fillterOption receives OnClickSort and fillterMenu receives OnClickFilter, so the option
    /// group sets the sort and the menu group sets the filter. Both groups start hidden.
    /// </summary>
    public override void Init()
    {
        base.Init();

        Init_StaticText();

        fillterOption.Init(this.OnClickSort);
        fillterMenu.Init(this.OnClickFilter);

        fillterOption.SetActive(false);
        fillterMenu.SetActive(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return false;
    }

    /// <summary>
    /// Turns the two dropdown buttons on or off together; PlayerTradeSceneUI uses it to disable
    /// them when the roster is empty.
    /// </summary>
    public void SetEnable(bool enable)
    {
        UIUtil.SetButton(btn_Filter, enable);
        UIUtil.SetButton(btn_Sort, enable);
    }

    void Init_StaticText()
    {
        UIUtil.SetLabel(label_Title, 925704);
    }

    /// <summary>
    /// Toggles the sort-order group and closes the filter group, so at most one dropdown is open
    /// after either button.
    /// </summary>
    public void ClickSortRuleBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        fillterOption.SetActive(!fillterOption.IsActive);
        fillterMenu.SetActive(false);
    }

    public void ClickSortMenuBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        fillterMenu.SetActive(!fillterMenu.IsActive);
        fillterOption.SetActive(false);
    }

    public void ClickSortGuideBtn()
    {
        
    }

    /// <summary>
    /// Forwards only when the scene has set a handler; the value is the enum index reported by the
    /// clicked button.
    /// </summary>
    void OnClickFilter(int value)
    {
        if (onClickFilter != null) { onClickFilter(value); }
    }

    void OnClickSort(int value)
    {
        if (onClickSort != null) { onClickSort(value); }
    }

    public void OnCloseFilterGroup()
    {
        if (this.fillterMenu != null)
        { this.fillterMenu.SetActive(false); }
    }

    public void OnCloseSortGroup()
    {
        if (this.fillterOption != null)
        { this.fillterOption.SetActive(false); }
    }
}
