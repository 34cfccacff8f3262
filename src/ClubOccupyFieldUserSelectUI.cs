/*
 * Shows the selected opponent's details in an occupation match: name, overall, win/draw/loss
 * record and point, or question marks when the info is blind. Apply copies the user into the
 * panel's own instance and chooses the button. For visible info, the button opens the lineup
 * through onClickLineup with user key and division. For blind info, it shows the price and icon
 * from the occupy define table and reports field and slot through onClickInfo to buy the reveal.
 */
using UnityEngine;

public class ClubOccupyFieldUserSelectUI : UIBase
{
    [SerializeField]
    private UILabel label_Title_Overall;
    [SerializeField]
    private UILabel label_Title_Match;
    [SerializeField]
    private UILabel label_Title_Point;
    [SerializeField]
    private UILabel label_TeamName;
    [SerializeField]
    private UILabel label_Overall;
    [SerializeField]
    private UILabel label_Match;
    [SerializeField]
    private UILabel label_Point;
    [SerializeField]
    private UITexture texture_Bg;
    [SerializeField]
    private UIButtonEx button_Info;
    [SerializeField]
    private UISprite sprite_Money;

    public System.Action<int, int> onClickLineup;
    public System.Action<int, int> onClickInfo;

    /// <summary>
    /// Reset by Clear and refilled on each Apply; both click handlers read from this instance.
    /// </summary>
    private Club.OccupyUser user = new Club.OccupyUser();

    public void Apply(Club.OccupyUser _user, bool isBlindInfo)
    {
        // A null user leaves the panel and the stored user unchanged.
        if(null == _user)
        {
            return;
        }

        Clear();
        user.Copy(_user);

        SetTitle();
        SetTeam(isBlindInfo);
        SetMatch(isBlindInfo);
        SetButton(isBlindInfo);
    }

    public void Clear()
    {
        user.Clear();
    }

    private void SetTitle()
    {
        // Column titles are set from fixed string IDs on every Apply.
        UIUtil.SetLabel(label_Title_Overall, 970054);
        UIUtil.SetLabel(label_Title_Match, 970651);
        UIUtil.SetLabel(label_Title_Point, 970652);
    }

    private void SetTeam(bool isBlindInfo)
    {
        // Blind info hides the name and overall behind "?".
        if(!isBlindInfo)
        {
            UIUtil.SetLabel(label_TeamName, user.userName);
            UIUtil.SetLabel(label_Overall, user.overall);
        }
        else
        {
            UIUtil.SetLabel(label_TeamName, "?");
            UIUtil.SetLabel(label_Overall, "?");
        }
    }

    private void SetMatch(bool isBlindInfo)
    {
        if(!isBlindInfo)
        {
            UIUtil.SetLabel(label_Match, Manage.Utility.GetStringFormat(970653, user.point.win, user.point.draw, user.point.lose)); // {0}승 {1}무 {2}패
            UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970608, user.point.point));    // {0} point
        }
        else
        {
            UIUtil.SetLabel(label_Match, "?");
            UIUtil.SetLabel(label_Point, "?");
        }
    }

    private void SetButton(bool isBlindInfo)
    {
        if(null == button_Info)
        {
            return;
        }

        // Old handlers are removed first, so re-applying never leaves both the lineup and the buy
        // action attached.
        button_Info.onClick.Clear();

        if(!isBlindInfo)
        {
            // Visible info hides the money icon and labels the button with string 970141.
            UIUtil.SetActive(sprite_Money, false);
            UIUtil.SetButton(button_Info, true, Manage.Utility.GetString(970141));
            EventDelegate.Add(button_Info.onClick, OnClickLineup);
        }
        else
        {
            int moneyType = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchPlayerInfoOpenMoneyType);
            int moneyCount = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchPlayerInfoOpenMoney);
            // SetMoneyIcon already sets the button label to the price, and the next line sets it
            // again.
            SetMoneyIcon();
            UIUtil.SetButton(button_Info, true, Manage.Utility.GetMoneyText(moneyCount));
            EventDelegate.Add(button_Info.onClick, OnClickBuyInfo);
        }
    }

    private void SetMoneyIcon()
    {
        if(null == sprite_Money)
        {
            // Without the sprite, the price label is still set by SetButton's own call.
            return;
        }

        UIUtil.SetActive(sprite_Money, true);

        int moneyType = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchPlayerInfoOpenMoneyType);
        int moneyCount = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchPlayerInfoOpenMoney);
        // The icon defaults to 22x22; only the POINT ticket enlarges it to 54x54.
        sprite_Money.width = 22;
        sprite_Money.height = 22;
        // Any other ticket type sets no sprite, so the icon is shown with whatever image it
        // already had.
        switch((ConsumeGoods.TICKET)moneyType)
        {
            case ConsumeGoods.TICKET.COIN:  UIUtil.SetSprite(sprite_Money, "CASH_GOLD_001"); break;
            case ConsumeGoods.TICKET.CASH:  UIUtil.SetSprite(sprite_Money, "CASH_GOLD_002"); break;
            case ConsumeGoods.TICKET.POINT:
                UIUtil.SetSprite(sprite_Money, "CASH_GOLD_006"); 
                sprite_Money.width = 54;
                sprite_Money.height = 54;
                break;
        }
        // The button shows the configured price as formatted by GetMoneyText.
        UIUtil.SetButton(button_Info, true, Manage.Utility.GetMoneyText(moneyCount));
    }

    ////////////////////////////////////////////////////////////////
    // click event

    public void OnClickLineup()
    {
        if(null != onClickLineup)
        {
            // The division travels as an int here and is narrowed only when the scene sends the
            // lineup request.
            onClickLineup.Invoke(user.userKey, user.divisionNo);
        }
    }

    public void OnClickBuyInfo()
    {
        if(null != onClickInfo)
        {
            // Reports the slot position so the scene can send the reveal request for it.
            onClickInfo.Invoke(user.fieldIdx, user.slotIdx);
        }
    }
}
