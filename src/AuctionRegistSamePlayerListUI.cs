/*
 * Lists the auction listings for the same player at one enchant level, with Up and Down buttons
 * that step the level between 1 and maxTap. Apply clears the pooled rows, then fills one row per
 * listing or shows goListNone when there are none, and enables the buttons to match. A step calls
 * onClickChange with the new level. In AuctionRegistBoxUI that callback is RefreshSameList, which
 * filters the listings and calls Apply again.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuctionRegistSamePlayerListUI : UIBase
{
    #region UI
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] UIButton button_Up;
    [SerializeField] UIButton button_Down;
    [SerializeField] UIGrid grid;
    [SerializeField] GameObject goListNone;
    #endregion UI

    public GameObjectPool goPool { get; private set; }
    public dgOnUIEventArg1 onClickChange { get; set; }

    /// <summary>
    /// Current enchant level shown; Apply sets it from the caller.
    /// </summary>
    int curTap = 1;
    int maxTap = 10;

    #region Public

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(stringUIs, 0, 933079);          //UI : 해당 등급, 계열 선수

        // Init must run before Apply or ClearList, which both use this pool.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("PlayerRecruit/AuctionRegistSameListItemUI")), 30, 30);
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion Public

    public void Apply(int enchant, List<Auction.DefaultInfo> lstInfo)
    {
        curTap = enchant;
        ClearList();
        SetList(lstInfo);

        SetEnableButton(curTap);
    }

    void SetList(List<Auction.DefaultInfo> lstInfo)
    {
        if (lstInfo.Count <= 0)
        {
            UIUtil.SetActive(goListNone, true);
            return;
        }
        UIUtil.SetActive(goListNone, false);

        foreach (var info in lstInfo)
        {
            var goItem = goPool.AddChild(grid.gameObject);
            if (null != goItem)
            {
                var item = goItem.GetComponent<AuctionListItemUI>();
                if (null != item)
                {
                    // A row that refuses its listing is handed to goPool.Delete, and no further
                    // rows are added.
                    if (!item.ApplyRecruitPriceListItem(info, 0))
                    {
                        goPool.Delete(grid.gameObject);
                        break;
                    }
                }
            }
        }
    }

    public void ClearList()
    {
        goPool.Remove(grid.gameObject);
        // Asks the grid to lay out its children again after the rows are removed.
        grid.repositionNow = true;
    }

    void SetChangeTap(int index)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Levels below 1 are raised to 1.
        if (index < 1)
            index = 1;

        if (maxTap < index)
            index = maxTap - 1;

        curTap = index;
        SetEnableButton(curTap);

        if (onClickChange != null)
            onClickChange(curTap);
    }

    void SetEnableButton(int index)
    {
        // Down works above level 1 and Up works below maxTap, so at level 10 only Down is enabled.
        UIUtil.SetButton(button_Down, (index > 1 ? true : false));
        UIUtil.SetButton(button_Up, (maxTap > index ? true : false));
    }

    public void OnClickUp()
    {
        SetChangeTap(curTap + 1);
    }

    public void OnClickDown()
    {
        SetChangeTap(curTap - 1);
    }
}
