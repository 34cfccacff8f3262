/*
 * One card slot in the all-star roster, tied to a position fixed in the inspector. Init creates a
 * small card under goCardRoot and routes the card's click and press to onClickCard and
 * onPressCard. Apply shows or hides the slot depending on whether a player is given, and marks the
 * user's own players. It also labels the slot with its position, using the pitcher slot name for
 * pitcher positions. The player and playerID properties read through the card, so they reflect
 * whatever Apply last loaded.
 */
using UnityEngine;
using Match;
using Manage;
using Utility = Manage.Utility;

public class SeasonAllStarPlayerItemUI : UIBase
{
    [SerializeField]
    private GameObject goMyMark;

    [SerializeField]
    private GameObject goCardRoot;

    [SerializeField]
    private PlayerPosition position = PlayerPosition.None;

    [SerializeField]
    private UILabel label_PosName;

    [SerializeField]
    private GameObject eff_AllStarAni;

    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEventArg1 onPressCard;

    public CardUI playerCard { get; private set; }

    public PlayerBase playerBase { get { return (null != playerCard) ? playerCard.playerBase : null; } }

    /// <summary>
    /// Zero when no card exists or no player is loaded.
    /// </summary>
    public int playerID { get { return (playerBase == null) ? 0 : playerBase.playerID; } }

    public PlayerPosition playerPosition { get { return position; } }

    public override void Init()
    {
        base.Init();
        playerCard = UIUtil.GetPrefab<CardUI>(goCardRoot, AppResc.smallCardPrefab);
        playerCard.onClick = OnClickCard;
        playerCard.onPressEvent = OnPressCard;
    }

    public override void Clear()
    {        
        playerCard = null;
        base.Clear();
    }

    public void Apply(PlayerBase player, bool isMyPlayer)
    {
        App.Utility.Assert(IsChecking(player));
        // A null player hides the slot; the assert above also fails for null.
        UIUtil.SetActive(gameObject, (player == null) ? false : true);
        
        UIUtil.SetActive(goMyMark, isMyPlayer);
        if (null != playerCard) playerCard.Apply(player);
        
        if (null != label_PosName)
        {
            label_PosName.text = GetPositionName(player);
        }
    }

    public void SetSelected(bool bActive, Card.SelectType colorType = Card.SelectType.Dest)
    {
        if (null != playerCard)
        {
            playerCard.SetSelected(bActive, colorType);
        }
    }

    // ================================================================== //
    private bool IsChecking(PlayerBase player)
    {
        if (player == null) return false;

        // A player fits when his batter position equals the slot's, or when his pitcher flag
        // matches whether the slot is a pitcher position; for example, a non-pitcher passes any
        // non-pitcher slot.
        if (player.batterPosition == playerPosition) return true;

        if (player.isPitcher == Utility.IsPitcherPosition(playerPosition)) return true;

        return false;
    }

    string GetPositionName(PlayerBase player)
    {
        // Pitcher slots are named by the player's pitcher index, while other slots use the slot's
        // English position name.
        if (Utility.IsPitcherPosition(playerPosition))
        {
            return Utility.GetAllStarPositionPitcherName(player.pitcherIndex);
        }

        return Utility.GetPositionNameENG(playerPosition);
    }

    private void OnClickCard(int nPlayerID)
    {
        if (onClickCard != null)
        {
            onClickCard(nPlayerID);
        }
    }

    private void OnPressCard(int nUniqueID)
    {
        if (onPressCard != null)
        {
            // The slot's current playerID, read from the loaded card, is what gets forwarded.
            onPressCard(playerID);
        }
    }
}
