/// <summary>
/// One player card in a synergy's player list. Apply places a card under the card root, shows the
/// player's ID, and dims the card when the player is not in the lineup. The dimmed state turns on a
/// collider and a background sprite, and isBlind reads that collider back.
/// </summary>
public class SynergyPlayerCardItemUI : UIBase
{
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject goCardRoot;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject prefab_Card;

    [UnityEngine.SerializeField]
    private UIWidget uiWidget;

    [UnityEngine.SerializeField]
    private UnityEngine.BoxCollider boxCollider;

    [UnityEngine.SerializeField]
    private UISprite sprite_BlindBG;

    private CardUI uiCard;

    /// <summary>
    /// Null until Apply has placed a card.
    /// </summary>
    public PlayerBase playerBase
    {
        get { return (null != uiCard) ? uiCard.playerBase : null; }
    }

    public bool isBlind
    {
        get { return (null != boxCollider && boxCollider.enabled) ? true : false;}
    }

    #region Apply...

    public void Apply(Synergy.PlayerInfo playerInfo)
    {
        if (playerInfo != null)
        {
            this.uiCard = UIUtil.GetPrefab<CardUI>(this.goCardRoot, this.prefab_Card, false);
            this.uiCard.Apply(playerInfo.playerID);

            // Players outside the lineup are blinded.
            SetBlinded(!playerInfo.isLineup); 
        }
    }

    /// <summary>
    /// A blinded card is drawn at 0.2 alpha with its background shown and the collider enabled; an
    /// unblinded card is fully opaque with the collider off. isBlind depends on this collider
    /// state.
    /// </summary>
    private void SetBlinded(bool bBlind)
    {
        if (null != uiWidget)
            uiWidget.alpha = (!bBlind) ? 1.0f : 0.2f;

        if (null != boxCollider)
            boxCollider.enabled = bBlind;

        UIUtil.SetActive(sprite_BlindBG, bBlind);
    }


    #endregion Aply...
}
