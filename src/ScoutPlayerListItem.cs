/*
 * Displays one scouted player as a two-sided card, along with that player's recruit cost. Apply
 * builds the player from its ID and enchant value, fills the front and back cards, sets the cost
 * label and icon, and replays the open effect. Clicking either card flips to the other side. The
 * recruit button reports the stored player index.
 */
using UnityEngine;

public class ScoutPlayerListItem : UIBase
{
    [SerializeField]
    private UILabel label_CostTitle = null;

    [SerializeField]
    private UISprite sprite_CostIcon = null;

    [SerializeField]
    private UILabel label_Cost = null;    

    [SerializeField]
    private GameObject go_FrontCardDummy = null;

    [SerializeField]
    private GameObject prefab_FrontCard = null;

    [SerializeField]
    private GameObject go_BackCardDummy = null;

    [SerializeField]
    private GameObject prefab_BackCard = null;

    [SerializeField]
    private GameObject go_EffScoutOpen = null;

    /// <summary>
    /// Stays null until the first successful Apply. PLAYER_INDEX and OnClickRecruit both read from
    /// it.
    /// </summary>
    private ScouterPlayer scouterPlayer;

    public dgOnClickRecruit onClickRecruit { get; set; }
    public dgOnClickEventIndex onPlayerButton { get; set; }
    public dgOnClickEventIndex onBackButton { get; set; }


    private bool isActiveOpenEff = false;

    public byte PLAYER_INDEX
    {
        get { return scouterPlayer.btPlayerIndex; }
    }

    public void Apply(ScouterPlayer player)
    {
        if(player == null)
            return;

        scouterPlayer = player;
        // If the build fails, a warning is logged and Debug.Break pauses the editor. The item then
        // keeps whatever card and cost it showed before.
        var playerBase = PlayerFactory.BuildNewCard(scouterPlayer.nPlayerID, scouterPlayer.btEnchantValue, 0);
        if (playerBase == null)
        {
            Debug.LogWarning("!---PLAYERBASE NULL---!");
            Debug.Break();
            return;
        }

        SetPlayerCard(playerBase);
        SetCostInfo();
        SetEffect();
    }

    public void SetComplete()
    {
    }

    private void SetPlayerCard(PlayerBase player)
    {
        var cardUIObj = UIUtil.GetPrefab<CardUI>(go_FrontCardDummy, prefab_FrontCard);
        if (cardUIObj != null)
        {
            UIUtil.SetActive(cardUIObj, true);
            cardUIObj.Apply(player);
            cardUIObj.onClick = OnClickPlayerCard;

            // The front card starts visible and the back card hidden, as set below.
            go_FrontCardDummy.SetActive(true);
        }

        var cardUIBackObj = UIUtil.GetPrefab<CardUI>(go_BackCardDummy, prefab_BackCard);
        if (null != cardUIBackObj)
        {
            UIUtil.SetActive(cardUIBackObj, true);
            cardUIBackObj.Apply(player);
            cardUIBackObj.onClick = OnClickBackCard;

            go_BackCardDummy.SetActive(false);
        }
    }

    private void SetCostInfo()
    {
        UIUtil.SetLabel(label_Cost, Manage.Utility.GetMoneyText(scouterPlayer.nScoutCost));
        UIUtil.SetLabel(label_CostTitle, Manage.Utility.GetString(931017));

        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_001"));
    }

    private void SetEffect()
    {
        // The first call only sets the flag and plays nothing. Each later call turns the effect
        // off and on again, which restarts it.
        if(false == this.isActiveOpenEff)
        {
            this.isActiveOpenEff = true;
            return;
        }

        if (this.go_EffScoutOpen == null)
        {
            return;
        }

        UIUtil.SetActive(this.go_EffScoutOpen, false);
        UIUtil.SetActive(this.go_EffScoutOpen, true);
    }

    /// <summary>
    /// Passing true shows the back and hides the front, and false does the reverse. The UID
    /// argument on the click handlers below is not used.
    /// </summary>
    private void FlipPlayerCard(bool isFrontCard)
    {        
        go_FrontCardDummy.SetActive(!isFrontCard);
        go_BackCardDummy.SetActive(isFrontCard);
    }

    public void OnClickRecruit()
    {
        if (onClickRecruit != null)
        {
            onClickRecruit(scouterPlayer.btPlayerIndex);
        }
    }

    public void OnClickPlayerCard(int nPlayerUID)
    {
        FlipPlayerCard(true);
    }
    
    public void OnClickBackCard(int nPlayerUID)
    {
        FlipPlayerCard(false);
    }
}
