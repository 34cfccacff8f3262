/*
 * Shows one player as a small card in an enchant lineup slot and passes the card's events on.
 * Apply builds the card from a PlayerBase, ticks its check box, routes its click and press
 * callbacks through OnClickLineupCard and OnDetail, and lifts the blind. Those two methods forward
 * the card's id to onClickLineupCard and onDetail when they are set. SetBlindCard covers or
 * uncovers the slot.
 */
using UnityEngine;

public class PlayerEnchantCardItem : UIBase
{
    #region Serializable Fields

    [SerializeField]
    private GameObject goCardRoot = null;

    [SerializeField]
    private GameObject prefab_SmallCard = null;

	[SerializeField]
	private UIWidget uiWidget = null;

    [SerializeField]
	private BoxCollider boxCollider = null;

    [SerializeField]
    private UISprite sprite_Blind = null;

    #endregion

    private CardUI uiSmallCard = null;

    public delegate void dgOnClickIndexEvent(int index);
    public dgOnClickIndexEvent onClickLineupCard;
    public dgOnUIEventArg1 onDetail;


    /// <summary>
    /// Reads the card built by Apply, so this property, playerUID and SetSelected need an earlier
    /// Apply with a non-null player; uiSmallCard is null until then.
    /// </summary>
    public int uniqueID
    {
        get { return uiSmallCard.uniqueID; }
    }
    public int playerUID
    {
        get { return uiSmallCard.playerID; }
    }
    
    public void Apply(PlayerBase player)
    {
        if (player != null)
        {
            // The card is made under goCardRoot at the first Apply with a player and reused after;
            // a null player leaves the slot unchanged.
            uiSmallCard = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_SmallCard);

            uiSmallCard.Apply(player);
            uiSmallCard.SetCheckActive(true); //체크박스
            uiSmallCard.onClickUID = OnClickLineupCard;
            uiSmallCard.onPressEvent = OnDetail;
            SetBlindCard(false);
        }
    }

    /// <summary>
    /// The blind sprite and the box collider are always switched together; Apply turns both off.
    /// </summary>
    public void SetBlindCard(bool bBlind)
    {
        if (bBlind == true)
        {
            UIUtil.SetActive(sprite_Blind, true);
            boxCollider.enabled = true;
        }
        else
        {
            UIUtil.SetActive(sprite_Blind, false);
            boxCollider.enabled = false;
        }
    }

    public void SetSelected(bool bActive, Card.SelectType colorType = Card.SelectType.Dest)
    {
        uiSmallCard.SetSelected(bActive, colorType);
    }

    /// <summary>
    /// Without a subscriber the click is dropped.
    /// </summary>
    void OnClickLineupCard(int nUniqueID)
    {
        if (onClickLineupCard != null)
            onClickLineupCard(nUniqueID);
    }

    void OnDetail(int id)
    {
        if (onDetail != null)
            onDetail(id);
    }
}
