/*
 * Shows one offer in a trade suggestion list. Offer type 0 shows a player card with front and back
 * faces and a price, and any other type shows a gold amount. Apply stores the offer's index and
 * type, builds the display and deselects the entry. SetSelected and OnClickElement let the owning
 * list track which index is chosen. Clicking either card face flips to the other face.
 */
using UnityEngine;
using System;

public class PlayerTradeSuggestItemUI : MonoBehaviour
{
	#region Serializable Fields

	[SerializeField]
	private GameObject goldGroup = null;

	[SerializeField]
	private GameObject playerGroup = null;

	[SerializeField]
	private Unit.ItemUnitUI itemUI = null;

	[SerializeField]
	private UISprite sprite_itemSelect = null;

	[SerializeField]
	private BoxCollider collider = null;

	#endregion


	//Select UI
	#region Player

	[SerializeField]
	private GameObject frontCardPrefab = null;

	[SerializeField]
	private GameObject frontCardPos = null;

	private CardUI frontCard = null;

	[SerializeField]
	private GameObject backCardPrefab = null;

	[SerializeField]
	private GameObject backCardPos = null;

	private CardUI backCard = null;

	[SerializeField]
	private UILabel label_PriceTitle = null;

	[SerializeField]
	private UILabel label_Price = null;

	#endregion

	public void Start()
	{
		#region Player

		UIUtil.SetLabel(label_PriceTitle, 928005);

		#endregion
	}

	public void Clear()
	{

	}
		

	public void Apply(TradeSuggestData suggest)
	{

		// idx carries btOfferIndex. The owning list compares it with its selection and receives it
		// from OnClickElement.
		idx = suggest.btOfferIndex;
		type = suggest.btOfferType;

		if (type == 0)
		{
			UIUtil.SetActive(playerGroup, true);
			UIUtil.SetActive(goldGroup, false);
			// Setup_PlayerCard must run before Adjust_SelectCard, because the latter only fills
			// cards that already exist.
			Setup_PlayerCard();

			Adjust_SelectCard(suggest.nPlayerUID, suggest.playerPrice);
		}
		else
		{
			UIUtil.SetActive(playerGroup, false);
			UIUtil.SetActive(goldGroup, true);

			if (null != itemUI)
			{
				itemUI.SetToolTip(null, false);
				itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
				itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
				ItemUnit currencyItem = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), (int)suggest.nObtainMoney);
				itemUI.Apply(currencyItem);
			}

		}

		// Every Apply ends deselected, whatever the earlier state.
		SetSelected(false);
	}

	public int idx 
	{
		get;
		set;
	}

	public dgOnUIEventArg1 onSelect =null;

	private bool select = false;
	/// <summary>
	/// Type 1 marks the selection with sprite_itemSelect, and type 0 marks it on both cards. For
	/// type 0, frontCard and backCard must exist, which Apply ensures through Setup_PlayerCard. The
	/// item's own collider takes the opposite state of the card colliders, so clicks go either to
	/// the whole item or to the cards.
	/// </summary>
	public void SetSelected(bool selected)
	{
		if (type == 1)
		{
			UIUtil.SetActive(sprite_itemSelect, selected);
		}
		else if (type == 0)
		{
			frontCard.SetSelected(selected, Card.SelectType.Dest);
			frontCard.SetEnableCollider(selected);
			backCard.SetSelected(selected, Card.SelectType.Dest);
			backCard.SetEnableCollider(selected);
		}

		if (null != collider)
		{
			collider.enabled = !selected;
		}
		select = selected;
	}

	public void OnClickElement()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if( onSelect != null )
			onSelect(idx);
	}

	public int type = 0;//0=선수 1=금화

	/// <summary>
	/// Each face is instantiated only while its field is null, so repeated Apply calls reuse the
	/// cards. Both positions are hidden here until Adjust_SelectCard runs.
	/// </summary>
	private void Setup_PlayerCard()
	{

		if (null == frontCard)
		{
			frontCard = UIUtil.GetPrefab<CardUI>(frontCardPos, frontCardPrefab);

			if (frontCard != null)
			{
				UIUtil.SetActive(frontCard, true);
				frontCard.onClick = OnClickPlayerCard;
				UIUtil.SetActive(frontCardPos, false);
			}
		}
		if (null == backCard)
		{
			backCard = UIUtil.GetPrefab<CardUI>(backCardPos, backCardPrefab);

			if (null != backCard)
			{
				UIUtil.SetActive(backCard, true);
				backCard.onClick = OnClickBackCard;
				UIUtil.SetActive(backCardPos, false);
			}
		}
	}

	/// <summary>
	/// After this call the front position is shown and the back position hidden, so the card starts
	/// front side up.
	/// </summary>
	public void Adjust_SelectCard(int playerUID, long price)
	{
		if (null != frontCard)
		{
			UIUtil.SetActive(frontCard, true);
			frontCard.Apply(playerUID, 1);
			UIUtil.SetActive(frontCardPos, true);
		}

		if (null != backCard)
		{
			UIUtil.SetActive(frontCard, true);
			backCard.Apply(playerUID, 1);
			UIUtil.SetActive(backCardPos, false);
		}

		if (null != label_Price)
		{
			UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price));
		}
	}

	/// <summary>
	/// true hides the front position and shows the back position; false does the reverse.
	/// </summary>
	private void FlipPlayerCard(bool isFrontCard)
	{
		frontCardPos.SetActive(!isFrontCard);
		backCardPos.SetActive(isFrontCard);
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
