/*
 * Detail window for one player with two pages, basic info and growth. Apply picks the starting
 * page from the type and hands the player and callbacks to the training and info panels. It also
 * requests the player's weekly auction graph and card price, and builds the front and back cards.
 * The replies come back through RefreshRecord, RefreshAuction, RefreshPrice and RefreshTraining,
 * which forward to the child panels.
 */
using System;
using System.Collections.Generic;
using Auction;
using Manage;
using Net;
using UnityEngine;

public class PlayerDetailUI : MonoBehaviour
{
	public PlayerDefaultInfoUI playerDefaultInfoUI;

	[SerializeField]
	PlayerTrainingUI playerTrainingUI;

	[SerializeField]
	UILabel[] label;

	[SerializeField]
	UIToggle Toggle_Grow;

	[SerializeField]
	UIToggle Toggle_DefaultInfo;

	[SerializeField]
	GameObject RootFrontCard;

	[SerializeField]
	GameObject RootBackCard;

	[SerializeField]
	GameObject[] expUpEffect;

	FrontCardItem	frontCard;
	BackCardItem	backCard;
	PlayerBase		Player;

	public DetailBox.DetailButton detailButton { get; private set; }

	public void Start()
	{
		UIUtil.SetLabel(label[0], 900200);
		UIUtil.SetLabel(label[1], 900201);
	}

	public void Adjust()
	{
		if (null != frontCard)
		{
			frontCard.Adjust(Player);
		}

		if (null != backCard)
		{
			backCard.Adjust(Player);
		}

		playerDefaultInfoUI.Adjust();
	}

	public void Apply(PlayerBase player,
		bool bMyPlayer,
		PlayerDetailBoxUI.Type type,
		DetailBox.DetailButton _detailButton,
		Action<int, List<TrainingPoint>> AbilityAction,
		Action<int> AbilityClearAction,
		Action<int, List<ExpPoint>> ExpAction,
		Action<int> ShopAction)
	{
		Player = player;
		detailButton = _detailButton;

		Toggle_Grow.gameObject.SetActive(true);
		// Defalut opens the info page and Ability or Exp open the growth page. DefaltOnly hides
		// the growth toggle, so only the info page can be reached.
		switch (type)
		{
			case PlayerDetailBoxUI.Type.Defalut:
				Toggle_DefaultInfo.Set(true, true);
				break;
			case PlayerDetailBoxUI.Type.Ability:
			case PlayerDetailBoxUI.Type.Exp:
				Toggle_Grow.Set(true, true);
				break;
			case PlayerDetailBoxUI.Type.DefaltOnly:
				Toggle_Grow.gameObject.SetActive(false);
				Toggle_DefaultInfo.Set(true, true);
				break;
		}
		SetPage(type);

		playerTrainingUI.Apply(type, player, _detailButton.typeNo, AbilityAction, AbilityClearAction, ExpAction, ShopAction);
		playerDefaultInfoUI.Apply(Player, bMyPlayer, _detailButton);
		// Record-tab requests from the info panel are routed to SendRecordAction here.
		playerDefaultInfoUI.SendRecordAction = new Action(SendRecordAction);

		if (player != null)
		{
			// The enchant level is sent as a byte together with the player ID for both requests.
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_WEEKLY_GRAPH(player.playerID, (byte)player.playerEnchant);
			DataGlobalProtocol.OnSend_R_CARD_PRICE(player.playerID, (byte)player.playerEnchant);
		}

		SetCardInfo(Player);
		ActiveExpEffect(false);
	}

	public void Refresh_ItemList()
	{
		if (null != playerTrainingUI)
		{
			playerTrainingUI.Refresh_ItemList();
		}
	}

	void SendRecordAction()
	{
		// A team-card record request is sent only when FindPlayerCard finds the player's unique
		// ID. The request carries a flag that separates pitchers from batters.
		if (Utility.FindPlayerCard(Player.uniqueID) != null)
		{
			GProtocol.OnSend_R_TEAMCARD_RECORD(Player.uniqueID, Player.IsPitcher());
		}
	}

	public void RefreshRecord(PlayerRecordInfo info)
	{
		playerDefaultInfoUI.ApplyRecord(info);
	}

	public void RefreshAuction(WeeklyPrice auctionOldData)
	{
		playerDefaultInfoUI.ApplyAuction(auctionOldData);
	}

	public void RefreshTraining(PlayerBase player)
	{
		Player = player;
		// Uses the cards built by SetCardInfo, so Apply must have run first.
		frontCard.Apply(player);
		backCard.Apply(player);
		playerTrainingUI.Refresh(Player, detailButton.typeNo);

		// Switching the effect objects off and then on gives them a fresh enable on every training
		// refresh.
		ActiveExpEffect(false);
		ActiveExpEffect(true);
	}

	public void RefreshPrice()
	{
		playerDefaultInfoUI.RefreshPrice();
	}

	void ActiveExpEffect(bool active)
	{
		for (int i = 0; i < expUpEffect.Length; ++i)
		{
			UIUtil.SetActive(expUpEffect[i], active);
		}
	}

	void SetCardInfo(PlayerBase pBase)
	{
		// Each call loads the prefabs again and reassigns frontCard and backCard. Adjust and
		// RefreshTraining use these fields.
		frontCard = UIUtil.GetPrefab<FrontCardItem>(RootFrontCard, Resources.Load<GameObject>("PlayerCard/FrontCard"));
		if (frontCard != null)
		{
			frontCard.Apply(pBase);
		}

		backCard = UIUtil.GetPrefab<BackCardItem>(RootBackCard, Resources.Load<GameObject>("PlayerCard/BackCard"));
		if (backCard != null)
		{
			backCard.Apply(pBase);
		}
	}

	public void OnDefault()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetPage(PlayerDetailBoxUI.Type.Defalut);
	}

	public void OnGrow()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetPage(PlayerDetailBoxUI.Type.Ability);
	}

	void SetPage(PlayerDetailBoxUI.Type type)
	{
		// Exp maps to the growth page like Ability; every other type, DefaltOnly included, shows
		// the info page.
		if (type == PlayerDetailBoxUI.Type.Ability || type == PlayerDetailBoxUI.Type.Exp)
		{
			playerDefaultInfoUI.gameObject.SetActive(false);
			playerTrainingUI.gameObject.SetActive(true);
		}
		else
		{
			playerDefaultInfoUI.gameObject.SetActive(true);
			playerTrainingUI.gameObject.SetActive(false);
		}
	}
}
