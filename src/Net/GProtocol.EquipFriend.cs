/*
 * Client-side handlers for equipment and friend messages: equip and unequip, mixing, experience
 * up, enchant, experience restore, deletion, event info, the equipment lists read at load time,
 * and the friend list, search, request, confirm, cancel, deny, delete and mileage exchanges. Each
 * OnSend_ method takes a per-protocol lock with Packet.Lock, shows the waiting UI, writes its
 * fields in a fixed order and sends. The matching OnRecv_ handler releases that lock and hides the
 * UI before reading anything. Most replies start with a result byte where 0 means success, and
 * only then are the remaining fields read in sequence and applied to the shared equipMgr, itemMgr,
 * cardMgr, friendMgr and userBase state. Fields the client does not use are still read, so every
 * later read stays aligned with the packet.
 */
using LitJson;
using Manage;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Net.GProtocol;

namespace Net
{
	public static partial class GProtocol
	{
		#region Equip
		/// <summary>
		/// 선수에게 아이템 착용 요청
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo)
		{
			// Unlock and hide the waiting UI before any read, so the early returns below for a
			// missing card or item still leave this protocol free for the next request.
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM);
			WaitingUI.Active(false);

			// Only a zero result carries the player UID, equip UID and slot byte. Any other value
			// is wrapped in a Result as it is and nothing more is read.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int playerUID = reader.ReadInt32();
				int equipUID = reader.ReadInt32();
				byte pos = reader.ReadByte();				

				//선수정보 로딩
                PlayerBase player = Utility.FindPlayerCard(playerUID);
				// When the card is not in the local collection, Result(0, 1001) is returned before
				// resultInfo or equipMgr are touched. Local state then stays as it was, even
				// though the server reported success.
				if (player == null)
					return new Result(0, 1001);//Net_PlayerCardNotFind
				
				//아이템 로딩
                EquipBase equipItem = equipMgr.FindEquip(equipUID);
				if (equipItem == null)
					return new Result(0, 1002);//Net_ItemNotFind

				// resultInfo is replaced only on this success path. On a failed result the caller
				// keeps the value it passed in.
				resultInfo = new PlayerEquipResultInfo(player);
				resultInfo.OnEquip(pos, equipItem);
                
                // The manager records which player now holds the equip, after resultInfo has
                // placed the item in slot pos.
                equipMgr.OnEquip(equipUID, playerUID);
			}
            return new Result(result);
		}
		/// <summary>
		/// 선수에게 아이템 해제 요청
		/// </summary>
		public static Result OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] eqUIDs)
        {
            // Packet.Lock fails while a request of this type is still pending. Result.Locked is
            // then returned before the waiting UI is shown.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM))
                return Result.Locked;
			
			WaitingUI.Active(true);
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM);
			// Layout: player UID, a one-byte count, then each equip UID as an int.
			writer.Serialize(pBaseUID);
			// The count is written as a byte, so the array length has to stay within 0 to 255 for
			// the count to match the UIDs that follow. For example, 256 UIDs would write a count
			// of 0.
			writer.Serialize((byte)eqUIDs.Length);
			for (int i = 0; i < eqUIDs.Length; i++)
				writer.Serialize(eqUIDs[i]);
			// A failed send returns Result.Failed without calling Packet.Unlock or hiding the
			// waiting UI.
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		public static Result OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM);
			WaitingUI.Active(false);
			
			byte result = reader.ReadByte();
			if (result == 0)
			{
                // The unequip reply starts with the new point and cash totals. As in every
                // currency-changing handler here, InitPrevExchange is called before Point_Change
                // and Cash_Change.
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);

                int playerUID = reader.ReadInt32();
                
                //선수정보 로딩
                PlayerBase player = Utility.FindPlayerCard(playerUID);
                // A missing card returns 1001 before the item count is read. None of the listed
                // items are then unequipped locally.
                if (player == null)
                    return new Result(0, 1001);//Net_PlayerCardNotFind

                resultInfo = new PlayerEquipResultInfo(player);
                
                // A count byte is followed by that many equip UIDs, each handled in turn.
                byte cnt = reader.ReadByte();
                for (byte i = 0; i < cnt; i++)
				{
					int eqUID = reader.ReadInt32();

					//아이템 로딩
                    EquipBase equipItem = equipMgr.FindEquip(eqUID);
					// A missing item stops the loop with Result(0, 1003). Items handled in earlier
					// iterations stay unequipped in resultInfo and equipMgr, and later ones are
					// left as they were.
					if (equipItem == null)
						return new Result(0, 1003);//Net_ItemNotFind

					// The item's type and ID are taken and passed to resultInfo before
					// equipMgr.UnEquip releases the item.
					resultInfo.UnEquip(equipItem.equipType, equipItem.itemID);
					equipMgr.UnEquip(equipItem);
				}
            }
			return new Result(result);
		}
		#endregion

		#region Equip-Crafting
		/// <summary>
		/// 장비아이템 합성을 요청 합니다.
		/// </summary>
		public static Result OnSend_R_EQUIP_ITEM_MIX(int[] eqUID)
		{
            if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX))
                return Result.Locked;

            WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX);
            // Mix request layout: a one-byte count, then each material equip UID. The same 0 to
            // 255 range applies to the array length.
            writer.Serialize((byte)eqUID.Length);
            for (int i = 0; i < eqUID.Length; i++)
                writer.Serialize(eqUID[i]);
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 장비아이템 합성 응답을 처리 합니다.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader, out int NewUid, out List<int> nMatrialList)
		{
            Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX);
            WaitingUI.Active(false);
            // Both out values are set first, so on failure the caller gets NewUid -1 and an empty
            // material list.
            nMatrialList = new List<int>();
            NewUid = -1;

            byte result = reader.ReadByte();
			if (result == 0)
			{
                // Success layout: new UID, item ID, an unused int, point total as a long, another
                // unused int, money as a long, then the material count and UIDs. The unused ints
                // are read only to keep the position.
                int nNewUID = reader.ReadInt32();
                int nItemID = reader.ReadInt32();
                reader.ReadInt32(); // nRemainTime
                long nRPoint = reader.ReadInt64();
                reader.ReadInt32(); // nCash
                long nMoney = reader.ReadInt64();

                NewUid = nNewUID;
                // The resulting item is added with 0 as its third argument before the materials
                // are removed.
                equipMgr.AddEquip(nNewUID, nItemID, 0);

                byte cnt = reader.ReadByte();
				for (byte i = 0; i < cnt; i++)
				{
					int matUID = reader.ReadInt32();
                    // Each consumed material is removed locally and also reported back through
                    // nMatrialList, in packet order.
                    equipMgr.RemoveEquip(matUID);
                    nMatrialList.Add(matUID);
				}

                userBase.InitPrevExchange();
                userBase.Point_Change(nRPoint);
                // The money value read above, not a cash field, is what goes to Cash_Change.
                userBase.Cash_Change(nMoney);
            }
            else
            {
                // Every non-zero result is logged here and returned unchanged.
                Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_ITEM_MIX Error {0}", result);
            }
			return new Result(result);
		}
		#endregion

		#region Equip-EXPUP
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs, List<ItemData> itemDatas)
		{
			// Rejects a null UID list, and rejects the case where both lists are empty. For
			// example, 0 equips and 0 items gives Failed, while 0 equips and 2 items goes on to
			// send.
			if (srcEquipUIDs == null || (srcEquipUIDs.Count <= 0 && itemDatas.Count <= 0))
				return Result.Failed;
            // Copies the list into an array so that the array overload below does the locking and
            // writing.
            int[] eqUIDs = new int[srcEquipUIDs.Count];
            for (int i = 0; i < srcEquipUIDs.Count; ++i)
                eqUIDs[i] = srcEquipUIDs[i];
			
			return OnSend_R_EQUIP_EXPUP(eqUID, eqUIDs, itemDatas);
		}

		/// <summary>
		/// 장비아이템 정보(경험치) 업그레이드를 요청 합니다.
		/// </summary>
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, int[] srcEquipUIDs, List<ItemData> itemDatas)
		{
			// The array overload does no emptiness check of its own. Callers that use it directly
			// skip the list overload's validation.
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXPUP))
				return Result.Locked;
			
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXPUP);
			// Layout: target UID, a byte count of source equips and their UIDs, then a byte count
			// of stackable items, each as unique ID plus stack count.
			writer.Serialize(eqUID);
			writer.Serialize((byte)srcEquipUIDs.Length);
			for (int i = 0; i < srcEquipUIDs.Length; i++)
				writer.Serialize(srcEquipUIDs[i]);
			
			writer.Serialize((byte)itemDatas.Count);
			for (int i = 0; i < itemDatas.Count; i++)
			{
				writer.Serialize(itemDatas[i].nUniqueID);
				writer.Serialize(itemDatas[i].nStackCount);
			}
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 장비아이템 정보(경험치) 업그레이드를 요청 합니다.
		/// </summary>
		public static Result OnRecv_A_EQUIP_EXPUP(PacketRead reader, ref EquipExpUpResultInfo _eqInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXPUP);
            WaitingUI.Active(false);

			// Result 0 applies the upgrade. Results 1 to 3 read nothing further and are returned
			// as they are. Any other value is logged first.
			byte result = reader.ReadByte();
            switch(result)
            {
			case 0:
			{
				// 성공
				int nNewEqUID = reader.ReadInt32();
                // The target is looked up before anything changes, so its old experience is still
                // available for the difference computed below.
                EquipBase beforeEquipInfo = equipMgr.FindEquip(nNewEqUID);
                byte cnt = reader.ReadByte();
				for (byte i = 0; i < cnt; i++)
                {
                    int nDelUID = reader.ReadInt32();
                    // Each consumed equip is looked up before removal so its item ID can be
                    // recorded. UIDs not found locally are still passed to RemoveEquip but not
                    // recorded in _eqInfo.
                    EquipBase tempDelEquip = equipMgr.FindEquip(nDelUID);
                    equipMgr.RemoveEquip(nDelUID);
                    if(tempDelEquip != null)
                        _eqInfo.AddDelItemID(tempDelEquip.itemID);
                }

                // The second list names consumed stackable items with their remaining counts. Each
                // count is set as it is through ChangeItemCount, not subtracted.
                byte cnt2 = reader.ReadByte();
                for (byte i = 0; i < cnt2; i++)
                {
                    int nDelUID = reader.ReadInt32();
                    int nLeftCount = reader.ReadInt32();
                    itemMgr.ChangeItemCount(nDelUID, nLeftCount);
                }

                //새롭게 추가된 아이템 정보가져오기
                //설정된 경험치를 가져와서 diff를 구한다.
                int nSetEqExp = reader.ReadInt32();
                
                // nSetEqExp is the absolute experience after the upgrade. For example, 120 before
                // and 300 now gives rewardExp 180. If the target is not found locally, the value
                // is read but neither _eqInfo nor any equip is updated.
                if (beforeEquipInfo != null)
                {
                    _eqInfo.rewardExp = nSetEqExp - beforeEquipInfo.exp;
                    beforeEquipInfo.SetExp(nSetEqExp);
                    _eqInfo.SetEquipBase(beforeEquipInfo);
                }
			}
			break;
			case 1:
			{
				// 본부장 레벨 부족
			}
			break;
			case 2:
			{
				// 레벨비례 상한치 초과
			}
			break;
			case 3:
			{
				// 타입 불일치
			}
            break;
            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_EXPUP Error {0}", result);
                break;
            }
            return new Result(result);
		}
		#endregion
		#region Equip-Enchant
		/// <summary>
		/// 장비아이템 정보(초월등급) 업그레이드를 요청 합니다.
		/// </summary>
		public static Result OnSend_R_EQUIP_ENCHANT(int eqUID, List<TranscendItemInfo> srcItems)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ENCHANT))
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
			writer.Serialize(eqUID);
			// Layout: target UID, a byte count, then the uID of each source item.
			writer.Serialize((byte)srcItems.Count);
			for (int i = 0; i < srcItems.Count; i++)
				writer.Serialize(srcItems[i].uID);
			
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// Overload that returns its pieces through refs. _result receives the enchant outcome byte
		/// on success.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ENCHANT(PacketRead reader,
													ref EquipBase _eqBaseOrg, 
													ref int _orgItemID, 
													ref int _resultItemID,
													out byte _result)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
			WaitingUI.Active(false);
			
			byte result = reader.ReadByte();
			// _result is 0 both on any failed result and when the enchant outcome is 0. The
			// returned Result is what tells these apart.
			_result = 0;
			if (result == 0)
			{
				//등급	
				//등급처리 결과
                byte enchant = reader.ReadByte();				

				//초월등급
                byte transcend = reader.ReadByte();

				//장비아이템 식별자
                int equipUID = reader.ReadInt32();

				//경험치
                int exp = reader.ReadInt32();

				//아이템 ID
                int itemID = reader.ReadInt32();

				//등급처리된 정보 반영
                EquipBase equipBaseOrg = equipMgr.FindEquip(equipUID);
                // _eqBaseOrg is assigned even when null. _orgItemID is overwritten only when the
                // equip is found. It is read here, before SetEquipBase, so it holds the item ID
                // from before the enchant.
                _eqBaseOrg = equipBaseOrg;
                if (equipBaseOrg != null)
                    _orgItemID = equipBaseOrg.itemID;
                _resultItemID = itemID;

                PlayerBase player;
                // Outcome 1 replaces the item ID, experience and transcend. If the equip is worn,
                // the owning card is given the new item ID for that equip type. Outcome 0 keeps
                // the item ID and updates only experience and transcend. Any other outcome changes
                // nothing but still reads on.
                if (enchant == 1)
				{
                    if (equipBaseOrg != null)
                    {
                        equipBaseOrg.SetEquipBase(itemID, exp, transcend);
                        if (equipBaseOrg.isEquip)
                        {
                            player = cardMgr.FindCard(equipBaseOrg.playerUniqueID);
                            if (player != null)
                                player.OnEquip(equipBaseOrg.enum_EquipType, equipBaseOrg.itemID);
                        }                                
                    }					
				}
				else if (enchant == 0)
				{
                    if (equipBaseOrg != null)
                    {
                        equipBaseOrg.SetExp(exp);
                        equipBaseOrg.SetTranscend(transcend);
                    }
				}

				//이벤트 사용 아이템
                byte eventItemUsedCount = reader.ReadByte();
				// Each used event item comes as a UID and count pair, applied through UseItem.
				for (byte i = 0; i < eventItemUsedCount; i++)
				{
					// 이벤트 사용아이템 식별자
					int useItemUID = reader.ReadInt32();
					// 이벤트 사용아이템 갯수
                    int useItemCount = reader.ReadInt32();

                    itemMgr.UseItem(useItemUID, useItemCount);
                }
                
                long rPoint = reader.ReadInt64();
                long cash = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(rPoint);
                userBase.Cash_Change(cash);
                _result = enchant;
			}
			return new Result(result);
		}
		/// <summary>
		/// 장비아이템 정보(초월등급) 업그레이드를 요청 합니다.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ENCHANT(PacketRead reader,
													ref EquipTranscendResultInfo resultInfo)
		{
			// Same wire layout as the overload above, but results are collected in resultInfo.
			// resultInfo has to be non-null on success.
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				//등급	
				//등급처리 결과
				byte enchant = reader.ReadByte();

				//초월등급
				byte transcend = reader.ReadByte();

				//장비아이템 식별자
				int equipUID = reader.ReadInt32();

				//경험치
				int exp = reader.ReadInt32();

				//아이템 ID
				int itemID = reader.ReadInt32();

                //등급처리된 정보 반영
                EquipBase equipBaseOrg = equipMgr.FindEquip(equipUID);
                // orgItemID is taken before SetEquipBase below changes the item ID. If the equip
                // is missing, orgItemID keeps whatever the caller set.
                if (equipBaseOrg != null)
                    resultInfo.orgItemID = equipBaseOrg.itemID;

                PlayerBase player;
                if (enchant == 1)
				{
                    if (equipBaseOrg != null)
                    {
                        equipBaseOrg.SetEquipBase(itemID, exp, transcend);
                        if (equipBaseOrg.isEquip)
                        {
                            player = cardMgr.FindCard(equipBaseOrg.playerUniqueID);
                            if (player != null)
                                player.OnEquip(equipBaseOrg.enum_EquipType, equipBaseOrg.itemID);
                        }
                    }
				}
				else if (enchant == 0)
				{
                    if (equipBaseOrg != null)
                    {
                        equipBaseOrg.SetExp(exp);
                        equipBaseOrg.SetTranscend(transcend);
                    }
                }
				
				//이벤트 사용 아이템
                byte eventItemUsedCount = reader.ReadByte();
				for (byte i = 0; i < eventItemUsedCount; i++)
				{
					// 이벤트 사용아이템 식별자
					int useItemUID = reader.ReadInt32();
					// 이벤트 사용아이템 갯수
					int useItemCount = reader.ReadInt32();

					// Each used item is recorded in resultInfo before UseItem applies it locally.
					resultInfo.AddDelItemID(useItemUID, useItemCount);
                    itemMgr.UseItem(useItemUID, useItemCount);
				}
                long rPoint = reader.ReadInt64();
                long cash = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(rPoint);
                userBase.Cash_Change(cash);

                // SetEquipBase receives the lookup result even when it is null.
                resultInfo.SetEquipBase(equipBaseOrg);
                resultInfo.enchantResult = enchant;
            }
			return new Result(result);
		}
		#endregion
		#region Equip-EXPRestore
		/// <summary>
		/// 장비아이템 경험치(강화취소) 업그레이드를 요청 합니다.
		/// </summary>
		public static Result OnSend_R_EQUIP_EXP_RESTORE(int eqUID, byte transcend)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE))
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE);
			// Layout: target UID followed by the transcend byte.
			writer.Serialize(eqUID);
			writer.Serialize(transcend);
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 장비아이템 경험치(강화취소) 업그레이드를 요청 합니다.
		/// </summary>
		public static Result OnRecv_A_EQUIP_EXP_RESTORE(PacketRead reader, ref int _eqUID, ref int _resultExp)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE);
            WaitingUI.Active(false);

			byte result = reader.ReadByte();
			// Result 0 applies the restore. Results 1 to 3 read nothing more. Other values are
			// logged.
			switch (result)
			{
			case 0:
				// 성공
				{
					// All five success fields are read before any lookup, so the stream position
					// does not depend on whether the equip exists locally.
					int nNewEqUID = reader.ReadInt32();
					int nSetEqExp = reader.ReadInt32();
					byte nSetEqTranscend = reader.ReadByte();
                    long rPoint = reader.ReadInt64();
                    long cash = reader.ReadInt64();

                    EquipBase equipBaseOrg = equipMgr.FindEquip(nNewEqUID);
                    if (equipBaseOrg != null)
                    {
                        equipBaseOrg.SetExp(nSetEqExp);
                        equipBaseOrg.SetTranscend(nSetEqTranscend);
                    }
                    // Both refs come from the packet even when the equip is not found locally.
                    // Results 1 to 3 and unknown codes leave them unchanged.
                    _eqUID = nNewEqUID;
                    _resultExp = nSetEqExp;

                    userBase.InitPrevExchange();
                    userBase.Point_Change(rPoint);
                    userBase.Cash_Change(cash);
                }
				break;
			case 1:
				// 레벨 포인트 감소
				{}
				break;
			case 2:
				// 포인트 부족
				{}
				break;
			case 3:
				// 이벤트 아이템 갯수부족
				{}
				break;
			default:
				{
					Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_EXPUP Error {0}", result);
				}
				break;
			}
			return new Result(result);
		}
		#endregion
		#region Equip-Delete
		/// <summary>
		/// 장비아이템 삭제 요청 합니다.
		/// </summary>
		public static Result OnSend_R_EQUIP_DELETE(int[] eqUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_DELETE))
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_DELETE);
			// Layout: a byte count, then each equip UID to delete.
			writer.Serialize((byte)eqUID.Length);
			for (int i = 0; i < eqUID.Length; i++)
				writer.Serialize(eqUID[i]);
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 장비아이템 삭제 요청 합니다.
		/// </summary>
		public static Result OnRecv_A_EQUIP_DELETE(PacketRead reader, ref List<EquipBase> _lstEquips)
		{
            Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_DELETE);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
			if (result == 0)
			{
                // A new list is assigned only on success. On failure the caller's list is left as
                // passed.
                _lstEquips = new List<EquipBase>();
				byte cnt = reader.ReadByte();
				for (int i = 0; i < cnt; i++)
				{
					int eqUID = reader.ReadInt32();
                    // Found equips are collected before RemoveEquip, so the caller still holds the
                    // removed objects. UIDs not found locally are skipped silently.
                    EquipBase tempEq = equipMgr.FindEquip(eqUID);
					if (tempEq != null)
					{
                        _lstEquips.Add(tempEq);
						equipMgr.RemoveEquip(eqUID);
					}					
				}
			}
			else
			{
				Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_ITEM_MIX Error {0}", result);
			}
			return new Result(result);
		}
		#endregion

		#region Equip-Event
		/// <summary>
		/// 장비 이벤트 정보 요청
		/// </summary>
		public static Result OnSend_R_EQUIPEVENT_INFO()
		{
            if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIPEVENT_INFO))
                return Result.Locked;

            WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIPEVENT_INFO);
			if (writer.SendPacketEx() == false)
				return Result.Failed;
            return Result.OK;
		}
		public static Result OnRecv_A_EQUIPEVENT_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EQUIPEVENT_INFO);
            WaitingUI.Active(false);

			// The number of event entries that follow. There is no result byte, and this handler
			// always reports success.
			byte eventCount = reader.ReadByte();
			for (int i = 0; i < eventCount; ++i)
			{
				byte equipType = reader.ReadByte();
				int itemNo = reader.ReadInt32();
				int enchant = reader.ReadInt32();

				// Each entry is type byte, item number and enchant value, handed to equipMgr one
				// at a time in packet order.
				EquipEventInfo eventInfo = new EquipEventInfo(equipType, itemNo, enchant);
                equipMgr.SetEventInfo(eventInfo);
			}

			return new Result((0));
        }
		#endregion

		#region User-OnREAD
		/// <summary>
		/// Load-time read with no lock or waiting UI. An Int16 count is followed by UID, item ID,
		/// experience and transcend for each owned equip.
		/// </summary>
		public static void OnRead_A_EQUIP_ITEMs(PacketRead reader)
		{
			short leng1 = reader.ReadInt16();

			for (int i = 0; i < leng1; i++)
			{
				int nUID = reader.ReadInt32();
				int nItemID = reader.ReadInt32();
                int nExp = reader.ReadInt32();
                byte Transcend = reader.ReadByte();
                equipMgr.AddEquip(nUID, nItemID, nExp, Transcend);
			}
		}
		/// <summary>
		/// Pairs of player UID and equip UID. Equips are found through equipMgr, so
		/// OnRead_A_EQUIP_ITEMs has to run first or every lookup here fails and is logged.
		/// </summary>
		public static void OnRead_A_USED_EQUIPs(PacketRead reader)
		{
			short leng1 = reader.ReadInt16();
			for (int i = 0; i < leng1; i++)
			{
				int nPlayerUID = reader.ReadInt32();
				int nEquipUID = reader.ReadInt32();

                EquipBase tempEquip = equipMgr.FindEquip(nEquipUID);
                if (tempEquip != null)
				{					
					//선수, 장비
                    PlayerBase tempPlayer = cardMgr.FindCard(nPlayerUID);
                    if (tempPlayer != null)
					{
                        // The card's slot and the equip's playerUniqueID are set only when both
                        // lookups succeed. A missing card or equip is logged, followed by
                        // Debug.DebugBreak, and the loop moves on to the next pair.
                        tempPlayer.OnEquip((EquipType)tempEquip.equipType, tempEquip.itemID);
                        tempEquip.playerUniqueID = nPlayerUID;
                    }
                    else
                    {
                        Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", nPlayerUID);
                        Debug.DebugBreak();
                    }
                }
                else
                {
                    Debug.LogErrorFormat("[LOAD] eqBase({0}) find is failed!", nEquipUID);
                    Debug.DebugBreak();
                }
			}                        
		}
		#endregion

		#region Friend-Load
		/// <summary>
		/// 	본부장 친구목록 요청
		/// </summary>
		public static Result OnSend_R_FRIEND_LIST()
		{
            // Clear runs before the lock check, so even a Locked result empties the local friend
            // lists.
            friendMgr.Clear();

            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_LIST))
                return Result.Locked;
            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_LIST);
            if (writer.SendPacketEx() == false)
                return Result.Failed;
            return Result.OK;
        }
		/// <summary>
		/// 	본부장 친구목록 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_LIST(PacketRead reader)
        {
            // There is no result byte, and OnRecv_A_FRIEND_LIST always returns OK. Four sections
            // follow in fixed order: accepted friends, sent requests, received requests (Respond),
            // then recommendations. Each section is a byte count plus entries appended to the
            // matching friendMgr list.
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_LIST);
            WaitingUI.Active(false);

            FriendList acceptList = friendMgr.GetFriends(FriendType.Accept);
            byte acceptFriendCnt = reader.ReadByte();
            for (int i = 0; i < acceptFriendCnt; ++i)
            {
                FriendData f = new FriendData();
                f.regIndex = reader.ReadInt32();
                f.friendTeamNo = reader.ReadByte();
                f.friendIndex = reader.ReadInt32();
                f.friendDivision = reader.ReadByte();
                f.friendName = reader.ReadString();
                f.nation = reader.ReadByte();
                f.btSendOK = reader.ReadByte();
                f.btRecvOK = reader.ReadByte();
                f.elapsedLoginTime = reader.ReadInt32();
                f.btOnline = reader.ReadByte();
                f.clubKey = reader.ReadInt32();
                // Wallpaper text and index are read and discarded, only to reach the next entry.
                reader.ReadString(); // wallPaperText
                reader.ReadInt32(); // wallPaperIndex

                acceptList.Add(f);
            }
            // Only the accepted list is sorted after filling. The other three keep packet order.
            acceptList.Sort(FriendSortType.Added);

            FriendList requestList = friendMgr.GetFriends(FriendType.Request);
            // Request, Respond and Recommend entries share one shorter layout: team number, index,
            // division, name and nation.
            byte requestFriendCnt = reader.ReadByte();
            for (int i = 0; i < requestFriendCnt; ++i)
            {
                FriendData f = new FriendData();
                f.friendTeamNo = reader.ReadByte();
                f.friendIndex = reader.ReadInt32();
                f.friendDivision = reader.ReadByte();
                f.friendName = reader.ReadString();
                f.nation = reader.ReadByte();

                requestList.Add(f);
            }

            FriendList responseList = friendMgr.GetFriends(FriendType.Respond);
            byte responseFriendCnt = reader.ReadByte();
            for (int i = 0; i < responseFriendCnt; ++i)
            {
                FriendData f = new FriendData();
                f.friendTeamNo = reader.ReadByte();
                f.friendIndex = reader.ReadInt32();
                f.friendDivision = reader.ReadByte();
                f.friendName = reader.ReadString();
                f.nation = reader.ReadByte();

                responseList.Add(f);
            }

            FriendList recommendList = friendMgr.GetFriends(FriendType.Recommend); 
            byte recommendFriendCnt = reader.ReadByte();
            for (int i = 0; i < recommendFriendCnt; ++i)
            {
                FriendData f = new FriendData();
                f.friendTeamNo = reader.ReadByte();
                f.friendIndex = reader.ReadInt32();
                f.friendDivision = reader.ReadByte();
                f.friendName = reader.ReadString();
                f.nation = reader.ReadByte();

                recommendList.Add(f);
            }
            return Result.OK;
        }
		#endregion

		#region Friend-Search
		/// <summary>
		/// 본부장 친구 검색 요청
		/// </summary>
		public static Result OnSend_R_FRIEND_SEARCH(string name)
		{
            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEARCH))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEARCH);
            writer.Serialize(name);
            if (writer.SendPacketEx() == false)
                return Result.Failed;
            return Result.OK;

        }
		/// <summary>
		/// 본부장 친구 검색 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_SEARCH(PacketRead reader, ref string name)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEARCH);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // name is replaced only on success. Otherwise the caller's string is left
                // unchanged.
                name = reader.ReadString();
            }
            return new Result(result);

        }
		#endregion

		#region Friend-Request
		/// <summary>
		/// 본부장 친구 요청 요청
		/// </summary>
		public static Result OnSend_R_FRIEND_REQUEST(string name)
		{
            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST);
            writer.Serialize(name);
            if (writer.SendPacketEx() == false)
                return Result.Failed;
            return Result.OK;
        }
		/// <summary>
		/// 본부장 친구 요청 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_REQUEST(PacketRead reader, out FriendData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST);
            WaitingUI.Active(false);

            // data is always a new object, filled only on success. The friend is then added to the
            // Request list and removed from Recommend by friendIndex.
            data = new FriendData();
            byte result = reader.ReadByte();
            if (result == 0)
            {
                data.friendTeamNo = reader.ReadByte();
                data.friendIndex = reader.ReadInt32();
                data.friendDivision = reader.ReadByte();
                data.friendName = reader.ReadString();

                friendMgr.AddFriend(FriendType.Request, data, true);
                friendMgr.RemoveFriend(FriendType.Recommend, data.friendIndex);
            }
            return new Result(result);
        }
		/// <summary>
		/// 본부장 친구 요청 통보
		/// </summary>
		public static Result OnRecv_E_FRIEND_REQUEST(PacketRead reader)
        {
            // A notification with no payload: nothing is read from reader, and only the friend
            // notice mark is set with 1.
            Utility.CheckNoticeMark_Friend(1);
            return Result.OK;
        }
		#endregion

		#region Friend-Confirm
		/// <summary>
		/// 본부장 친구 확인 요청
		/// </summary>
		public static Result OnSend_R_FRIEND_CONFIRM(byte friendDivision, int friendIndex)
		{
            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_CONFIRM))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_CONFIRM);
            writer.Serialize(friendDivision);
            writer.Serialize(friendIndex);
            if (writer.SendPacketEx() == false)
                return Result.Failed;
            return Result.OK;
        }
		/// <summary>
		/// 본부장 친구 확인 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_CONFIRM(PacketRead reader, out FriendData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_CONFIRM);
            WaitingUI.Active(false);

            // Confirm reply layout differs from the list entries: it has no send or receive flags.
            // On success the friend is added to Accept and removed from Respond.
            data = new FriendData();
            byte result = reader.ReadByte();
            if (result == 0)
            {
                data.regIndex = reader.ReadInt32();
                data.friendTeamNo = reader.ReadByte();
                data.friendIndex = reader.ReadInt32();
                data.friendDivision = reader.ReadByte();
                data.friendName = reader.ReadString();
                data.nation = reader.ReadByte();

                data.elapsedLoginTime = reader.ReadInt32();
                data.btOnline = reader.ReadByte();
                data.clubKey = reader.ReadInt32();
                // Discarded wallpaper fields, read to keep alignment with any data after them.
                reader.ReadString(); // wallPaperText
                reader.ReadInt32(); // wallPaperIndex

                friendMgr.AddFriend(FriendType.Accept, data, true);
                friendMgr.RemoveFriend(FriendType.Respond, data.friendIndex);
            }
            return new Result(result);
        }
		#endregion

		#region Friend-Cancel
		/// <summary>
		/// 본부장 친구 요청 취소 요청
		/// </summary>
		public static Result OnSend_R_FRIEND_REQUEST_CANCEL(byte friendDevision, int friendIndex)
		{
            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL))
                return Result.Locked;
			
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL);
			writer.Serialize(friendDevision);
			writer.Serialize(friendIndex);
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 본부장 친구 요청 취소 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_REQUEST_CANCEL(PacketRead reader, out FriendData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL);
            WaitingUI.Active(false);

            // data stays null on failure. On success it is whatever RemoveFriend returns for that
            // index in the Request list.
            data = null;
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int friendIndex = reader.ReadInt32();

                data = friendMgr.RemoveFriend(FriendType.Request, friendIndex);
			}
            return new Result(result);
        }
		#endregion

		#region Friend-Deny
		/// <summary>
		/// 본부장 친구 요청 거절 요청
		/// </summary>
		public static Result OnSend_R_FRIEND_REQUEST_DENY(byte friendDivision, int friendIndex)
		{
            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY))
                return Result.Locked;
			
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY);
			writer.Serialize(friendDivision);
			writer.Serialize(friendIndex);
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 본부장 친구 요청 거절 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_REQUEST_DENY(PacketRead reader, out FriendData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY);
            WaitingUI.Active(false);

            // Deny removes from the Respond list, while cancel above removes from Request.
            data = null;
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int friendIndex = reader.ReadInt32();

                data = friendMgr.RemoveFriend(FriendType.Respond, friendIndex);
			}
            return new Result(result);
        }
		#endregion

		#region Friend-Delete
		/// <summary>
		/// 본부장 친구 요청 삭제 요청
		/// </summary>
		public static Result OnSend_R_FRIEND_DELETE(byte friendDivision, int friendIndex)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_DELETE))
				return Result.Locked;
			
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_DELETE);
			writer.Serialize(friendDivision);
			writer.Serialize(friendIndex);
			if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 본부장 친구 요청 삭제 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_DELETE(PacketRead reader, out FriendData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_DELETE);
            WaitingUI.Active(false);

            // Delete removes from the Accept list. data is null on failure or holds RemoveFriend's
            // return value.
            data = null;
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int friendIndex = reader.ReadInt32();

                data = friendMgr.RemoveFriend(FriendType.Accept, friendIndex);
			}
            return new Result(result);
        }
        #endregion

        #region Friend-Send-Mileage
        /// <summary>
        /// 친구에게 마일리지 선물 요청
        /// </summary>
        public static Result OnSend_R_FRIEND_SEND_MILEAGE(List<FriendData> lstData)
        {
            // A null or empty list returns Result(0, 2001) before any lock is taken or UI shown.
            if (lstData == null || lstData.Count == 0)
            {
                return new Result(0, 2001);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE))
                return Result.Locked;

            WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE);
            // Layout: a byte count, then friendIndex before friendDivision for each friend.
            // Confirm, cancel, deny and delete write division first.
            writer.Serialize((byte)lstData.Count);
            foreach (FriendData data in lstData)
            {
                writer.Serialize(data.friendIndex);
                writer.Serialize(data.friendDivision);
            }
            if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
        /// <summary>
        /// 친구에게 마일리지 선물 요청에 대한 응답
        /// </summary>
        public static Result OnRecv_A_FRIEND_SEND_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE);
            WaitingUI.Active(false);

            FriendList acceptList = friendMgr.GetFriends(FriendType.Accept);
            giftInfo = new FriendsGiftInfo();
            byte result = reader.ReadByte();
            // On a non-zero result giftInfo is a fresh instance whose friends list is not assigned
            // here.
            if (result == 0)
            {
                // 0	(그때 당시 친구여부 or 이미보냈는지여부) 가능 ( 대기 )
                // 1	(그때 당시 친구여부 or 이미보냈는지여부) 불가능 ( 상대방 친구목록에서 삭제 ) == sendOK 를 1로 변경
                // 2	(그때 당시 친구여부 or 이미보냈는지여부) 불가능 ( 상대방 유저정보 존재하지 않는 )
                byte sendMileageResult;
                int mFriendIndex;
                byte cnt = reader.ReadByte();
                giftInfo.friends = new List<FriendData>(cnt);
                for (int i = 0; i < cnt; ++i)
                {
                    // Each entry is a status byte and a friend index. Only status 0 friends found
                    // in the accepted list get isSendOK cleared and are added to giftInfo.friends.
                    // Others are skipped.
                    sendMileageResult = reader.ReadByte();
                    mFriendIndex = reader.ReadInt32();

                    if (sendMileageResult == 0)
                    {
                        FriendData friend = acceptList.Find(mFriendIndex);
                        if (friend != null)
                        {
                            friend.isSendOK = false;
                            giftInfo.friends.Add(friend);
                        }
                    }
                }

                // In the send reply, the remaining mileage and gift count come after the
                // per-friend list.
                giftInfo.remainMileage = reader.ReadInt64();
                giftInfo.giftCount = reader.ReadByte();
            }
            return new Result(result);
        }
        #endregion

        #region Friend-Recv-Mileage
        /// <summary>
        /// 친구에게 마일리지 수령 요청
        /// </summary>
        public static Result OnSend_R_FRIEND_RECV_MILEAGE(List<FriendData> lstData)
        {
            if (lstData == null || lstData.Count == 0)
            {
                return new Result(0, 2001);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE))
                return Result.Locked;

            WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE);
            writer.Serialize((byte)lstData.Count);
            foreach (FriendData data in lstData)
            {
                writer.Serialize(data.friendIndex);
                writer.Serialize(data.friendDivision);
            }
            if (writer.SendPacketEx() == false)
				return Result.Failed;
			return Result.OK;
		}
		/// <summary>
		/// 친구에게 마일리지 수령 요청에 대한 응답
		/// </summary>
		public static Result OnRecv_A_FRIEND_RECV_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE);
            WaitingUI.Active(false);

            FriendList acceptList = friendMgr.GetFriends(FriendType.Accept);
            giftInfo = new FriendsGiftInfo();
            byte result = reader.ReadByte();
            // A failed result returns at once, leaving giftInfo.friends unassigned.
            if (result != 0)
            {
                return new Result(result);
            }

            // 대기중인 모든 마일리지 지급
            giftInfo.remainMileage = reader.ReadInt64();

            // 0	(그때 당시 친구여부 or 이미보냈는지여부) 가능 ( 대기 )
            // 1	(그때 당시 친구여부 or 이미보냈는지여부) 불가능 ( 상대방 친구목록에서 삭제 ) == recvOK 를 1로 변경
            // 2	(그때 당시 친구여부 or 이미보냈는지여부) 불가능 ( 상대방 유저정보 존재하지 않는 )
            byte recvMileageResult;
            int mFriendIndex;
            byte cnt = reader.ReadByte();
            giftInfo.friends = new List<FriendData>(cnt);
            for (int i = 0; i < cnt; ++i)
            {
                recvMileageResult = reader.ReadByte();
                mFriendIndex = reader.ReadInt32();

                // Only status 0 entries found locally have isRecvOK cleared and are collected.
                if (recvMileageResult == 0)
                {
                    FriendData friend = acceptList.Find(mFriendIndex);
                    if (friend != null)
                    {
                        friend.isRecvOK = false;
                        giftInfo.friends.Add(friend);
                    }
                }
            }

            giftInfo.giftCount = reader.ReadByte();
            // Even with a zero server result, Result(0, 1001) is returned when giftInfo.isValid is
            // false.
            return giftInfo.isValid ? Result.OK : new Result(0, 1001);
        }
        #endregion
    }
}
