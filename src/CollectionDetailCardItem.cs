/*
 * Draws one card cell in the collection detail list. Init creates the card image once under
 * object_CardRoot and sets a zero price and the button texts. Apply draws the card, dims it when
 * the card is not owned, and shows the price from PlayerPriceManager. The auction button moves to
 * the auction for the player ID of the card on display.
 */
using UnityEngine;

public class CollectionDetailCardItem : UIBase
{
    /// <summary>
    /// Parent object under which Init creates the DualCardItem prefab.
    /// </summary>
    [SerializeField]
    private GameObject object_CardRoot;

    [SerializeField]
    private UILabel label_Price;

    [SerializeField]
    private BandButtonUI button_BandButton;

    /// <summary>
    /// Created in Init only while null, so later Init calls reuse it.
    /// </summary>
    private DualCardItem item_DualCard;

    private int playerID
    {
        get
        {
            // Returns 0 when no card has been created.
            return null == item_DualCard ? 0 : item_DualCard.playerID;
        }
    }

    public override void Init()
    {
        base.Init();

        if (null == item_DualCard &&
            null != object_CardRoot)
        {
            item_DualCard = UIUtil.GetPrefab<DualCardItem>(object_CardRoot, new UIResc("PlayerCard/DualCardItem"));
        }

        if (null != label_Price)
        {
            UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(0));
        }

        if (null != button_BandButton)
        {
            button_BandButton.Init();
            button_BandButton.buttonText = Manage.Utility.GetString(953010);
            button_BandButton.bandText = Manage.Utility.GetString(953011);
        }
    }

    /// <summary>
    /// After Clear, Init and Apply skip the price label and the band button because those
    /// references are set to null here.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        item_DualCard = null;
        label_Price = null;
        button_BandButton = null;
    }

    public void Apply(PlayerBase playerBase, bool bHaveCard)
    {
        if (null != item_DualCard)
        {
            item_DualCard.Apply(playerBase);
            item_DualCard.SetTextureColor(GetBlindTextureColor(!bHaveCard));
        }

        if (null != label_Price)
        {
            long nPlayerPrice = 0;

            if (null != playerBase)
            {
                // The price is looked up by player ID and the enchant level narrowed to byte; a
                // null player shows 0.
                nPlayerPrice = Singleton<PlayerPriceManager>.Inst.Get(playerBase.playerID, (byte)playerBase.playerEnchant);
            }

            UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(nPlayerPrice));
        }

        if (null != button_BandButton)
        {
            button_BandButton.SetActiveBand(bHaveCard);
        }
    }

    private Color GetBlindTextureColor(bool bBlind)
    {
        // A blind card is tinted grey at 45/255 (about 0.18) per channel; an owned card is drawn
        // in plain white.
        return bBlind ? new Color(45.0f / 255.0f, 45.0f / 255.0f, 45.0f / 255.0f) : new Color(1.0f, 1.0f, 1.0f);
    }

    public void OnMoveAuction()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        Auction.App.Utility.OnAuctonMove(playerID);
    }

}
