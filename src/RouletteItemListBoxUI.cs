/*
 * Shows a popup listing the prizes of one roulette type, one row for each of the slots 0 to 7.
 * OpenDialog opens the box and calls Apply, which sets the frame title and refills the grid from a
 * pool of row objects. Clear and each refill return the rows to the pool and reset the scroll
 * view. The close and OK buttons both play a sound and hide the box.
 */
using UnityEngine;

public class RouletteItemListBoxUI : UIBase
{
    // 제목
    [Separator("UI")]
    [SerializeField] private UILabel label_Title; // 타이틀

    // 스크롤뷰
    [SerializeField] private UIScrollView uiScrollView;

    // 그리드
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private GameObject prefabItem;

    // OK 버튼
    [SerializeField] private UIButton btn_OK;

    public GameObjectPool goPool
    {
        get;
        private set;
    }

    private RouletteManager rouletteMgr
    {
        get { return Singleton<RouletteManager>.Inst; }
    }

    Roulette.eType currRouletteType;

    public override void Init()
    {
        base.Init();

        // The pool is made once, sized for 8 rows, and reused by later Init calls.
        if (null == this.goPool)
        {
            this.goPool = GameObjectPool.MakeComponent(this.gameObject, this.prefabItem, 8);
        }

        this.currRouletteType = Roulette.eType.NONE;
        UIUtil.SetButton(this.btn_OK, true, 900081);
    }

    public override void Clear()
    {
        this.currRouletteType = Roulette.eType.NONE;
        this.ClearItem();

        base.Clear();
    }

    /// <summary>
    /// Back closes the box and reports true.
    /// </summary>
    public override bool Shuts()
    {
        OnClick_Close();
        return true;
    }

    public void Apply(Roulette.eType type)
    {
        this.currRouletteType = type;

        this.SetTitle();
        this.SetItemList();
    }

    private void SetTitle()
    {
        // Types other than gold and cash leave the title empty.
        string title = string.Empty;
        switch (this.currRouletteType)
        {
            case Roulette.eType.GOLD:
                title = Manage.Utility.GetString(936111); // 골드 룰렛.
                break;
            case Roulette.eType.CASH:
                title = Manage.Utility.GetString(936117); // 다이아 룰렛.
                break;
        }

        // The title goes to a SmallBoxBaseFrameUI on the same object; without one, no title is
        // set.
        SmallBoxBaseFrameUI smallBoxBaseFrameUI = this.GetComponent<SmallBoxBaseFrameUI>();
        if (null != smallBoxBaseFrameUI)
        {
            smallBoxBaseFrameUI.SetTitleString(title);
        }
    }

    private void SetItemList()
    {
        this.ClearItem();

        // Every slot from 0 to 7 gets a row, even when the manager returns no item. Such a row
        // stays unfilled because its Apply ignores null.
        for(int index=0; 8>index; ++index)
        {
            ItemUnitEx itemData = this.rouletteMgr.GetRouletteItemBySlotIndex(this.currRouletteType, (byte)index);
            GameObject goPrefab = this.goPool.AddChild(this.uiGrid.gameObject);
            if (null != goPrefab)
            {
                RouletteItemListPopupItemUI itemUI = goPrefab.GetComponent<RouletteItemListPopupItemUI>();
                if (null != itemUI)
                {
                    itemUI.Init();
                    itemUI.Apply(itemData);
                    itemUI.onClickItemDetail = this.OnClickItemDetail;
                }
            }
        }
    }

    private void ClearItem()
    {
        if (null == this.goPool)
        {
            return;
        }

        // The scroll view and grid are reset only when the pool reports that it removed rows.
        if (this.goPool.Remove(this.uiGrid.gameObject))
        {
            this.uiScrollView.ResetPosition();
            this.uiGrid.repositionNow = true;
        }
    }

    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        this.SetActive(false);
    }

    public void OnClick_Ok()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        this.SetActive(false);
    }

    private void OnClickItemDetail(int itemID)
    {
    }

    public static RouletteItemListBoxUI OpenDialog(Roulette.eType type)
    {
        // Activates or creates the box from its resource and fills it for the type. Returns null
        // if the box could not be opened.
        RouletteItemListBoxUI uiit = MainUI.ActiveUI<RouletteItemListBoxUI>(UI.RouletteItemListBox, new UIResc("Roulette/RouletteItemListBox"), true, false);
        if (null != uiit)
        {
            uiit.Apply(type);
        }
        return uiit;
    }
}
