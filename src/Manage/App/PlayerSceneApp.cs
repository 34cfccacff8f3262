/*
 * Runs the player contract-renewal flow and the skill re-grant flow, plus two message-box
 * callbacks. The classes are static and keep state between opening a dialog and handling its OK.
 * Renewal refuses rental cards, empty lists and cards at the renewal cap. It then shows either a
 * single-card confirm box priced from the contract table or a batch popup. Both paths register the
 * stored refresh action and send the request on OK. Skill re-grant stores the card ID, shows both
 * prices, and rechecks card and balances on OK before sending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Manage.App
{
	internal static class Recharter
	{
		/// <summary>
		/// Card IDs kept for the single-card confirm callback; set only when exactly one card
		/// passes the checks.
		/// </summary>
		private static List<int> lstRecharterIDs;

		/// <summary>
		/// Overwritten on every OnRecharterPlayer call, even when the checks then fail, and handed
		/// to RefreshUI just before the request is sent.
		/// </summary>
		public static Action onRefreshEvent;
		public static Action onCloseEvent;

		/// <summary>
		/// Dialog callbacks are built on first use and reused afterwards.
		/// </summary>
		private static dgMsgInvoke msgShopMovePoint;
		private static dgMsgInvoke msgRecharterPlayer;
		private static PlayerRecharterBoxUI.dgOnRecharterOK recharterOK;
		public static bool OnRecharterPlayer(int uID, Action actionEvent = null)
		{
			List<int> lstIDs = new List<int>();
			// A zero or negative ID leaves the list empty, which the validity check answers with
			// an alert.
			if (0 < uID) lstIDs.Add(uID);

			return OnRecharterPlayer(lstIDs, actionEvent);
		}
		public static bool OnRecharterPlayer(List<int> uIDs, Action actionEvent = null)
		{
			onRefreshEvent = actionEvent;
			// For a single card this is false even after its confirm box opens, because the
			// request is sent only from that box's OK callback.
			if (false == IsCheckRecharterAble(uIDs)) return false;

			return true;
		}
		public static bool IsRecharterMoney(PlayerBase player, out int cost)
		{
			cost = 0;
			if (null != player)
			{
				ManageContractData kCTData = ManageContractTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
				if (null != kCTData)
				{
					// Price grows with renewals used. A table cost of 100 with remainRecharter 27
					// gives 100 * 3 = 300. With a positive table cost, a remainRecharter of 30 or
					// more gives zero or less, which is logged and returns false.
					cost = kCTData.cost * (30 - player.remainRecharter);
					if (0 >= cost)
					{
						Debug.LogErrorFormat("[RECHARTER] player({0}) recharter cost value ({1})", player.uniqueID, cost);
						return false;
					}
					return true;
				}
			}
			return false;
		}
		public static int GetRecharterMoney(PlayerBase player)
		{
			if (null != player)
			{
				ManageContractData kCTData = ManageContractTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
				if (null != kCTData)
				{
					int cost = kCTData.cost * (30 - player.remainRecharter);
					if (0 >= cost)
					{
						Debug.LogErrorFormat("[RECHARTER] player({0}) recharter cost value ({1})", player.uniqueID, cost);
						return 0;
					}
					return cost;
				}
			}
			return 0;
		}
		private static bool IsCheckRecharterAble(List<int> uIDs)
		{
			// 랜탈 데이터 유뮤 검사
			foreach (int uID in uIDs)
			{
				PlayerBase card = Manage.Utility.FindPlayerCard(uID);
				if (null != card && true == card.isRentalCard)
				{
					// Any rental card stops the whole request; the message differs between batch
					// and single requests.
					if(1 < uIDs.Count) MessageBoxUI.Open(MsgType.Ok, 925244);
					else MessageBoxUI.Open(MsgType.Ok, 925245);
					return false;
				}
			}

			// 재계약 가능여부 확인
			return IsValidByRecharter(uIDs);
		}
		private static bool IsValidByRecharter(List<int> uIDs)
		{
			if (0 >= uIDs.Count)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 925001, 925247);
				return false;
			}
			List<PlayerBase> lstCards = new List<PlayerBase>();
			foreach (int uID in uIDs)
			{
				PlayerBase card = Manage.Utility.FindPlayerCard(uID);
				if (null != card)
				{
					if (true == card.isMaxRecharter)
					{
						MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 925001, 925248);
						return false;
					}
					// A single card goes through a message box instead of the batch popup and
					// always ends with false here.
					if (1 == uIDs.Count)
					{
						PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(card.cardKind);
						if (null != kindData)
						{
							lstRecharterIDs = uIDs;
							string strContent = Manage.Utility.GetStringFormat(925011, Card.Utility.GetYearText(card.playerData), Manage.Utility.GetString(kindData.stringID), card.name);
							// 재계약 POINT 여부
							int cost = 0;
							if (IsRecharterMoney(card, out cost))
							{
								// Too few points opens a question box whose OK goes to the point
								// shop; otherwise a confirm box shows the price.
								if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < cost)
								{
									if (null == msgShopMovePoint) msgShopMovePoint = new dgMsgInvoke(OnMsgShopMoveRefreshPoint);
									MessageBoxUI.Open(MsgType.Ok, msgShopMovePoint, NotiType.Question, 925819, 900306);
								}
								else
								{
									if (null == msgRecharterPlayer) msgRecharterPlayer = new dgMsgInvoke(OnMsgRecharterPlayer);
									MessageBoxUI.Open(MsgType.Ok, msgRecharterPlayer, NotiType.Alert, Manage.Utility.GetString(925001), strContent, null, null, -1, cost);
								}
							}
						}
						return false;
					}
					// Batch path: IDs with no card are skipped, so the popup can get fewer cards
					// than were requested.
					lstCards.Add(card);
				}
			}
			PlayerRecharterBoxUI popUp = PlayerRecharterBoxUI.Open(lstCards);
			if (null != popUp)
			{
				if (null == recharterOK) recharterOK = new PlayerRecharterBoxUI.dgOnRecharterOK(OnSend_R_TEAMCARD_RECHARTER);
				// The popup's OK sends the renewal for the list it passes back; cancel has no
				// handler.
				popUp.onRecharterOK = recharterOK;
				popUp.onRecharterCancel = null;
			}
			return true;
		}
		private static void OnMsgShopMoveRefreshPoint(MsgID id)
		{
			if (MsgID.Ok == id)
			{
				ShopPopUp.Open(6, 1);		// POINT
			}
		}
		private static void OnMsgShopMoveRefreshCash(MsgID id)
		{
			if (MsgID.Ok == id)
			{
				ShopPopUp.Open(6, 0);		// 캐시샵
			}
		}
		private static void OnMsgRecharterPlayer(MsgID id)
		{
			if (MsgID.Ok == id && null != lstRecharterIDs && 0 < lstRecharterIDs.Count)
			{
				OnSend_R_TEAMCARD_RECHARTER(lstRecharterIDs);
			}
		}
		private static void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
		{
			// Any earlier entry under this key is removed before the current onRefreshEvent is
			// registered, and both happen before the request goes out.
			RefreshUI.Remove("PlayerRecharter");
			RefreshUI.Register("PlayerRecharter", RefreshType.Player_Recharter, onRefreshEvent, true);
			Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
		}
	}
	internal static class PlayerSkill
	{
		private static int selectUID;
		private static dgMsgInvoke msgSkillChange;

		public static void OnPlayerSkillChange(int uID)
		{
			PlayerBase playerBase = 0 >= uID ? null : Singleton<CardManager>.Inst.FindCard(uID);
			if (null != playerBase)
			{
				SkillChangeCostData data = SkillChangeCostTBL.GetData(playerBase.cardKind);
				if (null != data)
				{
					selectUID = uID;
					if (null == msgSkillChange) msgSkillChange = new dgMsgInvoke(OnMsgSkillChange);
					MessageBoxUI.Open(MsgType.Ok, msgSkillChange, NotiType.Notification, 0, 925009, 0, 0, data.skillChangeCash, data.skillChangeMoney);
					return;
				}
			}
			MessageUI.Active(933118, -1.0f, true, false, null, true);
		}
		private static void OnMsgSkillChange(MsgID id)
		{
			if (MsgID.Ok == id)
			{
				OnSend_PLAYER_SKILL(selectUID);
			}
		}
		private static void OnSend_PLAYER_SKILL(int uID)
		{
			// Card and cost row are looked up again at OK time; if either is missing, the same
			// message as at opening is shown.
			PlayerBase playerBase = 0 >= uID ? null : Singleton<CardManager>.Inst.FindCard(uID);
			if (null != playerBase)
			{
				SkillChangeCostData data = SkillChangeCostTBL.GetData(playerBase.cardKind);
				if (null != data)
				{
					// Either balance falling short stops the request; points are checked before
					// cash.
					if (false == Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, data.skillChangeMoney)) return;
					if (false == Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, data.skillChangeCash)) return;
					Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
					return;
				}
			}
			MessageUI.Active(933118, -1.0f, true, false, null, true);
		}
	}
	internal static class CallBackMsg
	{
		public static void OnExtendPlayerInven(MsgID id)
		{
			if (MsgID.Ok == id) AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Lobby);
		}
		public static void OnChangeGoldShopScene(MsgID id)
		{
			if (MsgID.Ok == id)
			{
				ShopPopUp.Open(6, 1);		// 골드
			}
		}
	}
}
