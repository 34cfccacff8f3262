/*
 * Shows one player card's details, or two cards compared, in a shared popup. The static Open,
 * OpenDetail, OpenCompare and OpenOtherDetail calls activate the popup through MainUI.ActiveUI.
 * They then fill a SetInfo with the main and optional sub player, the box type and a button type
 * number. Init creates that SetInfo, so it must run before any of them. The box then shows either
 * PlayerCompareUI, given position and player change callbacks, or PlayerDetailUI, given callbacks
 * that send stat, stat reset and exp item requests through GProtocol. The static Refresh and
 * Adjust forward later updates to whichever instance is active.
 */
using Auction;
using Manage;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;
public class PlayerDetailBoxUI : UIBase
{
	/// <summary>
	/// Only Compare gets the comparison title and the visible player toggle group; every other
	/// value, including unlisted ones, gets the single-player title.
	/// </summary>
	public enum Type
	{
		Compare,
		Defalut,
		Ability,
		DefaltOnly,
		Exp
	}

	/// <summary>
	/// Compare shows PlayerCompareUI, while Player1 and Player2 both show PlayerDetailUI with a
	/// different player; TogglePlayer[2] is the toggle switched on for the comparison view.
	/// </summary>
	public enum ToggleType
	{
		Player1,
		Player2,
		Compare
	}

	/// <summary>
	/// Picks the Refresh branch for the passed object; Ability and Exp share the training refresh.
	/// </summary>
	public enum eRefreshType
	{
		record,
		Ability,
		Exp,
		Auction,
		Price
	}

	/// <summary>
	/// Per-opening state read by both pages: the two players, whether CardManager finds each by
	/// uniqueID, the box type and the button type number.
	/// </summary>
	public class SetInfo
	{
		public PlayerBase mainPlayer
		{
			get;
			private set;
		}

		public PlayerBase subPlayer
		{
			get;
			private set;
		}

		public PlayerDetailBoxUI.Type boxType
		{
			get;
			private set;
		}

		public PlayerDetailBoxUI.eRefreshType refreshType
		{
			get;
			private set;
		}

		public PlayerDetailBoxUI.ToggleType toggleType
		{
			get;
			private set;
		}

		public DetailBox.DetailButton detailButton
		{
			get;
			private set;
		}

		/// <summary>
		/// Reads 0 until SetButtonType has created the DetailButton, so an unset type counts as not
		/// enabled.
		/// </summary>
		public int buttonTypeNo
		{
			get
			{
				return (this.detailButton == null) ? 0 : this.detailButton.typeNo;
			}
		}

		public bool isMyMain
		{
			get;
			private set;
		}

		public bool isMySub
		{
			get;
			private set;
		}

		/// <summary>
		/// isMyMain is computed once here from a CardManager lookup on uniqueID and is not
		/// recomputed if the collection changes later; a null player gives false.
		/// </summary>
		public void SetPlayerMain(PlayerBase player)
		{
			this.mainPlayer = player;
			if (this.mainPlayer != null)
			{
				this.isMyMain = (Singleton<CardManager>.Inst.FindCard(this.mainPlayer.uniqueID) != null);
			}
			else
			{
				this.isMyMain = false;
			}
		}

		/// <summary>
		/// Passing null clears the sub player, so SetPlayers(main) alone also drops any earlier sub
		/// player.
		/// </summary>
		public void SetPlayerSub(PlayerBase player)
		{
			this.subPlayer = player;
			if (this.subPlayer != null)
			{
				this.isMySub = (Singleton<CardManager>.Inst.FindCard(this.subPlayer.uniqueID) != null);
			}
			else
			{
				this.isMySub = false;
			}
		}

		public void SetPlayers(PlayerBase mainPB, PlayerBase subPB = null)
		{
			this.SetPlayerMain(mainPB);
			this.SetPlayerSub(subPB);
		}

		/// <summary>
		/// The main player is checked first, so if both share the uID the main one is returned; no
		/// match gives null.
		/// </summary>
		public PlayerBase FindPlayer(int uID)
		{
			if (this.mainPlayer != null && this.mainPlayer.uniqueID == uID)
			{
				return this.mainPlayer;
			}
			if (this.subPlayer != null && this.subPlayer.uniqueID == uID)
			{
				return this.subPlayer;
			}
			return null;
		}

		public void SetBoxType(PlayerDetailBoxUI.Type _boxType)
		{
			this.boxType = _boxType;
		}

		/// <summary>
		/// Creates the DetailButton on first use and afterwards only updates its number, so one
		/// instance persists across openings.
		/// </summary>
		public void SetButtonType(int typeNo)
		{
			if (this.detailButton == null)
			{
				this.detailButton = new DetailBox.DetailButton();
			}
			this.detailButton.SetTypeNo(typeNo);
		}
	}

	[SerializeField]
	private PlayerCompareUI playerCompareUI;

	[SerializeField]
	private PlayerDetailUI playerDetailUI;

	[SerializeField]
	private BoxBaseFrameUI baseFrameUI;

	[SerializeField]
	private GameObject TogglePlayerGroup;

	[SerializeField]
	private UIToggle[] TogglePlayer;

	/// <summary>
	/// uniqueID of the player whose shop button was pressed, read back by OnShopClose once the shop
	/// closes.
	/// </summary>
	private int tempUID;

	public Action onChangePlayer;

	public Action onChangePosition;

	/// <summary>
	/// Static and created on the first recharter, so every later call passes the same delegate.
	/// </summary>
	private static Action adjustAction;

	public PlayerDetailBoxUI.SetInfo setInfo
	{
		get;
		private set;
	}

	/// <summary>
	/// Shows the main player's detail page; the title and toggle group follow boxType, so only
	/// Compare shows the toggles.
	/// </summary>
	public static PlayerDetailBoxUI OpenDetail(PlayerBase mainPB, PlayerDetailBoxUI.Type boxType = PlayerDetailBoxUI.Type.Defalut, int btnType = 63)
	{
		PlayerDetailBoxUI playerDetailBoxUI = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI, new UIResc("BoxUI/PlayerDetailBoxUI"), true, false);
		if (playerDetailBoxUI != null)
		{
			playerDetailBoxUI.ApplyDetail(mainPB, boxType, btnType);
		}
		return playerDetailBoxUI;
	}

	public static PlayerDetailBoxUI OpenCompare(int rosterNo, PlayerBase mainPB, PlayerBase subPB, PlayerDetailStateUI.btnType btnType = PlayerDetailStateUI.btnType.Max)
	{
		PlayerDetailBoxUI playerDetailBoxUI = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI, new UIResc("BoxUI/PlayerDetailBoxUI"), true, false);
		if (playerDetailBoxUI != null)
		{
			playerDetailBoxUI.ApplyCompare(rosterNo, mainPB, subPB, btnType);
		}
		return playerDetailBoxUI;
	}

	/// <summary>
	/// Builds a card that is not in the user's collection. The default button type is used.
	/// </summary>
	public static PlayerDetailBoxUI OpenOtherDetail(int playerID, byte enchant = 1, int exp = 0)
	{
		// When the factory returns null, the popup is never activated and null is returned.
		PlayerBase playerBase = PlayerFactory.BuildNewCard(playerID, enchant, exp);
		if (playerBase != null)
		{
			return PlayerDetailBoxUI.OpenDetail(playerBase, PlayerDetailBoxUI.Type.DefaltOnly);
		}
		return null;
	}

	private void ApplyDetail(PlayerBase mainPB, PlayerDetailBoxUI.Type type, int btnType)
	{
		this.SetPlayers(mainPB, null);
		this.setInfo.SetBoxType(type);
		this.setInfo.SetButtonType(btnType);
		this.SetTitleName(type);
		this.SetTogglePlayerGroup(type);
		this.OnPlayer1();
	}

	private void ApplyCompare(int rosterNo, PlayerBase mainPB, PlayerBase subPB, PlayerDetailStateUI.btnType btnType)
	{
		this.SetPlayers(mainPB, subPB);
		this.setInfo.SetButtonType((int)btnType);
		this.SetTitleName(PlayerDetailBoxUI.Type.Compare);
		this.SetTogglePlayerGroup(PlayerDetailBoxUI.Type.Compare);
		this.SetPage(PlayerDetailBoxUI.ToggleType.Compare);
		// The comparison page gets rosterNo and two callbacks that notify a listener and then
		// close the box.
		this.playerCompareUI.Apply(rosterNo, this.setInfo, new Action<int, int, int>(this.OnPositionChange), new Action<int, int, int>(this.OnPlayerChange));
	}

	private void SetPlayers(PlayerBase mainPB, PlayerBase subPB = null)
	{
		this.setInfo.SetPlayers(mainPB, subPB);
	}

	private void SetTitleName(PlayerDetailBoxUI.Type type)
	{
		switch (type)
		{
		case PlayerDetailBoxUI.Type.Compare:
			UIUtil.SetLabel(this.baseFrameUI.Title, 921014, null);
			break;
		case PlayerDetailBoxUI.Type.Defalut:
		case PlayerDetailBoxUI.Type.DefaltOnly:
		case PlayerDetailBoxUI.Type.Exp:
		default:
			UIUtil.SetLabel(this.baseFrameUI.Title, 921013, null);
			break;
		}
	}

	private void SetTogglePlayerGroup(PlayerDetailBoxUI.Type type)
	{
		UIUtil.SetActive(this.TogglePlayerGroup, this.IsActiveByTogglePlayerGroup(type));
		// Set on exactly when the group is visible, so the comparison toggle starts selected.
		this.TogglePlayer[2].value = this.IsActiveByTogglePlayerGroup(type);
	}

	private bool IsActiveByTogglePlayerGroup(PlayerDetailBoxUI.Type type)
	{
		switch (type)
		{
		case PlayerDetailBoxUI.Type.Compare:
			return true;
		case PlayerDetailBoxUI.Type.Defalut:
		case PlayerDetailBoxUI.Type.DefaltOnly:
		case PlayerDetailBoxUI.Type.Exp:
		default:
			return false;
		}
	}

	/// <summary>
	/// With bUniqueId true, nUID is looked up among owned cards. With false it is a player ID, and
	/// a new card is built at btEnchant with zero exp. Either result opens as a single-player box
	/// with roster 0.
	/// </summary>
	public static PlayerDetailBoxUI Open(int nUID, bool bUniqueId = true, byte btEnchant = 1, PlayerDetailBoxUI.Type type = PlayerDetailBoxUI.Type.Defalut, int btnType = 63)
	{
		PlayerBase playerBase = null;
		if (bUniqueId)
		{
			playerBase = Utility.FindPlayerCard(nUID);
		}
		else
		{
			playerBase = PlayerFactory.BuildNewCard(nUID, btEnchant, 0);
		}
		if (playerBase == null)
		{
			Debug.LogError("[DetailInfo] not find UID is not exists! (null)!");
			return null;
		}
		return PlayerDetailBoxUI.Open(playerBase, null, type, btnType, 0);
	}

	/// <summary>
	/// Compares when both info and info2 are given, otherwise shows one player; see Apply.
	/// </summary>
	public static PlayerDetailBoxUI Open(PlayerBase info, PlayerBase info2, PlayerDetailBoxUI.Type type = PlayerDetailBoxUI.Type.Defalut, int btnType = 63, int rosterID = 0)
	{
		PlayerDetailBoxUI playerDetailBoxUI = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI, new UIResc("BoxUI/PlayerDetailBoxUI"), true, false);
		if (playerDetailBoxUI != null)
		{
			playerDetailBoxUI.Apply(info, info2, type, btnType, rosterID);
		}
		return playerDetailBoxUI;
	}

	/// <summary>
	/// Does nothing when no popup is active. ob must match the type: PlayerRecordInfo for record,
	/// PlayerBase for Ability and Exp, and WeeklyPrice for Auction; Price ignores it. Any other
	/// non-null object throws InvalidCastException.
	/// </summary>
	public static void Refresh(PlayerDetailBoxUI.eRefreshType type, object ob)
	{
		PlayerDetailBoxUI playerDetailBoxUI = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);
		if (null != playerDetailBoxUI)
		{
			switch (type)
			{
			case PlayerDetailBoxUI.eRefreshType.record:
				playerDetailBoxUI.RefreshRecord((PlayerRecordInfo)ob);
				break;
			case PlayerDetailBoxUI.eRefreshType.Ability:
			case PlayerDetailBoxUI.eRefreshType.Exp:
				playerDetailBoxUI.RefreshTraining((PlayerBase)ob);
				break;
			case PlayerDetailBoxUI.eRefreshType.Auction:
				playerDetailBoxUI.RefreshAuction((WeeklyPrice)ob);
				break;
			case PlayerDetailBoxUI.eRefreshType.Price:
				playerDetailBoxUI.RefreshPrice();
				break;
			}
		}
	}

	/// <summary>
	/// Static, so it can be handed to the recharter as a callback; it re-adjusts the detail UI of
	/// whichever popup is active when invoked.
	/// </summary>
	public static void Adjust()
	{
		PlayerDetailBoxUI playerDetailBoxUI = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);
		if (null != playerDetailBoxUI)
		{
			playerDetailBoxUI.playerDetailUI.Adjust();
		}
	}

	public override void Init()
	{
		base.Init();
		this.Initialize();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.OnClose();
		return true;
	}

	private void Setup()
	{
		RefreshUI.Register("PlayerDetailBox", RefreshType.Shop_Close, new Action(this.playerDetailUI.Refresh_ItemList), false);
	}

	/// <summary>
	/// Drops the box's refresh registration before hiding, then fires the Player_Growth and
	/// Auction_Favorite refreshes for other screens.
	/// </summary>
	public void OnClose()
	{
		RefreshUI.Remove("PlayerDetailBox");
		base.SetActive(false);
		RefreshUI.Action(RefreshType.Player_Growth);
		RefreshUI.Action(RefreshType.Auction_Favorite);
	}

	/// <summary>
	/// setInfo.boxType keeps the type as passed; only the local copy becomes Compare when both
	/// players exist. For example, Open(a, b, Defalut) shows the comparison page while boxType
	/// stays Defalut for the detail pages. Compare with a null second player still shows the
	/// comparison page.
	/// </summary>
	private void Apply(PlayerBase _player1, PlayerBase _player2, PlayerDetailBoxUI.Type type, int btnType, int rosterID)
	{
		this.setInfo.SetPlayers(_player1, _player2);
		this.setInfo.SetBoxType(type);
		this.setInfo.SetButtonType(btnType);
		if (_player1 != null && _player2 != null)
		{
			type = PlayerDetailBoxUI.Type.Compare;
		}
		if (type == PlayerDetailBoxUI.Type.Compare)
		{
			UIUtil.SetLabel(this.baseFrameUI.Title, 921014, null);
			this.TogglePlayerGroup.SetActive(true);
			this.TogglePlayer[2].value = true;
			this.SetPage(PlayerDetailBoxUI.ToggleType.Compare);
			this.playerCompareUI.Apply(rosterID, this.setInfo, new Action<int, int, int>(this.OnPositionChange), new Action<int, int, int>(this.OnPlayerChange));
		}
		else
		{
			UIUtil.SetLabel(this.baseFrameUI.Title, 921013, null);
			this.TogglePlayerGroup.SetActive(false);
			this.OnPlayer1();
		}
	}

	/// <summary>
	/// Keeps exactly one of the two pages active.
	/// </summary>
	private void SetPage(PlayerDetailBoxUI.ToggleType type)
	{
		if (type == PlayerDetailBoxUI.ToggleType.Compare)
		{
			this.playerCompareUI.gameObject.SetActive(true);
			this.playerDetailUI.gameObject.SetActive(false);
		}
		else
		{
			this.playerCompareUI.gameObject.SetActive(false);
			this.playerDetailUI.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing without a main player. Each call reapplies the detail UI with the main player's
	/// ownership flag, the box type, the button and all four action callbacks.
	/// </summary>
	public void OnPlayer1()
	{
		if (this.setInfo.mainPlayer != null)
		{
			this.SetPage(PlayerDetailBoxUI.ToggleType.Player1);
			this.playerDetailUI.Apply(this.setInfo.mainPlayer, this.setInfo.isMyMain, this.setInfo.boxType, this.setInfo.detailButton, new Action<int, List<TrainingPoint>>(this.OnTrainingAction), new Action<int>(this.OnTrainingClearAction), new Action<int, List<ExpPoint>>(this.OnExpAction), new Action<int>(this.OnShopAction));
		}
	}

	/// <summary>
	/// Same as OnPlayer1 for the sub player, using isMySub.
	/// </summary>
	public void OnPlayer2()
	{
		if (this.setInfo.subPlayer != null)
		{
			this.SetPage(PlayerDetailBoxUI.ToggleType.Player2);
			this.playerDetailUI.Apply(this.setInfo.subPlayer, this.setInfo.isMySub, this.setInfo.boxType, this.setInfo.detailButton, new Action<int, List<TrainingPoint>>(this.OnTrainingAction), new Action<int>(this.OnTrainingClearAction), new Action<int, List<ExpPoint>>(this.OnExpAction), new Action<int>(this.OnShopAction));
		}
	}

	public void OnPlayerCompare()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.SetPage(PlayerDetailBoxUI.ToggleType.Compare);
	}

	/// <summary>
	/// Remembers the player and registers OnShopClose for the next Shop_Close, replacing any
	/// earlier registration under the same key, then opens the shop popup.
	/// </summary>
	private void OnShopAction(int uID)
	{
		this.tempUID = uID;
		RefreshUI.Remove("PlayerDetailBox_ExpSHOP");
		RefreshUI.Register("PlayerDetailBox_ExpSHOP", RefreshType.Shop_Close, new Action(this.OnShopClose), true);
		ShopPopUp.Open(3, 0);
	}

	/// <summary>
	/// Reopens through the static Open as a single-player Type.Exp box with the stored button type;
	/// PlayerTrainingUI starts on its Exp tab for that type. If tempUID matches neither stored
	/// player, nothing happens.
	/// </summary>
	private void OnShopClose()
	{
		PlayerBase playerBase = this.setInfo.FindPlayer(this.tempUID);
		if (playerBase != null)
		{
			PlayerDetailBoxUI.Open(playerBase, null, PlayerDetailBoxUI.Type.Exp, this.setInfo.buttonTypeNo, 0);
		}
	}

	/// <summary>
	/// The arguments are ignored; the box closes only when a listener is set, right after calling
	/// it.
	/// </summary>
	private void OnPositionChange(int roster, int uniqueID1, int uniqueID2)
	{
		if (this.onChangePosition != null)
		{
			this.onChangePosition();
			this.OnClose();
		}
	}

	/// <summary>
	/// Same rule as OnPositionChange, for onChangePlayer.
	/// </summary>
	private void OnPlayerChange(int roster, int uniqueID1, int uniqueID2)
	{
		if (this.onChangePlayer != null)
		{
			this.onChangePlayer();
			this.OnClose();
		}
	}

	/// <summary>
	/// Forwards the card's added stat points to GProtocol; nothing local changes here.
	/// </summary>
	private void OnTrainingAction(int nUniqueID, List<TrainingPoint> addStatList)
	{
		GProtocol.OnSend_R_TEAMCARD_UPDATE_STAT(nUniqueID, addStatList);
	}

	private void OnTrainingClearAction(int nUniqueID)
	{
		GProtocol.OnSend_R_TEAMCARD_RESET_STAT(nUniqueID);
	}

	private void OnExpAction(int nUniqueID, List<ExpPoint> useExpList)
	{
		GProtocol.OnSend_R_TEAMCARD_USE_EXPITEM(nUniqueID, useExpList);
	}

	private void RefreshRecord(PlayerRecordInfo info)
	{
		this.playerDetailUI.RefreshRecord(info);
	}

	private void RefreshAuction(WeeklyPrice auctionOldData)
	{
		this.playerDetailUI.RefreshAuction(auctionOldData);
	}

	private void RefreshTraining(PlayerBase player)
	{
		this.playerDetailUI.RefreshTraining(player);
	}

	private void RefreshPrice()
	{
		this.playerDetailUI.RefreshPrice();
	}

	/// <summary>
	/// Creates a fresh SetInfo, so each Init discards earlier per-opening state. The recharter hook
	/// is set only when the whole PlayerDetailUI chain exists; the true result is not read by Init.
	/// </summary>
	private bool Initialize()
	{
		this.setInfo = new PlayerDetailBoxUI.SetInfo();
		if (null != this.playerDetailUI && null != this.playerDetailUI.playerDefaultInfoUI && null != this.playerDetailUI.playerDefaultInfoUI.DetailStateUI)
		{
			this.playerDetailUI.playerDefaultInfoUI.DetailStateUI.onRecharterEvent = new dgOnUIEventArg1(this.OnRecharter);
		}
		return true;
	}

	/// <summary>
	/// Hands the card to the recharter together with the shared Adjust delegate.
	/// </summary>
	private void OnRecharter(int uID)
	{
		int uIDNo = uID;
		if (adjustAction == null)
		{
			adjustAction = new Action(PlayerDetailBoxUI.Adjust);
		}
		Manage.App.Recharter.OnRecharterPlayer(uIDNo, adjustAction);
	}
}
