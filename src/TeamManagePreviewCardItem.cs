/*
 * One preview slot holding a small player card. Apply builds the card from the small prefab,
 * routes its click and press events to onClickPreviewCard and onPressCard, and labels the slot
 * with the pitcher slot name or the batter's English position name. uniqueID reads 0 until a card
 * exists.
 */
using UnityEngine;


//  팀 관리 - 이전시즌 BEST9 슬롯
public class TeamManagePreviewCardItem : UIBase
{
    public dgOnUIEventArg1      onClickPreviewCard;
    public dgOnUIEventArg1      onPressCard;

    [SerializeField]
    private UILabel             label_PosName;
    [SerializeField]
    private GameObject          goCardRoot;
    [SerializeField]
    private GameObject          prefab_SmallCard;



    /// <summary>
    /// Set from GetPrefab in Apply. It stays null until Apply receives a player, and every member
    /// here checks it before use.
    /// </summary>
    private CardUI              prefab_Card;



    public int  uniqueID
    {
        get { return  null != prefab_Card ? prefab_Card.uniqueID : 0; }
    }


    public void     Apply(PlayerBase player)
    {
        // A null player leaves the previous card and label unchanged.
        if (null == player)
            return;

        prefab_Card = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_SmallCard, false);
        if (null != prefab_Card)
        {
            prefab_Card.Apply(player);
            prefab_Card.onClickUID  = OnClickPreviewCard;
            prefab_Card.onPressEvent    = OnPressCard;
        }

        // The label is set even if the card lookup above returned null.
        SetLineupInfo(player);
    }
    public void     Adjust()
    {
        // Redraws the card from the player it already holds.
        if (null != prefab_Card)
            prefab_Card.Adjust(prefab_Card.playerBase);
    }
    public CardUI   GetCardUI()
    {
        return  prefab_Card;
    }
    public void     SetSelected(bool bActive, Card.SelectType colorType = Card.SelectType.Dest)
    {
        if (null != prefab_Card)
            prefab_Card.SetSelected(bActive, colorType);
    }


    private void    SetLineupInfo(PlayerBase player)
    {
        if (true == player.IsPitcher())
            UIUtil.SetLabel(label_PosName, Manage.Utility.GetLineupPositionPitcherName(player.pitcherIndex));
        else
            UIUtil.SetLabel(label_PosName, Manage.Utility.GetPositionNameENG(player.batterPosition));
    }

    private void    OnClickPreviewCard(int nUniqueID)
    {
        if (null != onClickPreviewCard)
            onClickPreviewCard(nUniqueID);
    }
    private void    OnPressCard(int uID)
    {
        if (null != onPressCard)
            onPressCard(uID);
    }
}
