using System.Collections.Generic;
using Manage;
using Net;
using UnityEngine;

/// <summary>
/// 문서 <c>TeamManageSceneProtocol</c>는 패킷 송신과 수신을 담당합니다. 패킷 송수신결과 데이터를 가공하여 UI에 반영해줍니다.
/// </summary>
public class TeamManageSceneProtocol : IProtocol
{
    #region 변수 및 속성

    /// <summary>
    /// 변수 <c>scene</c>는 TeamManageScene 객체입니다.
    /// </summary>
    private TeamManageScene scene { get; set; }

    /// <summary>
    /// 변수 <c>sceneUI</c>는 TeamManageSceneUI 객체입니다.
    /// </summary>
    private TeamManageSceneUI sceneUI { get { return scene.sceneUI; } }

    /// <summary>
    /// 변수 <c>sceneMgr</c>는 TeamManageSceneManager 객체입니다.
    /// </summary>
    private TeamManageSceneManager sceneMgr { get { return scene.sceneMgr; } }

    /// <summary>
    /// 변수 <c>itemMgr</c>는 ItemManager 객체입니다.
    /// </summary>
    private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

    /// <summary>
    /// 변수 <c>cardMgr</c>는 CardManager 객체입니다.
    /// </summary>
    private CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

    /// <summary>
    /// 변수 <c>rosterMgr</c>는 RosterManager 객체입니다.
    /// </summary>
    private RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }

    /// <summary>
    /// 변수 <c>netMgr</c>는 NetworkManager 객체입니다.
    /// </summary>
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

    /// <summary>
    /// 변수 <c>userBase</c>는 UserBase 객체입니다.
    /// </summary>
    private UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    /// <summary>
    /// 변수 <c>collectionMgr</c>는 CollectionManager 객체입니다.
    /// </summary>
    private CollectionManager collectionMgr { get { return Singleton<CollectionManager>.Inst; } }

    /// <summary>
    /// 변수 <c>equipMgr</c>는 EquipManager 객체입니다.
    /// </summary>
    private EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }

    /// <summary>
    /// 변수 <c>rosterScene</c>는 TeamManageRosterScene 객체입니다.
    /// </summary>
    private TeamManageRosterScene rosterScene { get { return this.sceneMgr.currentObject as TeamManageRosterScene; } }

    #endregion // 변수 및 속성

    #region 함수

    #region 패킷 최기화 및 파괴

    /// <summary>
    /// 메서드 <c>Initialize</c>는 IProtocol 인터페이스에서 선언된 초기화 메서드입니다.
    /// </summary>
    /// <param name="obj">분기에서 정의된 Scene 객체입니다.</param>
    /// <returns></returns>
    public bool Initialize(IScene obj)
    {
        // The scene must be a TeamManageScene; on any other type Initialize returns false and no
        // receive callback is registered, so no reply below is ever handled.
        this.scene = obj as TeamManageScene;
        if (null == this.scene) { UnityEngine.Debug.LogError("[PROTOCOL] TeamManage scene object failed!"); return false; }

        // Registering here routes every incoming packet through OnRecvMessage while this protocol
        // is active; any type not listed in the switch falls through to GlobalProtocol.
        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }

    /// <summary>
    /// 메서드 <c>Destroy</c>는 IProtocol 인터페이스에서 선언된 파괴 메서드입니다.
    /// </summary>
    public void Destroy()
    {
    }

    #endregion // 패킷 최기화 및 파괴

    #region 패킷 송수신

    #region 패킷 수신

    /// <summary>
    /// 메서드 <c>OnRecvMessage</c>는 핸들링 되지 않은 패킷 데이터 및 범용 패킷 데이터를 처리하는 메서드입니다.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        // Each answer type maps to exactly one handler here; a new reply type must be added as a
        // case or it reaches GlobalProtocol instead of this screen's handler.
        switch (pType)
        {
            case PROTOCOL_TYPE.A_TEAMCARD_LOCK: OnRecv_A_TEAMCARD_LOCK(reader); break;
            case PROTOCOL_TYPE.A_ROSTER_PURCHASE: OnRecv_A_ROSTER_PURCHASE(reader); break;

            case PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT: OnRecv_A_TEAMCARD_UPDATE_STAT(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT: OnRecv_A_TEAMCARD_RESET_STAT(reader); break;

            // 선수 거래
            case PROTOCOL_TYPE.A_TEAMCARD_TRADE: OnRecv_A_TEAMCARD_TRADE(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT: OnRecv_A_TEAMCARD_TRADE_SELECT(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK: OnRecv_A_TEAMCARD_OFFER_CHECK(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_TRADE_REOFFER: OnRecv_A_TEAMCARD_TRADE_REOFFER(reader); break;

            // 훈련소
            case PROTOCOL_TYPE.A_TRAINING_INFO: OnRecv_A_TRAINING_INFO(reader); break;
            case PROTOCOL_TYPE.A_TRAINING_SLOT_ADD: OnRecv_A_TRAINING_SLOT_ADD(reader); break;
            case PROTOCOL_TYPE.A_TRAINING_START: OnRecv_A_TRAINING_START(reader); break;
            case PROTOCOL_TYPE.A_TRAINING_CANCEL: OnRecv_A_TRAINING_CANCEL(reader); break;
            case PROTOCOL_TYPE.A_TRAINING_END: OnRecv_A_TRAINING_END(reader); break;
            case PROTOCOL_TYPE.A_TRAINING_USE_ITEM: OnRecv_A_TRAINING_USE_ITEM(reader); break;
            
            // 장비아이템 조합
            case PROTOCOL_TYPE.A_EQUIP_ITEM_MIX: OnRecv_A_EQUIP_ITEM_MIX(reader); break;

            // 라인업 변경(선수 포지션 변경)
            case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP: OnRecv_A_TEAMCARD_SWAPLINEUP(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION: OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader); break;

            // 보관소
            case PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN: OnRecv_A_TEAMCARD_SWAPINVEN(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER: OnRecv_A_TEAMCARD_RECHARTER(reader); break;

            // 강화
            case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT: OnRecv_A_TEAMCARD_ENCHANT(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_RELEASE: OnRecv_A_TEAMCARD_RELEASE(reader); break;

            // 장비강화
            case PROTOCOL_TYPE.A_EQUIP_EXPUP: OnRecv_A_EQUIP_EXPUP(reader); break;
            case PROTOCOL_TYPE.A_EQUIP_ENCHANT: OnRecv_A_EQUIP_ENCHANT(reader); break;
            // The restore reply is handled by OnRend_A_EQUIP_EXP_RESTORE, whose name differs from
            // the OnRecv_ pattern used by the other cases.
            case PROTOCOL_TYPE.A_EQUIP_EXP_RESTORE: OnRend_A_EQUIP_EXP_RESTORE(reader); break;
            case PROTOCOL_TYPE.A_EQUIP_DELETE: OnRecv_A_EQUIP_DELETE(reader); break;
            case PROTOCOL_TYPE.A_EQUIPEVENT_INFO: OnRecv_A_EQUIPEVENT_INFO(reader); break;

            // 유니폼 변경
            case PROTOCOL_TYPE.A_PLAYER_INVENTORY_EXTEND: OnRecv_A_PLAYER_INVENTORY_EXTEND(reader); break;

            case PROTOCOL_TYPE.A_EQUIP_UNIFORM: OnRecv_A_EQUIP_UNIFORM(reader); break;

            case PROTOCOL_TYPE.A_UNEQUIP_UNIFORM: OnRecv_A_UNEQUIP_UNIFORM(reader); break;

            // 팀덱 변경
            case PROTOCOL_TYPE.A_TEAMDECK_REGIST: OnRecv_A_TEAMDECK_REGIST(reader); break;

            // 라인업 최적화
            case PROTOCOL_TYPE.A_LINEUP_OPTIMIZE: OnRecv_A_LINEUP_OPTIMIZE(reader); break;

            // 로스터 정보 요청
            case PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO: OnRecv_A_MANAGE_LOBBY_INFO(reader); break;

            // 스킬 재설정
            case PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT: OnRecv_A_TEAMCARD_SKILL_REGRANT(reader); break;

            case PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM: OnRecv_A_TEAMCARD_USE_EXPITEM(reader); break;
            
            case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE: OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader); break;

            // 장비 아이템 폐기
            case PROTOCOL_TYPE.A_ITEM_DELETE: OnRecv_A_ITEM_DELETE(reader); break;

            // 장비 장착
            case PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM: OnRecv_A_TEAMCARD_EQUIP_ITEM(reader); break;

            // 장비 해제
            case PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM: OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader); break;

            // Replies that this screen does not handle, such as common account or money packets,
            // are passed on so they are still processed.
            default: 
                { 
                    GlobalProtocol.OnRecvMessage(pType, reader);
                } 
                break;
        }
    }

    #region 훈련소 패킷

    /// <summary>
    /// 메서드 <c>OnSend_R_TRAINING_INFO</c>는 훈련소 정보 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TRAINING_INFO()
    {
        Net.GProtocol.OnSend_R_TRAINING_INFO();
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TRAINING_INFO</c>는 훈련소 정보 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TRAINING_INFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_TRAINING_INFO(reader);

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TRAINING_SLOT_ADD</c>는 훈련소 슬롯 추가 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TRAINING_SLOT_ADD(int addSlotIndex)
    {
        GProtocol.OnSend_R_TRAINING_SLOT_ADD(addSlotIndex);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TRAINING_SLOT_ADD</c>는 훈련소 슬롯 추가 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TRAINING_SLOT_ADD(PacketRead reader)
    {
        // The previous-exchange state is reset before parsing so that changes from this reply are
        // tracked on their own.
        this.userBase.InitPrevExchange();

        Result result = Net.GProtocol.OnRecv_A_TRAINING_SLOT_ADD(reader, out _);

        switch (result.code)
        {
            case 0:
                {
                }
                break;

            // Code 3 means the slot limit was reached; other non-zero codes show no message but
            // still refresh money and the scene.
            case 3:
                {
                    // (3)훈련소슬롯수는6을넘을수없습니다
                    MessageUI.Active(925645);
                }
                break;
        }

        // Money and the scene are refreshed whatever the result code.
        MainTopUI.RefreshMyMoney();

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TRAINING_START</c>는 훈련소 훈련 시작 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TRAINING_START(byte slotIndex, int cardUID, int trainerUniqueID, int trainerUseCnt)
    {
        Net.GProtocol.OnSend_R_TRAINING_START(slotIndex, cardUID, trainerUniqueID, trainerUseCnt);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TRAINING_START</c>는 훈련소 훈련 시작 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TRAINING_START(PacketRead reader)
    {
        TraningData traningData = null;          // 훈련 정보

        Result result = Net.GProtocol.OnRecv_A_TRAINING_START(reader, out traningData);

        // The server code is switched on here, not isOK; code 0 is success and unknown codes show
        // a generic message that includes the code.
        switch (result.server)
        {
            case 0:
                {
                    // The exchange reset, money refresh and scene refresh are done only on
                    // success; failures leave the screen unchanged.
                    this.userBase.InitPrevExchange();

                    MainTopUI.RefreshMyMoney();

                    this.scene.Refresh();

                    if (null != traningData)
                    {

                    }
                }
                break;

            case 1: // (1)해당훈련소의상위슬롯이잠겨있어훈련을진행할수없습니다
                {
                    MessageUI.Active(925648);
                }
                break;

            case 2: // (2)해당선수는이미훈련소에서훈련중입니다
                {
                    MessageUI.Active(925649);
                }
                break;

            case 3: // (3)코스튬은훈련소에보낼수없습니다
                {
                    MessageUI.Active(925650);
                }
                break;

            default:
                {
                    // The server code is passed as a float argument to the generic message.
                    MessageUI.Active(925012, result.server);
                }
                break;
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TRAINING_END</c>는 훈련소 훈련 종료 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TRAINING_END(byte slotIndex)
    {
        Net.GProtocol.OnSend_R_TRAINING_END(slotIndex);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TRAINING_END</c>는 훈련소 훈련 종료 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TRAINING_END(PacketRead reader)
    {
        bool complete = false;                  // 훈련 완료 여부
        int improveEnchantValue = 0;            // 강화수치 변화량
        PlayerBase[] pBases = null;          // 훈련한 PlayerBase
        TraningData traningData = null;          // 훈련 정보

        this.userBase.InitPrevExchange();

        Result result = Net.GProtocol.OnRecv_A_TRAINING_END(reader, out pBases, ref complete, ref improveEnchantValue, out traningData);

        // A failed end-training reply neither shows a message nor refreshes the scene.
        if (result.isOK)
        {
            // complete is true when training finished; otherwise only the enchant value change
            // from this run is reported.
            if (complete)
            {
                AppSound.PlayUISound(UIEffectSound.Celebrate);

                TrainingCompletePopupUI.Open(pBases);
            }
            else
            {
                // Message 925624 is a format string that takes the enchant change as its first
                // argument.
                MessageUI.Active(string.Format(Utility.GetString(925624), improveEnchantValue));
            }

            this.scene.Refresh();

            if (null != traningData)
            {

            }
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TRAINING_USE_ITEM</c>는 훈련소 시간 단축 아이템 사용 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TRAINING_USE_ITEM(byte slotIndex, List<ItemData> lstItem)
    {
        Net.GProtocol.OnSend_R_TRAINING_USE_ITEM(slotIndex, lstItem);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TRAINING_USE_ITEM</c>는 훈련소 시간 단축 아이템 사용 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TRAINING_USE_ITEM(PacketRead reader)
    {
        TraningHourCurtailment traningHourCurtailment = null;    // 훈련 시간 단축

        this.userBase.InitPrevExchange();

        Net.GProtocol.OnRecv_A_TRAINING_USE_ITEM(reader, out traningHourCurtailment);

        this.scene.Refresh();

        if( null != traningHourCurtailment && null != traningHourCurtailment.hourCurtailment)
        {

        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TRAINING_CANCEL</c>는 훈련소 훈련 종료 취소 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TRAINING_CANCEL(byte slotIndex)
    {
        Net.GProtocol.OnSend_R_TRAINING_CANCEL(slotIndex);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TRAINING_CANCEL</c>는 훈련소 훈련 종료 취소 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TRAINING_CANCEL(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_TRAINING_CANCEL(reader);

        this.scene.Refresh();
    }

    #endregion // 훈련소 패킷

    #region 아이템 폐기 패킷

    /// <summary>
    /// 메서드 <c>OnSend_R_ITEM_DELETE</c>는 아이템 폐기 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
    {
        Net.GProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_ITEM_DELETE</c>는 아이템  폐기 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_ITEM_DELETE(PacketRead reader)
    {
        Net.ItemUseInfo useItemInfo = null;

        Result result = Net.GProtocol.OnRecv_A_ITEM_DELETE(reader, ref useItemInfo);

        if (result.isOK)
        {
            // 폐기하려는 아이템 (경험치 아이템)
            this.userBase.InitPrevExchange();

            if (useItemInfo != null && useItemInfo.isValid)
            {
                ItemTBLData useItemTBLData = ItemTBL.GetData(useItemInfo.useItemID);
                if (null != useItemTBLData)
                {
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(981022), Utility.GetStringFormat(981029, result.ToString()));
        }

        this.scene.Refresh();
    }

    #endregion // 아이템 폐기 패킷

    #region 장비 장착 패킷

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_UNEQUIP_ITEM</c>는 선수 카드 장비 해제 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] equipItemIDs)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(pBaseUID, equipItemIDs);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_UNEQUIP_ITEM</c>는 선수 카드 장비 해제 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader)
    {
        Net.PlayerEquipResultInfo playerEquipResultInfo = null;

        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader, ref playerEquipResultInfo);

        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();

            // playerEquipResultInfo is dereferenced without a null check, so a success reply must
            // always fill it.
            if (null != playerEquipResultInfo.lstUnequipItemID)
            {
                for (int i = 0; i < playerEquipResultInfo.lstUnequipItemID.Count; ++i)
                {
                    if (Utility.GetEquipData(playerEquipResultInfo.lstUnequipItemID[i], out _)) { }
                }
            }
        }
        else
        {
            switch (result.server)
            {
                case 1:
                    {
                        // (1)보관함이가득찼습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929121, 981028);
                    }
                    break;

                case 2:
                    {
                        // (2)빈 슬롯이 없습니다.
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929121, 925825);
                    }
                    break;


                default:
                    {
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(929121), Utility.GetStringFormat(929122, result.ToString()));
                    }
                    break;
            }
        }

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIP_DELETE</c>는 선수 카드 장비 삭제 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_EQUIP_DELETE(int[] eqUID)
    {
        Net.GProtocol.OnSend_R_EQUIP_DELETE(eqUID);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_EQUIP_DELETE</c>장비 아이템 폐기 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_EQUIP_DELETE(PacketRead reader)
    {
        List<EquipBase> removeItemIndex = null;

        Result result = Net.GProtocol.OnRecv_A_EQUIP_DELETE(reader, ref removeItemIndex);

        if (result.isOK)
        {
            this.userBase.InitPrevExchange();

            // An empty or null removal list shows nothing; one item opens an item dialog, more
            // show a summary naming the first item and the count of the others.
            if (null != removeItemIndex && 0 < removeItemIndex.Count)
            {
                if (1 < removeItemIndex.Count)
                {
                    // With 4 removed items the message names the first item and passes 3 as the
                    // count of others.
                    string strItemAlarm = Utility.GetStringFormat(932139, removeItemIndex[0].itemData.itemName, (removeItemIndex.Count - 1));

                    MessageBoxUI.Open(MsgType.Ok, strItemAlarm, null, NotiType.Notification);
                }
                else
                {
                    string strTitle = string.Format("{0} {1}", Utility.GetString(removeItemIndex[0].itemData.itemName), Utility.GetString(981019));

                    MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, removeItemIndex[0].itemID, 1,
                           MsgType.Ok, null, NotiType.Notification, null,
                           strTitle, null, null);
                }
            }
        }
        else
        {
            switch (result.server)
            {
                case 1:
                    {
                        // (1)장비 아이템이 존재하지 않음
                        MessageUI.Active(932140, 1.5f, true);
                    }
                    break;

                default:
                    {
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(932141), Utility.GetStringFormat(932142, result.ToString()));
                    }
                    break;
            }
        }

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_EQUIP_ITEM</c>는 선수 카드 장비 장착 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(pBaseUID, eqBaseUID);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_EQUIP_ITEM</c>는 선수 카드 장비 장착 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader)
    {
        Net.PlayerEquipResultInfo playerEquip = null;

        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(reader, ref playerEquip);

        if (result.isOK)
        {
            // playerEquip is read without a null check on success; useItem itself may be null, in
            // which case the exchange reset is skipped.
            Net.UseItemInfo useItemInfo = playerEquip.useItem;
            if (null != useItemInfo)
            {
                this.userBase.InitPrevExchange();

                if (Utility.GetEquipData(useItemInfo.itemData.nItemID, out _)) { }
            }
        }
        else
        {
            switch (result.server)
            {
                case 1:
                    {
                        // (1)선수 장비 가방이 가득차 있습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929055);
                    }
                    break;

                case 2:
                    {
                        // (2)빈 슬롯이 없습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929046);
                    }
                    break;

                case 3:
                    {
                        // (3)장비 장착 타입이 일치 하지 않습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929047); ;
                    }
                    break;

                case 4:
                    {
                        // (4)선수 장비 아이템이 아닙니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929048);
                    }
                    break;

                case 5:
                    {
                        // (5)해당 장비 아이템은 보유하고 있지 않습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929057); ;
                    }
                    break;

                default:
                    {
                        // 장비 장착에 실패 하였습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(929058), Utility.GetStringFormat(929046, result.ToString()));
                    }
                    break;
            }
        }

        this.scene.Refresh();
    }

    #endregion // 장비 장착 패킷

    #region 장비강화 패킷

    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIP_EXPUP</c>는 장비강화 경험값 증가 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs, List<ItemData> itemDatas)
    {
        Net.GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDs, itemDatas);
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIP_EXPUP</c>는 장비강화 경험값 증가 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_EQUIP_EXPUP(int eqUID, int[] srcEquipUIDs, List<ItemData> itemDatas)
    {
        Net.GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDs, itemDatas);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_EQUIP_EXPUP</c>는 장비강화 경험값 증가 응답 패킷입니다.
    /// </summary>
    public void OnRecv_A_EQUIP_EXPUP(PacketRead reader)
    {
        // The result object is created before the call and filled through ref.
        Net.GProtocol.EquipExpUpResultInfo equipExpUpInfo = new Net.GProtocol.EquipExpUpResultInfo();

        Result result = Net.GProtocol.OnRecv_A_EQUIP_EXPUP(reader, ref equipExpUpInfo);

        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();

            if (null != equipExpUpInfo && equipExpUpInfo.isValid)
            {
                for (int i = 0; i < equipExpUpInfo.delItemIDs.Count; ++i)
                {
                }

                // The upgrade box is refreshed only when the result reports isValid.
                EquipItemUpgradeBoxUI.Refresh(equipExpUpInfo.eqBase);
            }
        }
        else
        {
            switch (result.server)
            {
                case 1:
                    {
                        MessageUI.Active(932140);
                    }
                    break;

                case 2:
                    {
                        // (2)경험치를 증가시킬 재료가 없음
                        MessageUI.Active(929179);
                    }
                    break;

                case 3:
                    {
                        // (3)경험치가 가득참
                        MessageUI.Active(929177);
                    }
                    break;

                default:
                    {
                        // 장비 강화에 실패 하였습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(929158), Utility.GetStringFormat(929178, result.ToString()));
                    }
                    break;
            }
        }

        this.scene.Refresh();
    }
    
    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIPEVENT_INFO</c>는 장비강화 추가 성공확률 이벤트 정보 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_EQUIPEVENT_INFO()
    {
        Net.GProtocol.OnSend_R_EQUIPEVENT_INFO();
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_EQUIPEVENT_INFO</c>는 장비강화 추가 성공확률 이벤트 정보 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_EQUIPEVENT_INFO(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_EQUIPEVENT_INFO(reader);

        if (result.isOK)
        {

        }

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIP_ENCHANT</c>는 장비강화 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_EQUIP_ENCHANT(int eqUID, List<Net.GProtocol.TranscendItemInfo> srcItems)
    {
        Net.GProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_EQUIP_ENCHANT</c>는 장비강화 응답 패킷입니다.
    /// </summary>
    public void OnRecv_A_EQUIP_ENCHANT(PacketRead reader)
    {
        Net.GProtocol.EquipTranscendResultInfo equipTranscendInfo = new Net.GProtocol.EquipTranscendResultInfo();

        Result result = Net.GProtocol.OnRecv_A_EQUIP_ENCHANT(reader, ref equipTranscendInfo);

        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();

            if (equipTranscendInfo.isValid)
            {
                // 재료 아이템
                for (int i = 0; i < equipTranscendInfo.delItemInfos.Count; ++i)
                {
                }
            }

            // The upgrade box is closed before the result box opens; the result box gets
            // OnSend_R_EQUIP_EXP_RESTORE as its callback for a restore request.
            EquipItemUpgradeBoxUI.Close();
            EquipUpgradeResultBoxUI.Open(
                equipTranscendInfo.isSuccess,
                equipTranscendInfo.eqBase,
                equipTranscendInfo.orgItemID,
                equipTranscendInfo.resultItemID,
                OnSend_R_EQUIP_EXP_RESTORE);
        }
        else
        {
            switch (result.server)
            {
                case 1:
                    {
                        // (1)장비 아이템이 존재하지 않음
                        MessageUI.Active(981028);
                    }
                    break;

                case 2:
                    {
                        // (2)잠금중인 아이템
                        MessageUI.Active(925246);
                    }
                    break;

                case 3:
                    {
                        // (3)추가 성공 확률 이벤트 정보가 유효 하지 않음
                        MessageUI.Active(929180);
                    }
                    break;

                case 4:
                    {
                        // (4)경험치가 가득참
                        MessageUI.Active(929176);
                    }
                    break;

                default:
                    {
                        // 장비 강화에 실패 하였습니다
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(929159), Utility.GetStringFormat(929181, result.ToString()));
                        Debug.LogError(string.Format("#Network : OnRecv_A_EQUIP_ENCHANT Error {0}", result.ToString()));
                    }
                    break;
            }
        }

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIP_EXP_RESTORE</c>는 장비강화 원복 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_EQUIP_EXP_RESTORE(int eqUID, byte transcend)
    {
        Net.GProtocol.OnSend_R_EQUIP_EXP_RESTORE(eqUID, transcend);
    }

    /// <summary>
    /// 메서드 <c>OnRend_A_EQUIP_EXP_RESTORE</c>는 장비강화 원복 응답 패킷입니다.
    /// </summary>
    private void OnRend_A_EQUIP_EXP_RESTORE(PacketRead reader)
    {
        int itemUID = 0;
        int itemID = 0;

        Result result = Net.GProtocol.OnRecv_A_EQUIP_EXP_RESTORE(reader, ref itemUID, ref itemID);

        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();

            // A successful restore closes the result box opened by the enchant reply.
            EquipUpgradeResultBoxUI.Close();

            // (29182)강화가 원복되었습니다
            MessageUI.Active(929182);
        }
        else
        {
            switch (result.server)
            {
                case 1:
                    {
                        // (1)장비 아이템이 존재하지 않음
                        MessageUI.Active(932140);
                    }
                    break;

                case 2:
                    {
                        // (2)잠금중인 아이템
                        MessageUI.Active(925246);
                    }
                    break;

                // Unknown restore codes are only logged, and the log text names
                // OnRecv_A_EQUIP_ENCHANT.
                default:
                    Debug.LogError(string.Format("#Network : OnRecv_A_EQUIP_ENCHANT Error {0}", result.ToString()));
                    break;
            }
        }

        this.scene.Refresh();
    }

    #endregion // 장비강화 패킷

    /// <summary>
    /// Null when the current sub-scene is not an EquipManageScene.
    /// </summary>
    private EquipManageScene equipScene { get { return this.sceneMgr.currentObject as EquipManageScene; } }

    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIP_ITEM_MIX</c>는 선수 장비 아이템 조합 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_EQUIP_ITEM_MIX(int[] itemUid)
    {
        GProtocol.OnSend_R_EQUIP_ITEM_MIX(itemUid);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_EQUIP_ITEM_MIX</c>는 선수 장비 아이템 조합 결과
    /// </summary>
    private void OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader)
    {
        int resItemUid;

        var result = GProtocol.OnRecv_A_EQUIP_ITEM_MIX(reader, out resItemUid, out _);

        if (result.isOK)
        {
            // The combine effect plays only when the equipment scene is current and the resulting
            // item is found locally; money is refreshed either way.
            if (equipScene != null)
            {
                var equipBase = equipMgr.FindEquip(resItemUid);
                if (equipBase != null)
                {
                    equipScene.OnCombinePlay(equipBase);
                }
            }

            MainTopUI.RefreshMyMoney();
        }
        else
        {
            // This handler does not call scene.Refresh on either path.
            MessageBoxUI.Open(
                MsgType.Ok,
                null,
                NotiType.Alert,
                Utility.GetString(929022),
                Utility.GetStringFormat(929070, result.ToString())
                );
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_TRADE</c>는 선수 거래 결과 요청 보내기 패킷 입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_TRADE(byte btIsUpOffer, byte btIsUpOverall, byte btSelectLeague, byte btSelectRegion, List<int> uid)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_TRADE(btIsUpOffer, btIsUpOverall, btSelectLeague, btSelectRegion, uid);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_TRADE</c>는 선수 거래 결과 응답 받은 패킷 입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_TRADE(PacketRead reader)
    {
        List<TradeSuggestData> suggesList = null;
        TradeInfo tradeInfo = null;

        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_TRADE(reader, out suggesList, out tradeInfo);

        switch (result.server)
        {
            case 0:
                {
                    // The trade scene is assumed to be current; if it is not, the cast gives null
                    // and the calls below throw.
                    PlayerTradeScene tradeScene = this.sceneMgr.currentObject as PlayerTradeScene;

                    tradeScene.SetSuggestList(suggesList);
                    tradeScene.SetActive_SuggestUI(true);

                    MainTopUI.RefreshMyMoney();

                    // tradeInfo must be non-null on success because its listMatData is read here.
                    for (byte i = 0; i < tradeInfo.listMatData.Count; i++)
                    {
                    }

                    tradeScene.uiTradeScene.SetActiveGuideGroup(false);
                }
                break;

            case 1:
                {
                    // (1)선수가 발견되지 않음
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
                        925001, 925734);
                }
                break;

            case 2:
            case 3:
                {
                    // (2)코스튬 사용 불가 , (3) 라인업에 등록되어 있지 않음
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
                        925001, 925262);
                }
                break;

            case 4:
                {
                    // (4)유효하지 않음, 선수코드 불일치
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
                        925001, 925735);
                }
                break;

            case 5:
                {
                    // (5)선수 등록 실패
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
                        925001, 925263);
                }
                break;

            case 7:
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
                        925001, 925264);
                }
                break;

            case 8:
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
                        925001, 925016);
                }
                break;

            default:
                Debug.LogError("OnRecv_A_TEAMCARD_TRADE Error : " + result);
                break;
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_TRADE_SELECT</c>는 제시된 거래 조건중 선수에게 거래 결과 요청 보내기 패킷 입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_TRADE_SELECT(byte btIndex)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_TRADE_SELECT(btIndex);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_TRADE_SELECT</c>는 제시된 거래 조건중 선수에게 거래 결과 응답 받은 패킷 입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_TRADE_SELECT(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_TRADE_SELECT(reader, out _);

        switch (result.server)
        {
            case 0:
                {
                    // 거래 선수 선정 완료
                    PlayerTradeScene tradeScene = this.sceneMgr.currentObject as PlayerTradeScene;
                    tradeScene.SetActive_SuggestUI(false);

                    MainTopUI.RefreshMyMoney();

                    this.scene.Refresh();

                    MessageUI.Active(925745, 1.5f);

                    tradeScene.uiTradeScene.SetActiveGuideGroup(true);
                }
                break;

            case 1:
                {
                    // 저장된 플레이어 카드가 없음
                    MessageUI.Active(925746, 1.5f, false);
                }
                break;

            case 2:
                {
                    // 저장된 제시거래 정보 없음
                    MessageUI.Active(925747, 1.5f, false);

                    // On code 2 the stored offer no longer exists, so the suggestion panel is
                    // hidden as well as showing the message.
                    PlayerTradeScene tradeScene = this.sceneMgr.currentObject as PlayerTradeScene;
                    tradeScene.SetActive_SuggestUI(false);
                }
                break;

            default:
                Debug.LogError("OnRecv_A_TEAMCARD_TRADE_SELECT Error : " + result);
                break;
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_OFFER_CHECK</c>는 오퍼능력 가치 체크 보내기 패킷 입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_OFFER_CHECK()
    {
        Net.GProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_OFFER_CHECK</c>는 오퍼능력 가치 체크 응답 받은 패킷 입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_OFFER_CHECK(PacketRead reader)
    {
        bool isReOffer = false;
        List<TradeSuggestData> tradeSuggests = null;
        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_OFFER_CHECK(reader, out tradeSuggests, out isReOffer);

        switch (result.server)
        {
            case 0:
                {
                    // 아직 제시거래가 유효합니다.
                    // 재제시 완료
                    // 제시되어 선택만 하면되는 거래 조건
                    break;
                }
            // Codes 1 and 2 both mean the earlier offer expired and a new suggestion list came
            // back, so the list is replaced and the panel reopened with the re-offer flag.
            case 1:
            case 2:
                {
                    // ( 만료후 1 or 2일 오퍼능력가치 체크 요청시 ) 제시거래 유효
                    // 만료후 일부일 오퍼능력가치 체크 요청시 ( 만료후 3일이상일때 )
                    // 제시되어 선택만 하면되는 거래 조건

                    // 거래 제시가 유효하지 않아 새로운 거래제시 정보를 얻어와 갱신.
                    PlayerTradeScene tradeScene = this.sceneMgr.currentObject as PlayerTradeScene;
                    // Unlike the other trade handlers, this one checks the scene cast and logs
                    // instead of throwing when the trade scene is not current.
                    if (null != tradeScene)
                    {
                        tradeScene.SetSuggestList(tradeSuggests);
                        tradeScene.SetActive_SuggestUI(true, isReOffer);

                        this.scene.Refresh();

                        tradeScene.uiTradeScene.SetActiveGuideGroup(false);
                    }
                    else
                    {
                        Debug.LogError("[TEAM_MANAGE] TeamManageTradeScene is find failed!");
                    }
                }
                break;

            default:
                Debug.LogErrorFormat("OnRecv_A_TEAMCARD_OFFER_CHECK Error : {0}", result.ToString());
                break;
        }

    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_TRADE_REOFFER</c>는 제시된 거래 조건 재제시(리셋) 요청 보내기 패킷 입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_TRADE_REOFFER(byte btIsCash)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(btIsCash);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_TRADE_REOFFER</c>는 제시된 거래 조건 재제시(리셋) 결과 응답 받은 패킷 입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_TRADE_REOFFER(PacketRead reader)
    {
        List<TradeSuggestData> suggesList;  // 제시 거래 결과 리스트

        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_TRADE_REOFFER(reader, out suggesList, out _);

        switch (result.server)
        {
            case 0:
                {
                    PlayerTradeScene tradeScene = this.sceneMgr.currentObject as PlayerTradeScene;

                    // A re-offer always reopens the panel with the re-offer flag set to true.
                    tradeScene.SetSuggestList(suggesList);
                    tradeScene.SetActive_SuggestUI(true, true);

                    MainTopUI.RefreshMyMoney();

                    this.scene.Refresh();
                }
                break;
            case 1:
                {
                    // (1)게임머니가 부족합니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(925739));
                }
                break;
            case 2:
                {
                    // (2)계약권이 부족합니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(925733));
                }
                break;
            case 3:
                {
                    // (3)재제시 중 포지션에 맞는 제시 대상 선수가 존재하지 않습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(925740));
                }
                break;
            default:
                Debug.LogErrorFormat("OnRecv_A_TEAMCARD_TRADE_REOFFER Error : {0}", result);
                break;
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_ENCHANT</c>는 선수강화 요청 보내기 패킷 입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_ENCHANT(int nDestUniqueId, int nSrcUniqueId, byte btProtect, int protectCost)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_ENCHANT(nDestUniqueId, nSrcUniqueId, btProtect, protectCost);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_ENCHANT</c>는 선수강화 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_ENCHANT(PacketRead reader)
    {
        PlayerBase[] pBases = null;
        bool isSuccess = false;

        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_ENCHANT(reader, out pBases, out isSuccess, out _, out _);

        switch (result.server)
        {
            case 0:
                {
                    // The success path dereferences pBases[0] and pBases[1] before opening the
                    // effect; a missing entry returns early, which also skips the
                    // MainTopUI.RefreshMyMoney and scene.Refresh calls below.
                    if(null == pBases[0])
                    {
                        Debug.LogError(string.Format("PlayerBase is null : index {0}", 0));
                        // This return skips the scene refresh at the end of the method.
                        return;
                    }
                    if(null == pBases[1])
                    {
                        Debug.LogError(string.Format("PlayerBase is null : index {0}", 1));
                        return;
                    }

                    // 계산 완료+ 연출 실행
                    //  pBases[0] 강화를 받을 선수, pBases[1] 강화를 제공하는 선수, pBases[2] : 선택된 소모선수
                    EffectPlayerEnchant.Open(pBases[0], pBases[1], pBases[2], isSuccess);

                    bool bReponse = false;

                    // Roster numbers are 1-based while the loop index is 0-based, so rosterNo is
                    // nRosterIndex + 1; with rosterCount 3 the rosters checked are 1, 2 and 3.
                    for (int nRosterIndex = 0; nRosterIndex < rosterMgr.rosterCount; ++nRosterIndex)
                    {
                        var rosterNo = nRosterIndex + 1;

                        var teamDeckInfo = Utility.GetRosterTeamDeckID(rosterNo);
                        if (!teamDeckInfo.isValid)
                            continue;

                        var roster = rosterMgr.FindRoster(rosterNo);
                        if (roster == null)
                            continue;
                        
                        // pBases[2] is the enchanted card; it is looked up in the pitcher or batter
                        // lineup of each roster, and rosters that do not hold it in their lineup
                        // are skipped.
                        PlayerBase playerBase = (pBases[2].isPitcher) ? roster.GetLineupPitcher(pBases[2].uniqueID) : roster.GetLineupBatter(pBases[2].uniqueID);
                        
                        if (playerBase == null)
                            continue;
                        
                        // If the roster's team deck still applies to this lineup player, the deck
                        // is kept; only decks that no longer apply are replaced.
                        if (TeamDeck.Utility.IsEnableAtPlayer(teamDeckInfo.enchantID, playerBase))
                            continue;

                        // The deck is re-registered with the same year, team and kind but a zero
                        // enchant ID, sent as a notification with no reply expected.
                        OnSend_N_TEAMDECK_REGIST(new TeamDeck.IDs(teamDeckInfo.yearID, teamDeckInfo.teamID, teamDeckInfo.kindID, 0), (byte)rosterNo);

                        bReponse = true;
                    }

                    // One notice is shown after the loop, however many rosters were changed, so
                    // the player is not shown a box per roster.
                    if (bReponse)
                    {
                        // 팀덱 변경으로 라인업에 등록되지 않은 팀덱이 해제되었습니다.
                        MessageBoxUI.Open(MsgType.Ok, 925427, null, NotiType.Notification);
                    }

                    MainTopUI.RefreshMyMoney();
                }
                break;
            
            case 6:
                {
                    MessageUI.Active(925531);
                }
                break;

            case 7:
                {
                    MessageUI.Active(925536);
                }
                break;

            default:
                {
                    Debug.LogError(string.Format("#Network : OnRecv_A_TEAMCARD_ENCHANT Error {0}", result.ToString()));
                    break;
                }
        }

        this.scene.Refresh();

    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE</c> 강화를 제공하는 선수 정보 요청 보내기 패킷 입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(int playerID, byte nowEnchantValue)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(playerID, nowEnchantValue);
    }

    /// <summary>
    /// On success the stored price is updated, listeners are told the enchant price changed, then
    /// the upgrade scene gets the next overall point.
    /// </summary>
    public void OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(PacketRead reader)
    {
        int playerID = 0;
        byte enchantValue = 0;
        long enchantRestoreMoney = 0;
        byte nextEnchantValue = 0;
        long nextOverallPoint = 0;

        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader
                                            , ref playerID
                                            , ref enchantValue
                                            , ref enchantRestoreMoney
                                            , ref nextEnchantValue
                                            , ref nextOverallPoint);

        if (result.isOK)
        {
            Utility.RefreshPlayerPrice(playerID, enchantValue, enchantRestoreMoney);

            // 선수 강화/합성 강화치 변화!
            RefreshUI.Action(RefreshType.PlayerEnchant_PlayerPrice);

            // This assumes the current sub-scene is a PlayerUpgradeScene; if another scene is
            // active the cast gives null and the next call throws.
            PlayerUpgradeScene scene = this.sceneMgr.currentObject as PlayerUpgradeScene;
            scene.Apply_NextPlayerPrice(nextOverallPoint);

        }

    }

    /// <summary>
    /// Returns the result of the shared handler so callers can see whether the reply was accepted.
    /// </summary>
    public bool OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader)
    {
        bool ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_USE_EXPITEM( reader );
        if( ret )
        {
            TeamManageSubScene subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if( null != subScene )
            {
                subScene.Adjust();
            }
        }

        return ret;
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_UPDATE_STAT</c> 수집기 능력치 강화 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader)
    {
        bool ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_UPDATE_STAT( reader );
        if( ret )
        {
            TeamManageSubScene subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if( null != subScene )
            {
                subScene.Adjust();
            }
        }
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_RESET_STAT</c> 수집기 능력치 리셋 강화 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader)
    {
        bool ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RESET_STAT( reader );
        if( ret )
        {
            TeamManageSubScene subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if( null != subScene )
            {
                subScene.Adjust();
            }
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_SKILL_REGRANT</c> 스킬 다시뽑기 패킷입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_SKILL_REGRANT(int uID)
    {
        // A uID of zero or below is never looked up and is treated as a missing card.
        PlayerBase playerBase = (0 >= uID) ? null : cardMgr.FindCard(uID);
        if (playerBase == null)
        {
            MessageUI.Active(933118);
            return;
        }

        SkillChangeCostData tempCostTBLData = SkillChangeCostTBL.GetData(playerBase.cardKind);
        if (tempCostTBLData == null)
        {
            MessageUI.Active(933118);
            return;
        }

        // Both the point cost and the cash cost from the table must be affordable; if either check
        // fails, nothing is sent and no message is shown from here.
        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, tempCostTBLData.skillChangeMoney, null))
            return;

        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, tempCostTBLData.skillChangeCash, null))
            return;

        Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);

        // The same message ID is shown both on the failure paths above and after a successful
        // send.
        MessageUI.Active(933118);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_SKILL_REGRANT</c> 스킬 다시뽑기 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader)
    {
        Net.PlayerSkillResultInfo result = null;
        Result rst = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_SKILL_REGRANT( reader, ref result );
        if( rst.isOK )
        {
            TeamManageSubScene subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if( null != subScene )
            {
                subScene.Adjust();
            }
        }
        else
        {
            MessageUI.Active( string.Format( Utility.GetString(925252), rst ), 1.5f, true );
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_LOCK</c> 라인업 잠금/해제 패킷 입니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_LOCK(int uID, bool isLock)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_LOCK(uID, isLock);
    }

    public void OnSend_R_TEAMCARD_LOCK(List<int> uIDs, bool isLock)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_LOCK(uIDs, isLock);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_LOCK</c>는 라인업 잠금/해제 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_LOCK(PacketRead reader)
    {
        bool isLock = false;
        List<PlayerBase> playerBase = new List<PlayerBase>();

        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_LOCK(reader, ref isLock, ref playerBase);

        if (result.isOK)
        {
            // Lock and unlock show different messages, chosen by the flag the server returns.
            MessageUI.Active((isLock) ? 929230 : 929231, 1.5f, true);

            TeamManageSubScene subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if (null != subScene)
            {
                subScene.Adjust();
            }
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMDECK_REGIST</c>는 지정된 팀 로스터 번호에 팀덱 리스트 갱신 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte rosterNo)
    {
        Net.GProtocol.OnSend_R_TEAMDECK_REGIST(teamDeckIDs, rosterNo);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMDECK_REGIST</c>는 지정된 팀 로스터 번호에 팀덱 리스트 갱신 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMDECK_REGIST(PacketRead reader)
    {
        Roster roster = null;
        TeamDeck.IDs removeTeamDeckIDs = new TeamDeck.IDs();

        Result result = Net.GProtocol.OnRecv_A_TEAMDECK_REGIST(reader, ref roster, ref removeTeamDeckIDs);

        if (result.isOK)
        {
            this.userBase.InitPrevExchange();

            // The team deck view is reopened only when the roster scene is current.
            if (null != this.rosterScene)
            {
                this.rosterScene.OnClickTeamDeck();
            }

            if (null != roster)
            {
                // The message reports whether the roster's team deck is now valid or not.
                MessageBoxUI.Open
                (
                    MsgType.Ok
                    , string.Format(Utility.GetString(925213), (!roster.isTeamDeckValid) ? Utility.GetString(925215) : Utility.GetString(925214))
                    , null, NotiType.Notification
                );
            }
        }
        else
        {
            Debug.LogError(string.Format("#Network : OnRecv_A_TEAMDECK_REGIST Error {0}", result));
        }

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_N_TEAMDECK_REGIST</c>는 지정된 팀 로스터 번호에 팀덱 리스트 갱신 응답(알림) 패킷입니다.
    /// </summary>
    public void OnSend_N_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte btRosterNum)
    {
        Net.GProtocol.OnSend_N_TEAMDECK_REGIST(teamDeckIDs, btRosterNum);
    }

    #region 라인업 최적화

    /// <summary>
    /// 라인업 최적화 상태
    /// </summary>
    private enum LineupOptimize
    {
        /// <summary> 성공 </summary>
        Success = 0,
        /// <summary> 보유하고 있지 않은 슈트 </summary>
        NotExistsCard = 1,
        /// <summary> 포지션이 승인되지 않음 </summary>
        PositionError = 2,
        /// <summary> 라인업 수가 맞지 않음 </summary>
        LineupCountError = 3,
        /// <summary> 선수 id가 잘못 됨 </summary>
        PlayerUniqueIdError = 4,
        /// <summary> 로스터 다시 가져옴 </summary>
        RosterError = 5,
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_LINEUP_OPTIMIZE</c>는 지정된 라인업 최적화 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_LINEUP_OPTIMIZE(int rosterNo, TeamManage.Roster.LineupType type, List<OptimizerData> lineup)
    {
        OnSend_R_LINEUP_OPTIMIZE(rosterNo, (byte)type, lineup);
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_LINEUP_OPTIMIZE</c>는 지정된 라인업 최적화 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_LINEUP_OPTIMIZE(int rosterNo, byte selLineup, List<OptimizerData> lineup)
    {
        // The roster number is narrowed to a byte for the packet, so values above 255 wrap.
        var result = Net.GProtocol.OnSend_R_LINEUP_OPTIMIZE((byte)rosterNo, selLineup, lineup);

        if (result.isOK)
        {
            Debug.LogFormat("[ TeamManage ] SEND Packet >> R_LINEUP_OPTIMIZE !!");
        }
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_LINEUP_OPTIMIZE</c>는 지정된 라인업 최적화 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader)
    {
        Roster roster = null;

        Result result = Net.GProtocol.OnRecv_A_LINEUP_OPTIMIZE(reader, ref roster);
        if (result.isOK)
        {
            this.scene.Refresh();

            // After optimizing, a team deck that no longer fits the new lineup is cleared by
            // registering an all-zero deck ID for that roster; a valid fitting deck is left alone.
            if (null != roster && roster.isTeamDeckValid && !TeamDeck.Utility.IsEnableAtRoster(roster.teamDeckIDs, roster.rosterNo))
            {                                
                // The all-zero TeamDeck.IDs is the value this class sends to remove a roster's
                // deck.
                this.OnSend_R_TEAMDECK_REGIST(new TeamDeck.IDs(0, 0, 0, 0), (byte)roster.rosterNo);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok,
                              string.Format(Utility.GetString(925229), (int)AppScene.sceneType, result.ToString())
                              , null, NotiType.Notification);
        }
    }
    #endregion // 라인업 최적화

    #region 로스터 획득

    /// <summary>
    /// 메서드 <c>OnSend_R_ROSTER_PURCHASE</c>는 지정된 로스터 구매 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_ROSTER_PURCHASE(int purchaseRosterNo)
    {
        Net.GProtocol.OnSend_R_ROSTER_PURCHASE(purchaseRosterNo);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_ROSTER_PURCHASE</c>는 지정된 로스터 구매 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_ROSTER_PURCHASE(PacketRead reader)
    {
        byte invenCnt = 0;

        Result result = Net.GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref invenCnt);

        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();

            MessageUI.Active(Utility.GetString(925250), 1.5f, true);

            // The null check guards against a reply that arrives after the scene is gone.
            if (this.scene != null)
            {
                this.scene.Refresh();
            }
        }
        else
        {
            Debug.LogErrorFormat("#Network : OnRecv_A_ROSTER_PURCHASE Error {0}", result.ToString());
        }
    }

    #endregion // 로스터 획득

    /// <summary>
    /// 메서드 <c>OnRecv_A_MANAGE_LOBBY_INFO</c>는 지정된 로스터 정보 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_MANAGE_LOBBY_INFO(reader);

        // This uses isClientOK rather than isOK.
        if (result.isClientOK)
        {
            if (null != this.scene)
            {
                this.scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open
            (
                MsgType.Ok, null, NotiType.Alert, Utility.GetString(925001),
                string.Format(Utility.GetStringFormat(925260, result.ToString()))
            );
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_N_MANAGEMENT_ENTER</c>는 지정된 Scene 진입시 정보(요일) 재갱신 패킷입니다.
    /// </summary>
    public void OnSend_N_MANAGEMENT_ENTER()
    {
        Net.GProtocol.OnSend_N_MANAGEMENT_ENTER();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_MANAGE_LOBBY_INFO</c>는 지정된 로스터 정보 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_MANAGE_LOBBY_INFO()
    {
        Net.GProtocol.OnSend_R_MANAGE_LOBBY_INFO();
    }

    #region 팀 로스터 관리

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_SWAPLINEUP</c>는 로스터 선수 변경 요청을 보냅니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_SWAPLINEUP(TeamManage.SetInfo setInfo)
    {
        // UIDs and player IDs are copied so they can be zeroed below without changing setInfo.
        var destUID = setInfo.destPlayer.uniqueID;
        var destPlayerID = setInfo.destPlayer.playerID;
        var srcUID = setInfo.srcPlayer.uniqueID;
        var srcPlayerID = setInfo.srcPlayer.playerID;

        // In a batter lineup, a pitcher on either side is sent with uniqueID 0 but keeps its
        // playerID.
        if (!setInfo.isPitcherType)
        {
            if (setInfo.destPlayer.isPitcher)
            {
                destUID = 0;
            }

            if (setInfo.srcPlayer.isPitcher)
            {
                srcUID = 0;
            }
        }

        // The DH flag is taken from setInfo only for batter swaps; pitcher swaps always send 1.
        var DH = (!setInfo.isPitcherType) ? setInfo.btDH : (byte)1;
        Net.GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(
            setInfo.rosterNo,
            destUID,
            destPlayerID,
            srcUID,
            srcPlayerID,
            DH
        );
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_SWAPLINEUP</c>는 로스터 선수 변경 결과에 대한 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP(reader);

        if (result.isOK)
        {
            this.scene.Refresh();
        }
        else
        {
            MessageBoxUI.Open
            (
                MsgType.Ok, null, NotiType.Alert, Utility.GetString(925001),
                string.Format(Utility.GetString(925221), result.ToString())
            );
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_SWAPLINEUP_POSITION</c>는 로스터 선수 포지션 변경 요청을 보냅니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(TeamManage.SetInfo setInfo)
    {
        var destUID = setInfo.destPlayer.uniqueID;
        var destPlayerID = setInfo.destPlayer.playerID;
        var srcUID = setInfo.srcPlayer.uniqueID;
        var srcPlayerID = setInfo.srcPlayer.playerID;

        // For a position swap a pitcher on a batter lineup is sent with both uniqueID and playerID
        // zeroed, unlike the lineup swap above, which keeps the playerID.
        if (!setInfo.isPitcherType)
        {
            if (setInfo.destPlayer.isPitcher)
            {
                destUID = 0;
                destPlayerID = 0;
            }

            if (setInfo.srcPlayer.isPitcher)
            {
                srcUID = 0;
                srcPlayerID = 0;
            }
        }

        // Here setInfo.btDH is always sent, even for pitcher swaps.
        Net.GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(
            setInfo.rosterNo,
            destUID,
            destPlayerID,
            srcUID,
            srcPlayerID,
            setInfo.btDH
        );
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION</c>는 로스터 선수 변경 결과에 대한 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader);

        if (result.isOK)
        {
            this.scene.Refresh();
        }
        else
        {
            MessageBoxUI.Open
            (
                MsgType.Ok, null, NotiType.Alert, Utility.GetString(925001),
                string.Format(Utility.GetString(925220), result.ToString())
            );
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_PLAYER_INVENTORY_EXTEND</c>는 보유 카드 가방 확장 요청 패킷입니다.
    /// </summary>
    public void OnSend_R_PLAYER_INVENTORY_EXTEND(byte invenNum)
    {
        Net.GProtocol.OnSend_R_PLAYER_INVENTORY_EXTEND(invenNum);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_PLAYER_INVENTORY_EXTEND</c>는 보유 카드 가방 확장 결과 응답 패킷입니다.
    /// </summary>
    public void OnRecv_A_PLAYER_INVENTORY_EXTEND(PacketRead reader)
    {
        byte invenNum = 0;

        Result result = Net.GProtocol.OnRecv_A_PLAYER_INVENTORY_EXTEND(reader, out invenNum);

        if (result.isOK)
        {
            // The cost row is looked up with the bag count from before ResetInvenCount.
            ManageInventoryTBLData inventoryTbl = ManageInventoryTBL.GetCost(cardMgr.invenCount);
            if (null != inventoryTbl)
            {
            }

            // The card bag size is reset to the count the server returned rather than adding to
            // the local count.
            cardMgr.ResetInvenCount(invenNum);

            this.scene.Refresh();

            MainTopUI.RefreshMyMoney();

            MessageUI.Active(925826);
        }
        else
        {
            MessageBoxUI.Open
            (
                MsgType.Ok, null, NotiType.Alert, Utility.GetString(925001),
                string.Format(Utility.GetString(925261), result.ToString())
            );
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_SWAPINVEN</c>는 로스터 선수 보관 요청을 보냅니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_SWAPINVEN(TeamManage.SetInfo setInfo)
    {
        var destUID = setInfo.destPlayer.uniqueID;
        var destPlayerID = setInfo.destPlayer.playerID;
        var srcUID = setInfo.srcPlayer.uniqueID;
        var srcPlayerID = setInfo.srcPlayer.playerID;

        Net.GProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo.rosterNo, destUID, destPlayerID, srcUID, srcPlayerID);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_SWAPINVEN</c>는 로스터 선수 보관 결과에 대한 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_TEAMCARD_SWAPINVEN(reader, out var rosterNo);

        if (result.isOK)
        {
            // Moving a card to storage can make the roster's team deck no longer apply; in that
            // case the deck is cleared before the refresh.
            var teamdeckIDs = Utility.GetRosterTeamDeckID(rosterNo);
            if (teamdeckIDs.isValid && !TeamDeck.Utility.IsEnableAtRoster(teamdeckIDs, rosterNo))
            {
                OnSend_R_TEAMDECK_REGIST(new TeamDeck.IDs(0, 0, 0, 0), (byte)rosterNo);
            }

            this.scene.Refresh();
        }
        else
        {
            MessageBoxUI.Open
            (
                MsgType.Ok, null, NotiType.Alert, Utility.GetString(925001),
                string.Format(Utility.GetString(925219), result.ToString())
            );
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_RECHARTER</c>는 로스터 선수 계약 갱신 요청을 보냅니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_RECHARTER</c>는 로스터 선수 계약 갱신 결과에 대한 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        Net.RecharterResultInfo recharterInfo = null;

        Result result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER( reader, ref recharterInfo );

        if (result.isOK)
        {
            TeamManageSubScene subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if (null != subScene)
            {
                subScene.Adjust();
            }

            MainTopUI.RefreshMyMoney();

            MessageUI.Active(912054, 1.5f, true);
        }
        else
        {
            MessageUI.Active(string.Format(Utility.GetString(925253), result), 1.5f, true);
        }
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_TEAMCARD_RELEASE</c>는 로스터 선수 방출 요청을 보냅니다.
    /// </summary>
    public void OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_TEAMCARD_RELEASE( uIDs );
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_TEAMCARD_RELEASE</c>는 로스터 선수 방출 결과에 대한 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_TEAMCARD_RELEASE(PacketRead reader)
    {
        List<PlayerBase> removePlayers = null;

        Result result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RELEASE( reader, ref removePlayers );

        switch(result.server)
        {
        case 0:
            {
                // removePlayers must be non-null when the server code is 0.
                for (int i=0; i<removePlayers.Count; i++ )
                {
                    PlayerBase pBase = removePlayers[i];
                }

                this.scene.Refresh();
            }
            break;

        case 1 :
            {
                // (1)보관함이가득찼습니다
                MessageUI.Active(925013);
            }
            break;

        case 2:
            {
                // (2) 빈슬롯이없습니다
                MessageUI.Active(925014);
            }
            break;

        case 3:
            {
                // (3) 공격포지션이지정되지않았습니다.
                MessageUI.Active(925015);
            }
            break;

        case 4:
            {
                // (4) 수비포지션이지정되지않았습니다.
                MessageUI.Active(925016);
            }
            break;
        // Any code other than 0 to 4 shows the same removal-failure message.
        default:
            {
                // (9)삭제 처리가 실패함
                MessageUI.Active(925829);
            }
            break;
        }

    }

    #endregion // 팀 로스터 관리

    /// <summary>
    /// 메서드 <c>OnSend_R_EQUIP_UNIFORM</c>는 선수 유니폼 변경 요청을 보냅니다.
    /// </summary>
    public void OnSend_R_EQUIP_UNIFORM(Bit32Flag flagRosterNO, int itemInvenID)
    {
        Net.GProtocol.OnSend_R_EQUIP_UNIFORM(flagRosterNO, itemInvenID);
    }
    public void OnSend_R_EQUIP_UNIFORM(List<int> lstRosterNO, int itemInvenID)
    {
        Net.GProtocol.OnSend_R_EQUIP_UNIFORM(lstRosterNO, itemInvenID);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_EQUIP_UNIFORM</c>는 선수 유니폼 변경 요청 결과 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_EQUIP_UNIFORM(PacketRead reader)
    {
        List<Net.EquipInfo> lstEquipInfo = null;

        Result result = Net.GProtocol.OnRecv_A_EQUIP_UNIFORM(reader, out lstEquipInfo);

        if (result.isOK)
        {
            MessageUI.Active(925266, 1.5f, true);

            // lstEquipInfo must be non-null on success; the exchange reset runs once for each
            // equipped item found locally.
            foreach (Net.EquipInfo equipInfo in lstEquipInfo)
            {
                if (itemMgr.GetItemByUniqueID(equipInfo.invenID, out _))
                {
                    this.userBase.InitPrevExchange();
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(929001),
                              Utility.GetStringFormat(929041, result.ToString()));
        }

        this.scene.Refresh();
    }

    /// <summary>
    /// 메서드 <c>OnSend_R_UNEQUIP_UNIFORM</c>는 선수 유니폼 변경해제 요청을 보냅니다.
    /// </summary>
    public void OnSend_R_UNEQUIP_UNIFORM(int rosterNO, int itemInvenID)
    {
        Net.GProtocol.OnSend_R_UNEQUIP_UNIFORM(rosterNO, itemInvenID);
    }

    public void OnSend_R_UNEQUIP_UNIFORM(List<int> lstRosterNO, List<int> lstItemInvenID)
    {
        Net.GProtocol.OnSend_R_UNEQUIP_UNIFORM(lstRosterNO, lstItemInvenID);
    }

    /// <summary>
    /// 메서드 <c>OnRecv_A_UNEQUIP_UNIFORM</c>는 선수 유니폼 변경해제 요청 결과 응답 패킷입니다.
    /// </summary>
    private void OnRecv_A_UNEQUIP_UNIFORM(PacketRead reader)
    {
        List<Net.EquipInfo> lstEquipInfo = null;

        Result result = Net.GProtocol.OnRecv_A_UNEQUIP_UNIFORM(reader, out lstEquipInfo);

        if (result.isOK)
        {
            MessageUI.Active(925265, 1.5f, true);

            // As in the equip reply, the list is read without a null check on success.
            foreach (Net.EquipInfo equipInfo in lstEquipInfo)
            {
                if (itemMgr.GetItemByUniqueID(equipInfo.invenID, out _))
                {
                    this.userBase.InitPrevExchange();
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(929001), Utility.GetStringFormat(929061, result.ToString()));
        }

        this.scene.Refresh();
    }

    #endregion

    #endregion // 패킷 송수신

    #endregion // 함수
}
