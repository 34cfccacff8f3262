/*
 * Fills one row of the club buff list from an owned buff or from a shop good, and turns clicks on
 * it into callbacks. Apply(IBuff) shows the name, the required level and a move or equip button by
 * buff type. Apply(GoodsData) builds Club.BuffShopData from the item table and shows the cost and
 * a buy button. Init must run before Apply for the icon to exist, and the click handlers read the
 * stored buff.
 */
using System;
using UnityEngine;
using Manage;

public class ClubBuffListItemUI : UIBase
{
    #region Var
    [SerializeField] Unit.StringUIs stringUIs;

    [SerializeField] GameObject go_RootIcon;
    [SerializeField] ClubBuffItemUI go_Prefab;

    [SerializeField] UILabel label_Name;
    [SerializeField] UILabel label_Level;
    [SerializeField] UILabel label_Desc;
    [SerializeField] UILabel label_Cost;

    [SerializeField] GameObject goCost;
    [SerializeField] GameObject go_Button;
    [SerializeField] UIButton button_Move;
    [SerializeField] UIButton button_Equip;
    [SerializeField] UIButton button_Buy;

    [SerializeField] UIGrid grid;

    Club.IBuff buff;
    /// <summary>
    /// Created once by Init under go_RootIcon; the null check stops a pooled row from building a
    /// second icon when Init runs again.
    /// </summary>
    ClubBuffItemUI uiBuffIcon;
    #endregion

    #region CallBack
    public System.Action<int, int> onClickMove;
    public System.Action<int> onClickEquip;
    public System.Action<Club.IBuff> onClickBuy;
    #endregion

    #region System
    public override void Init()
    {
        base.Init();

        if (null != go_RootIcon && null == uiBuffIcon)
        {
            uiBuffIcon = MakeUI<ClubBuffItemUI>(go_RootIcon, new UIResc("Club/ItemUI/ClubBuffItemUI", go_Prefab));
        }

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 970079); // 소비유지시간
        Unit.StringUIs.SetLabel(stringUIs, 1, 970083); // 이동하기
        Unit.StringUIs.SetLabel(stringUIs, 2, 970080); // 버프구매
    }

    /// <summary>
    /// A buff without table data hides the row; otherwise the level label shows needLevel, and
    /// isShow hides the button area after SetButton picks the button.
    /// </summary>
    public void Apply(Club.IBuff buff, bool isShow = false)
    {
        this.buff = buff;
        if (null != buff.data)
        {
            SetIcon(buff.data.uID);
            SetName();

            SetLevel(970246, buff.data.needLevel);
            SetButton(isShow);
        }
        else
        {
            SetActive(false);
        }
    }

    /// <summary>
    /// An unknown item hides the row. When the effect value does not set up the shop data, it
    /// returns without touching the labels. The level shown is the goods' clubLevel.
    /// </summary>
    public void Apply(GoodsData goods)
    {
        ItemTBLData data = ItemTBL.GetData(goods.itemUID);
        if (null != data)
        {
            Club.BuffShopData buffData = new Club.BuffShopData();
            if (false == buffData.SetData(data.itemEffectValue))
            {
                return;
            }

            // Set Data -> Club.BuffShopData(buffData.Data)
            {
                buffData.SetType(Club.BuffType.Shop);
                buffData.goodsData = goods;
            }

            this.buff = buffData;
            SetIcon(this.buff.data.uID);
            SetName();
            SetLevel(970245, buffData.goodsData.clubLevel);
            SetBuy();
        }
        else
        {
            SetActive(false);
        }
    }
    #endregion

    #region Set
    /// <summary>
    /// Use gets the move button and Wait the equip button; other types leave the buttons and cost
    /// as they were.
    /// </summary>
    void SetButton(bool isShow)
    {
        switch (buff.type)
        {
            case Club.BuffType.Use:
                SetMove();
                break;

            case Club.BuffType.Wait:
                SetEquip();
                break;
        }

        UIUtil.SetActive(go_Button, !isShow);
        if (null != grid)
        {
            grid.Reposition();
        }
    }

    void SetMove()
    {
        SetActiveCost(Club.BuffType.Use);
        SetActiveButton(Club.BuffType.Use);
        SetDesc();
    }

    void SetEquip()
    {
        SetActiveCost(Club.BuffType.Wait);
        SetActiveButton(Club.BuffType.Wait);
        SetDesc();
    }

    void SetBuy()
    {
        SetActiveCost(Club.BuffType.Shop);
        SetActiveButton(Club.BuffType.Shop);
        SetCost();
    }

    void SetIcon(int buffID)
    {
        if (null != uiBuffIcon)
        {
            uiBuffIcon.Apply(buffID);
        }
    }

    void SetName()
    {
        ItemTBLData data = ItemTBL.GetData(buff.data.itemUID);
        if (null != data)
        {
            // The item description is a format string filled with the buff value and the remaining
            // time text.
            UIUtil.SetLabel(label_Name, Manage.Utility.GetStringFormat(data.itemDesc, buff.data.buffValue, SetTime(buff.data.remainTimer)));
        }
    }

    /// <summary>
    /// Same branches as ClubBuffBoxUI.Utility.GetTime: 30 seconds fails every count check and shows
    /// the final text.
    /// </summary>
    string SetTime(System.TimeSpan ts)
    {
        string ReTime = string.Empty;
        if (ts.Days >= 1 && ts.Hours >= 1) // Day, Hour
        {
            ReTime = string.Format("{0}{1}",
                Manage.Utility.GetStringFormat(970085, ts.Days),
                Manage.Utility.GetStringFormat(970084, ts.Hours));
        }
        else if (ts.Hours >= 1 && ts.Minutes >= 1)  // Hour, Minute
        {
            ReTime = string.Format("{0}{1}",
                Manage.Utility.GetStringFormat(970084, ts.Hours),
                Manage.Utility.GetStringFormat(901021, ts.Minutes));
        }
        else if (ts.Days < 1 && ts.Hours >= 1) // Hour
        {
            ReTime = Manage.Utility.GetStringFormat(970084, ts.Hours);
        }
        else if (ts.Days < 1 && ts.Hours < 1 && ts.Minutes >= 1) // Minute
        {
            ReTime = Manage.Utility.GetStringFormat(901021, ts.Minutes);
        }
        else if (ts.Days >= 1) // Day
        {
            ReTime = Manage.Utility.GetStringFormat(970085, ts.Days);
        }
        else
        {
            ReTime = Manage.Utility.GetString(970248); // 만료 대기중..
        }
        return ReTime;
    }

    void SetLevel(int stringID, int level)
    {
        UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(stringID, level));
    }

    void SetDesc()
    {
        Club.BuffUserData data = buff as Club.BuffUserData;
        if (null != data)
        {
            // Only owned buff data has a count, so a count of 3 reads x3.
            UIUtil.SetLabel(label_Desc, string.Format("x{0}", data.count));
        }
    }

    void SetCost()
    {
        Club.BuffShopData data = buff as Club.BuffShopData;
        if (null != data)
        {
            // The price comes only from the goods' first slot.
            UIUtil.SetLabel(label_Cost, Manage.Utility.GetMoneyText(data.goodsData.slotData[0].salePrice));
        }
    }

    void SetActiveCost(Club.BuffType type)
    {
        switch (type)
        {
            case Club.BuffType.Use:
            case Club.BuffType.Wait:
                UIUtil.SetActive(goCost, false); UIUtil.SetActive(label_Desc, true);
                break;

            case Club.BuffType.Shop:
                UIUtil.SetActive(goCost, true); UIUtil.SetActive(label_Desc, false);
                break;
        }
    }

    /// <summary>
    /// All three are hidden first so a reused row never shows two; then only the one for the type
    /// is shown.
    /// </summary>
    void SetActiveButton(Club.BuffType type)
    {
        UIUtil.SetActive(button_Move, false);
        UIUtil.SetActive(button_Buy, false);
        UIUtil.SetActive(button_Equip, false);

        switch (type)
        {
            case Club.BuffType.Use:
                UIUtil.SetActive(button_Move, true);
                break;

            case Club.BuffType.Wait:
                UIUtil.SetActive(button_Equip, true);
                break;

            case Club.BuffType.Shop:
                UIUtil.SetActive(button_Buy, true);
                break;
        }
    }
    #endregion

    #region Click
    public void OnClickMove()
    {
        if (null != onClickMove)
        {
            onClickMove(buff.data.scene, buff.data.subScene);
        }
    }

    public void OnClickEquip()
    {
        if (null != onClickEquip)
        {
            // ClubBuffBoxUI keeps this table ID as the buff to equip.
            onClickEquip(buff.data.uID);
        }
    }

    public void OnClickBuy()
    {
        if (null != onClickBuy)
        {
            // For goods rows this is the Club.BuffShopData built in Apply.
            onClickBuy(buff);
        }
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    #endregion
}
