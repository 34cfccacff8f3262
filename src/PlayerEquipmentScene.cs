/*
 * Runs a two-step equipment screen: the user picks a player, then works on unequipped gear by
 * equipping, unequipping, deleting, levelling up or transcending it. Enter attaches each UI
 * callback to a handler here, registers the two step panels with a state manager and opens on the
 * player step. The shared setInfo holds the selected player, the filters, the sort order and the
 * chosen equipment; every handler reads or updates it and the panels redraw from it. Equip,
 * unequip and delete first store their ids in tmp fields and open a confirmation box. The server
 * request is sent from that box's callback, and only on Ok.
 */
using System.Collections.Generic;
using TeamManage;
using TeamManage.Equip;
using Utility = Manage.Utility;
using Debug = UnityEngine.Debug;

public class PlayerEquipmentScene : TeamManageSubScene, EquipManageScene.IRefresh
{
	/// <summary>
	/// Ids are stored before a confirmation box opens, because the MsgID callbacks receive only the
	/// button pressed. The next equip, unequip or delete overwrites them.
	/// </summary>
	private int tmpPlayerId;
	private int tmpEquipUID;
	private int[] tmpItemIDs;
	private int[] tmpDeleteEquipUniqueIDs;

	public TStateManager<PlayerEquipManage.StepType> stateMgr { get; private set; }
	public PlayerEquipmentSceneUI uiPlayerEquipment { get; private set; }
	public PlayerEquipManage.SetInfo setInfo { get; private set; }
	public ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

	public PlayerEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.PlayerEquip, bRootScene, bBackScene)
	{
		// setInfo is created once per scene object and kept across Enter and Exit; Exit clears
		// only its selected player.
		setInfo = new PlayerEquipManage.SetInfo();
		setInfo.ResetSelPlayer();
	}
	public override void Enter()
	{
		base.Enter();

		// A player chosen elsewhere is taken over from the global selection. The position filter
		// comes from that player's main position and the roster filter from the stored roster
		// number. The global selection is then cleared so that a later Enter does not reuse it.
		if (TeamManage.App.Utility.isSelPlayer)
		{
			setInfo.SetPlayer(TeamManage.App.Utility.selPlayer);
			setInfo.SetPosFilterType(GetConvertPosFilterType(setInfo.selPlayer.mainPosition));
			setInfo.SetRosterFilterType((RosterType)TeamManage.App.Utility.rosterNo);
			TeamManage.App.Utility.ClearSelPlayer();
		}

		MainBottomUI.Active(MainBottomUI.Type.Default,
			TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.EquipManage), null);

		AppScene.Change((int)sceneType);

		// Handlers are attached here, before the first ChangeStepState, so that the step panels
		// have them when a step becomes active.
		uiPlayerEquipment = sceneUI.ActivePlayerEquipmentSceneUI();
		if (null != uiPlayerEquipment)
		{
			// Event
			{
				// PlayerSelect
				{
					uiPlayerEquipment.uiPlayerSelect.onEnterEvent = ApplyPlayerSelectUI;
					uiPlayerEquipment.uiPlayerSelect.onClickCard = OnClickPlayer;
					uiPlayerEquipment.uiPlayerSelect.onChangeStep = ChangeStepState;
					uiPlayerEquipment.uiPlayerSelect.onSelectPlayerEquip = OnSelectPlayerModeEquip;

					// PlayerSelect / PlayerList
					{
						uiPlayerEquipment.uiPlayerSelect.uiPlayerList.onRosterFilter = OnClickRosterFilter;
						uiPlayerEquipment.uiPlayerSelect.uiPlayerList.onClickFilterBox = OnOpenPositionFilterBox;
						uiPlayerEquipment.uiPlayerSelect.uiPlayerList.onClickSortBox = OnOpenPlayerSortBox;
						uiPlayerEquipment.uiPlayerSelect.uiPlayerList.onPosFilter = OnClickPositionFilter;
						uiPlayerEquipment.uiPlayerSelect.uiPlayerList.onPlayerSort = OnClickPlayerSort;
					}

					// PlayerSelect / PlayerModeInfo
					{
						uiPlayerEquipment.uiPlayerSelect.onEquipExpUp = OnPlayerModeExpUp;
						uiPlayerEquipment.uiPlayerSelect.onEquipTranscend = OnPlayerModeTranscend;
						uiPlayerEquipment.uiPlayerSelect.onEquipDetail = OnPlayerModeEquipDetailOk;
						uiPlayerEquipment.uiPlayerSelect.onEquipCancel = OnPlayerModeEquipCancel;
					}
				}

				// EquipSelect
				{
					uiPlayerEquipment.uiEquipSelect.onEnterEvent = ApplyEquipSelectUI;
					uiPlayerEquipment.uiEquipSelect.onOnEquip = OnEquip;
					uiPlayerEquipment.uiEquipSelect.onUnEquip = OnUnEquip;
					uiPlayerEquipment.uiEquipSelect.onEquipDelete = OnDelete;
					uiPlayerEquipment.uiEquipSelect.onChangeStep = ChangeStepState;
					uiPlayerEquipment.uiEquipSelect.onSelectEquip = OnSelectEquip;
					uiPlayerEquipment.uiEquipSelect.onSelectPlayerEquip = OnSelectPlayerEquip;

					// EquipSelect / EquipList
					{
						uiPlayerEquipment.uiEquipSelect.uiEquipList.onClickFilterBox = OnOpenEquipFilterBox;
						uiPlayerEquipment.uiEquipSelect.uiEquipList.onClickSortBox = OnOpenEquipSortBox;
						uiPlayerEquipment.uiEquipSelect.uiEquipList.onFilterType = OnClickEquipFilter;
						uiPlayerEquipment.uiEquipSelect.uiEquipList.onSortType = OnClickEquipSort;
					}

					// EquipSelect / EquipInfo
					{
						uiPlayerEquipment.uiEquipSelect.onEquipExpUp = OnEquipModeExpUp;
						uiPlayerEquipment.uiEquipSelect.onEquipTranscend = OnEquipModeTranscend;
						uiPlayerEquipment.uiEquipSelect.onEquipDetail = OnEquipModeEquipDetailOk;
						uiPlayerEquipment.uiEquipSelect.onEquipCancel = OnEquipModeEquipCancel;
					}
				}
			}
		}

		// A new state manager is built on every Enter, and each step value is mapped to the step
		// panel that handles it.
		stateMgr = new TStateManager<PlayerEquipManage.StepType>();
		if (null != stateMgr)
		{
			stateMgr.Initialize();
			stateMgr.Add(PlayerEquipManage.StepType.PlayerSelect, uiPlayerEquipment.uiPlayerSelect);
			stateMgr.Add(PlayerEquipManage.StepType.EquipSelect, uiPlayerEquipment.uiEquipSelect);
		}

		// All panels are hidden first, so only the step chosen next is left visible.
		uiPlayerEquipment.SetActiveAll(false);
		ChangeStepState(PlayerEquipManage.StepType.PlayerSelect);
	}
	public override void Exit()
	{
		// The selected player is cleared, so the next Enter starts from the global selection or
		// from the first listed player.
		if (null != setInfo) setInfo.ResetSelPlayer();

		if (null != uiPlayerEquipment)
		{
			uiPlayerEquipment = null;
			sceneUI.InactivePlayerEquipmentSceneUI();
		}

		base.Exit();
	}

	public override bool OnBack()
	{
		// From the equipment step, back returns to the player step and reports true; on the player
		// step it returns false and leaves the back action to the caller.
		if (null != stateMgr &&
			PlayerEquipManage.StepType.EquipSelect == stateMgr.currentState)
		{
			ChangeStepState(PlayerEquipManage.StepType.PlayerSelect);
			return true;
		}
		return false;
	}

	public override void Adjust()
	{
	}

	//-----------------------------

	public void Refresh()
	{
		// Re-runs ChangeStepState with the current step instead of redrawing directly, so the same
		// guard and state change apply.
		ChangeStepState(stateMgr.currentState);
	}

	//-----------------------------
	public void ChangeStepState(PlayerEquipManage.StepType selStepType)
	{
		// The equipment step needs a selected player. Without one, a message is shown and both the
		// step and setInfo stay unchanged.
		if (selStepType == PlayerEquipManage.StepType.EquipSelect && setInfo.isSelPlayer == false)
		{
			MessageUI.Active(925730, 1.5f, true, false, null);
			return;
		}

		// The step is stored in setInfo before the state manager switches, so setInfo already
		// reports the new step.
		setInfo.SetStepType(selStepType);
		stateMgr.ChangeState(selStepType, true);
	}

	//-----------------------------
	public void ApplyPlayerSelectUI()
	{
		// Each time the player list is shown, the equipment filter goes back to All.
		setInfo.SetEquipFilterType(EquipFilterType.All);

		List<PlayerBase> playerBases = GetPlayerBaseList(setInfo);

		if (null != playerBases && 0 < playerBases.Count)
		{
			// Sorting comes before the default pick, so with no selection the first player in the
			// current sort order becomes selected.
			GetSortList(setInfo, ref playerBases);

			if (!setInfo.isSelPlayer)
			{
				setInfo.SetPlayer(playerBases[0]);
			}

			uiPlayerEquipment.uiPlayerSelect.Apply(setInfo, GetPlayerBaseList(setInfo));
		}
		else
		{
			// When the roster is empty or missing, a message is shown, but the list panel is still
			// applied below with that result.
			MessageUI.Active(925254, 1.5f, true, false, null);
		}
		uiPlayerEquipment.uiPlayerSelect.Apply(setInfo, GetPlayerBaseList(setInfo));
	}

	public void ApplyEquipSelectUI()
	{
		uiPlayerEquipment.uiEquipSelect.Apply(setInfo, GetEquipItemList());
	}

	//-----------------------------
	private List<PlayerBase> GetPlayerBaseList(PlayerEquipManage.SetInfo setInfo)
	{
		// None gives players outside any roster, and RosterA and RosterB pass the enum's int value
		// as the roster number. Any other value gives null, which ApplyPlayerSelectUI handles like
		// an empty list.
		switch (setInfo.rosterFilterType)
		{
			case RosterType.None: return cardMgr.GetNonRosterPlayers();
			case RosterType.RosterA: return cardMgr.GetRosterPlayers((int)setInfo.rosterFilterType);
			case RosterType.RosterB: return cardMgr.GetRosterPlayers((int)setInfo.rosterFilterType);
		}
		return null;
	}

	/// <summary>
	/// Sorts in place; the ref is never reassigned. HighOverall and LowOverall use the same
	/// comparer, and LowOverall reverses the sorted list. Any other sort type leaves the order as
	/// it is.
	/// </summary>
	private void GetSortList(PlayerEquipManage.SetInfo setInfo, ref List<PlayerBase> pbs)
	{
		if (null == pbs || pbs.Count <= 0) return;

		switch (setInfo.playerSortType)
		{
			case PlayerSortType.Latest:
				pbs.Sort(TeamManage.Utility.GetPlayerCompareLatest);
				break;
			case PlayerSortType.HighOverall:
				pbs.Sort(TeamManage.Utility.GetRosterInvenCompare);
				break;
			case PlayerSortType.LowOverall:
				pbs.Sort(TeamManage.Utility.GetRosterInvenCompare);
				pbs.Reverse();
				break;
		}
	}

	private void OnClickPlayer(int uID)
	{
		// Clicking the player who is already selected does nothing, and an unknown uid is ignored.
		if (setInfo.selPlayerUID == uID) return;

		PlayerBase pBase = cardMgr.FindCard(uID);
		if (null != pBase)
		{
			setInfo.SetPlayer(pBase);
			uiPlayerEquipment.uiPlayerSelect.SetPlayerSelected(setInfo);
		}
	}

	private void OnClickRosterFilter(RosterType type)
	{
		// Roster B can be chosen only when roster 2 is valid; otherwise a message is shown. This
		// check runs before the same-filter check, so every click on an invalid roster B shows the
		// message again.
		if (type == RosterType.RosterB && Singleton<RosterManager>.Inst.IsValidRoster(2) == false)
		{
			MessageUI.Active(929069, 1.5f, true, false, null);
			return;
		}

		if (setInfo.rosterFilterType == type) return;

		setInfo.SetRosterFilterType(type);
		ApplyPlayerSelectUI();
	}
	private void OnOpenPositionFilterBox()
	{
		uiPlayerEquipment.uiPlayerSelect.uiPlayerList.OpenFilterBox(setInfo);
	}
	private void OnOpenPlayerSortBox()
	{
		uiPlayerEquipment.uiPlayerSelect.uiPlayerList.OpenSortBox(setInfo);
	}

	private void OnClickPositionFilter(PlayerFilterType type)
	{
		// Position filter and sort only refresh the list view through RefreshFilter instead of
		// rebuilding it, and the selected player is kept.
		if (setInfo.posFilterType == type) return;

		setInfo.SetPosFilterType(type);
		uiPlayerEquipment.uiPlayerSelect.RefreshFilter(setInfo);

	}
	private void OnClickPlayerSort(PlayerSortType type)
	{
		if (setInfo.playerSortType == type) return;

		setInfo.SetSortType(type);
		uiPlayerEquipment.uiPlayerSelect.RefreshFilter(setInfo);
	}

	/// <summary>
	/// Maps a player's main position to the filter the list opens with. FB, SB and TB map to the
	/// 1B, 2B and 3B filters; None, P, Max and any unlisted value fall back to PosAll.
	/// </summary>
	private PlayerFilterType GetConvertPosFilterType(PlayerPosition type)
	{
		switch (type)
		{
			case PlayerPosition.DH: return PlayerFilterType.PosDH;
			case PlayerPosition.C: return PlayerFilterType.PosC;
			case PlayerPosition.FB: return PlayerFilterType.Pos1B;
			case PlayerPosition.SB: return PlayerFilterType.Pos2B;
			case PlayerPosition.TB: return PlayerFilterType.Pos3B;
			case PlayerPosition.SS: return PlayerFilterType.PosSS;
			case PlayerPosition.LF: return PlayerFilterType.PosLF;
			case PlayerPosition.CF: return PlayerFilterType.PosCF;
			case PlayerPosition.RF: return PlayerFilterType.PosRF;
			case PlayerPosition.SP: return PlayerFilterType.PosSP;
			case PlayerPosition.RP: return PlayerFilterType.PosRP;
			case PlayerPosition.CP: return PlayerFilterType.PosCP;
			case PlayerPosition.None :
			case PlayerPosition.P:
			case PlayerPosition.Max: return PlayerFilterType.PosAll;
		}
		return PlayerFilterType.PosAll;
	}

	//-----------------------------
	private void OnOpenEquipFilterBox()
	{
		uiPlayerEquipment.uiEquipSelect.uiEquipList.OpenFilterBox(setInfo);
	}
	private void OnOpenEquipSortBox()
	{
		uiPlayerEquipment.uiEquipSelect.uiEquipList.OpenSortBox(setInfo);
	}

	private void OnClickEquipFilter(EquipFilterType type)
	{
		// Changing the equipment filter or sort also clears the stored equipment list id before
		// the list refreshes.
		if (setInfo.equipFilterType == type) return;

		setInfo.SetEquipFilterType(type);
		setInfo.ResetEquipListEquipID();
		uiPlayerEquipment.uiEquipSelect.RefreshFilter(setInfo);
	}
	private void OnClickEquipSort(EquipSortType type)
	{
		if (setInfo.equipSortType == type) return;

		setInfo.SetEquipSortType(type);
		setInfo.ResetEquipListEquipID();
		uiPlayerEquipment.uiEquipSelect.RefreshFilter(setInfo);
	}

	private void OnSelectEquip(EquipBase _eqBase)
	{
		setInfo.SetSelectEquip(_eqBase);
		uiPlayerEquipment.SetSelected(setInfo);
	}

	private void OnSelectPlayerModeEquip(int itemID)
	{
		// 선택된 장비 ItemID //
		setInfo.SetPlayerModeItemID(itemID);

		// UI 갱신
		uiPlayerEquipment.SetSelected(setInfo);
	}

	private void OnSelectPlayerEquip(int itemID)
	{
		// 선택된 장비 ItemID //
		setInfo.SetEquipModeItemID(itemID);

		// UI 갱신
		uiPlayerEquipment.SetSelected(setInfo);
	}

	private List<EquipBase> GetEquipItemList()
	{
		// The selected equipment is cleared before the list is handed over, so each rebuild of the
		// equipment step starts with nothing selected.
		setInfo.SetSelectEquip(null);

		return equipMgr.GetNoneEquips();
	}

	private void OnEquip()
	{
		OnEquip(setInfo.selPlayer, setInfo.equipBase);
	}
	private void OnEquip(PlayerBase playerBase, EquipBase _eqBase)
	{
		// Both player and equipment must be set; otherwise the current step is refreshed and an
		// error is logged. Equipment whose isEQData is false is skipped without any prompt.
		if (null == playerBase || null == _eqBase)
		{
			Refresh();
			Debug.LogError("ERROR!!!!!!");
			return;
		}

		tmpPlayerId = playerBase.uniqueID;
		tmpEquipUID = _eqBase.uniqueID;

		if (_eqBase.isEQData)
		{
			string eqMsgStr = string.Empty;

			// The prompt depends on the slot. An empty slot formats a message with the new item's
			// name; a filled slot formats one with the stat name and value from addStat[0] of the
			// old item and then of the new one.
			EquipUnit oldEqData = playerBase.GetEquip((EquipType)_eqBase.equipType);
			if (oldEqData.isEquip == false)
			{
				eqMsgStr = Utility.GetStringFormat(929066, Utility.GetItemName(_eqBase.itemID));
			}
			else
			{
				string oldEqStatName = Utility.GetAddStatName(oldEqData.equipData.addStat[0].statType);
				string newEqStatName = Utility.GetAddStatName(_eqBase.equipData.addStat[0].statType);

				eqMsgStr = string.Format(Utility.GetString(929068),
					oldEqStatName,
					oldEqData.equipData.addStat[0].statValue,
					newEqStatName,
					_eqBase.equipData.addStat[0].statValue);
			}

			// The Ok/Cancel box calls the MsgID overload of OnEquip, which sends the ids stored
			// above.
			MessageBoxUI.Open(MsgType.OkCancel, OnEquip, NotiType.Question,
							  Utility.GetString(929034), eqMsgStr);
		}
	}
	private void OnEquip(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			sceneProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(tmpPlayerId, tmpEquipUID);
		}
	}

	private void OnUnEquip()
	{
		// Both costs start at -1. Cost type 1 charges points and any other type charges cash, so
		// one of them stays -1. For example, type 1 with value 500 gives costPoint 500 and
		// costCash -1.
		int costPoint = -1;
		int costCash = -1;

		// Nothing happens unless a player is selected and an item is chosen in the equipment mode.
		if (setInfo.isSelPlayer && setInfo.isEquipModeItem)
		{
			if (null != setInfo.equipModeEQBase)
			{
				// With no grade entry, both costs stay -1 and no money check runs before the
				// dialog opens.
				var grData = EquipGradeRelieveTBL.GetData(setInfo.equipModeEQBase.grade);
				if (null != grData)
				{
					if (grData.gradeRelieveCostType == 1)
					{
						costPoint = grData.gradeRelieveCostValue;
					}
					else
					{
						costCash = grData.gradeRelieveCostValue;
					}

					// If either money check fails, the method returns without a dialog.
					if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, costPoint) == false) return;
					if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, costCash) == false) return;
				}

				// The server call takes an array of item ids, so the one unique id is wrapped in a
				// one-element array and kept with the player uid for OnUnequip.
				int[] items = new int[1] { setInfo.equipModeEQBase.uniqueID };
				tmpPlayerId = setInfo.selPlayerUID;
				tmpItemIDs = items;

				string eqMsgStr = string.Format(Utility.GetString(929123));

				MessageItemCostBoxUI.OpenDialog(setInfo.equipModeEQBase, MsgType.OkCancel, OnUnequip, NotiType.Question,
										  Utility.GetString(929034), eqMsgStr, null, null, costCash, costPoint);
			}
			else
			{
				// 선택한 장비가 없다. //
				MessageUI.Active(932104, 1.5f, true, false, null);
				return;
			}
		}
	}
	private void OnUnequip(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			sceneProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(tmpPlayerId, tmpItemIDs);
		}
	}

	private void OnDelete()
	{
		// Only acts when setInfo holds equipment data; deletion works by that equipment's unique
		// id.
		if (setInfo.isEQData)
		{
			OnDelete(setInfo.eqUniqueID);
		}
	}
	private void OnDelete(int eqUniqueID)
	{
		// The array is set before the lookup so the Ok callback can send it. If the lookup fails,
		// it is reset to null and only an Ok notice with no callback is shown, so no delete
		// request follows.
		tmpDeleteEquipUniqueIDs = new int[1] { eqUniqueID };
		EquipBase eqBase = equipMgr.FindEquip(eqUniqueID);
		if (null != eqBase)
		{
			string eqMsgStr = string.Format(Utility.GetString(929040),
					Utility.GetString(eqBase.itemData.itemName));

			MessageBoxUI.Open(MsgType.OkCancel, OnDelete, NotiType.Question,
							  Utility.GetString(929034), eqMsgStr);
		}
		else
		{
			tmpDeleteEquipUniqueIDs = null;

			MessageBoxUI.Open(MsgType.Ok, Utility.GetString(929059), null);
		}
	}
	private void OnDelete(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			sceneProtocol.OnSend_R_EQUIP_DELETE(tmpDeleteEquipUniqueIDs);
		}
	}

	//----
	private void OnPlayerModeExpUp()
	{
		OnEquipExpUp(setInfo.playerModeEQBase);
	}
	private void OnEquipModeExpUp()
	{
		OnEquipExpUp(setInfo.equipModeEQBase);
	}
	/// <summary>
	/// Level-up and transcend open the same upgrade box with the same two callbacks. They differ
	/// only in whether the player-mode or the equipment-mode selection is passed.
	/// </summary>
	private void OnEquipExpUp(EquipBase _eqBase)
	{
		if (null != _eqBase)
		{
			EquipItemUpgradeBoxUI.Open(
				_eqBase,
				OnEquipExpup,
				OnEquipTranscend);
		}
	}

	private void OnPlayerModeTranscend()
	{
		OnEquipTranscend(setInfo.playerModeEQBase);
	}
	private void OnEquipModeTranscend()
	{
		OnEquipTranscend(setInfo.equipModeEQBase);
	}
	private void OnEquipTranscend(EquipBase _eqBase)
	{
		if (null != _eqBase)
		{
			EquipItemUpgradeBoxUI.Open(
				_eqBase,
				OnEquipExpup,
				OnEquipTranscend);
		}
	}

	private void OnPlayerModeEquipDetailOk()
	{
		// Confirming the detail view and cancelling it do the same thing: the mode's chosen
		// equipment is reset and both panels redraw their selection.
		setInfo.ResetPlayerModeEquip();
		uiPlayerEquipment.SetSelected(setInfo);
	}
	private void OnEquipModeEquipDetailOk()
	{
		setInfo.ResetEquipModeEquip();
		uiPlayerEquipment.SetSelected(setInfo);
	}
	private void OnPlayerModeEquipCancel()
	{
		setInfo.ResetPlayerModeEquip();
		uiPlayerEquipment.SetSelected(setInfo);
	}
	private void OnEquipModeEquipCancel()
	{
		setInfo.ResetEquipModeEquip();
		uiPlayerEquipment.SetSelected(setInfo);
	}

	//--
	private void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
	{
		// Sends the box's result straight to the server: the target, the material equipment uids
		// and the item data.
		sceneProtocol.OnSend_R_EQUIP_EXPUP(eqUID, matEquipUIDs, itemDatas);
	}
	private void OnEquipTranscend(int eqUID, List<Net.GProtocol.TranscendItemInfo> srcItems)
	{
		// Transcend is sent as an enchant request with the target and its source items.
		sceneProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
	}
	//-----------------------------
}
