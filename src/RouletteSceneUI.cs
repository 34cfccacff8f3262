/*
 * Handles the roulette scene's network traffic and drives its views. RouletteSceneProtocol binds
 * to a RouletteScene in Initialize and takes over the receive callback. It routes the two roulette
 * answers to its own handlers and passes every other packet type on to GlobalProtocol. Destroy
 * hands the callback back. A successful info answer adjusts the scene. A successful play answer
 * may rebuild the roulette event entry, and it gives the scene UI the slot index the server
 * picked. RouletteSceneUI keeps one of two views active, either the selection list or the gamble
 * view, and the protocol calls into it when a play answer arrives.
 */
using System;
using UnityEngine;
using Net;
public class RouletteSceneProtocol : IProtocol
{
    RouletteScene scene { get; set; }
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    /// <summary>
    /// Must succeed before any packet arrives, because the handlers below dereference scene. A
    /// non-RouletteScene argument leaves scene null, logs, returns false and registers no callback.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as RouletteScene;

        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] Roulette scene object failed!");
            return false;
        }

        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }
    /// <summary>
    /// Puts the global handler back so packets arriving after this point no longer reach this
    /// object.
    /// </summary>
    public void Destroy()
    {
        scene = null;
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }
    /// <summary>
    /// Only the roulette info and play answers are handled here. All other types fall through to
    /// GlobalProtocol, so common packets keep working while this scene owns the callback.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_ROULETTE_INFO:
                OnRecv_A_ROULETTE_INFO(reader);
                break;
            
            case PROTOCOL_TYPE.A_ROULETTE_RECV:
                OnRecv_A_ROULETTE_RECV(reader);
                break;

            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    public void OnSend_R_ROULETTE_INFO()
    {
        Net.GProtocol.OnSend_R_ROULETTE_INFO();
    }
    /// <summary>
    /// Every failure sends the player back a scene; server code 100 only selects a different
    /// message text than the other codes.
    /// </summary>
    private void OnRecv_A_ROULETTE_INFO(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_ROULETTE_INFO(reader);

        if (result.isOK == true)
        {
            scene.AdjustScene();
        }
        else
        {
            switch (result.server)
            {
                case 100:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936131, result));
                    AppScene.Back();
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936132, result));
                    AppScene.Back();
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the isOK flag of the send result; the spin outcome arrives later through
    /// OnRecv_A_ROULETTE_RECV.
    /// </summary>
    public bool OnSend_R_ROULETTE_RECV(int rouletteIndex, byte btRouletteType, bool isFreeRoulette, int nItemUID)
    {
        return Net.GProtocol.OnSend_R_ROULETTE_RECV(rouletteIndex, btRouletteType, isFreeRoulette, nItemUID).isOK;
    }
    private void OnRecv_A_ROULETTE_RECV(PacketRead reader)
    {
        RouletteResultInfo resultInfo = null;
        Result result = Net.GProtocol.OnRecv_A_ROULETTE_RECV(reader, ref resultInfo);

        if (result.isOK == true)
        {
            // The roulette event entry is rebuilt only when usedItemID is 0. normal is true when
            // eventType is above 0, and free is true when freeRouletteCount is above 0. For
            // example, eventType 0 with 2 free spins left gives RouletteEvent(false, true).
            if (resultInfo.usedItemID == 0)
            {
                bool normal = false;
                bool free = false;

                if (0 < Singleton<RouletteManager>.Inst.eventData.eventType)
                {
                    normal = true;
                }
                if (0 < Singleton<RouletteManager>.Inst.freeRouletteCount)
                {
                    free = true;
                }

                RouletteEvent rouletteEvent = new RouletteEvent(normal, free);
                // The old entry of this type is removed first so the new one takes its place, then
                // the UI bound to that type is refreshed.
                Singleton<DynamicEventManager>.Inst.RemoveEventData(rouletteEvent.type);
                Singleton<DynamicEventManager>.Inst.AddEvent(rouletteEvent.type, rouletteEvent);
                Singleton<DynamicEventManager>.Inst.UI_Refresh(rouletteEvent.type);
            }
            
            if (null != scene.sceneUI)
            {
                scene.sceneUI.OnRecvRoulettePlay(resultInfo.rouletteSlotIndex);
            }

            Manage.Utility.CheckNoticeMark_Roulette();
        }
        else
        {
            // The gamble view is stopped before any message box, whatever the failure code.
            if (null != scene.sceneUI)
            {
                scene.sceneUI.OnRecvRouletteBreak();
            }

            // Code 1 only shows a message and keeps the player in the scene; code 2, code 3 and
            // any other code also leave through AppScene.Back.
            switch (result.server)
            {
                case 1:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936133, result));
                    break;
                case 2:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936134, result));
                    AppScene.Back();
                    break;
                case 3:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936135, result));
                    AppScene.Back();
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936132, result));
                    AppScene.Back();
                    break;
            }
        }
    }
}



/// <summary>
/// Holds two views, index 0 for selection and index 1 for the gamble view. Each switch calls
/// SetActiveAll(false) before activating one, so only one shows at a time.
/// </summary>
public class RouletteSceneUI : UIManager
{
    [SerializeField]
    private RouletteSelectUI uiSelect;
    [SerializeField]
    private RouletteGambleUI uiGamble;

    /// <summary>
    /// Assigned by the owner and handed to RouletteGambleUI.Apply each time ActiveGambleUI runs, so
    /// it must be set before a type is chosen.
    /// </summary>
    public RouletteGambleUI.dgOnPlayRoulette onPlayRoulette;

    /// <summary>
    /// NewBases(2) comes before base.Init, and the two Add calls use indices 0 and 1 to match that
    /// count.
    /// </summary>
    public override void Init()
    {
        NewBases(2);
        base.Init();

        Add<RouletteSelectUI>(0, uiSelect.gameObject);
        Add<RouletteGambleUI>(1, uiGamble.gameObject);
    }
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// If the base class does not consume back and the gamble view is showing, back returns to the
    /// selection view and counts as handled. Otherwise the base result is returned.
    /// </summary>
    public override bool Shuts()
    {
        bool isShut = base.Shuts();

        if (isShut == false)
        {
            if (null != uiGamble &&
                uiGamble.isActive == true)
            {
                ActiveSelectUI();
                return true;
            }
        }
        
        return isShut;
    }
    /// <summary>
    /// A slot click opens the gamble view for that roulette type, and a view click opens the item
    /// list dialog for it.
    /// </summary>
    public void ActiveSelectUI()
    {
        SetActiveAll(false);

        if (null != uiSelect)
        {
            uiSelect.SetActive(true);
            uiSelect.Apply(OnClickRouletteItem, OnClickRouletteItemView);
        }
    }
    private void OnClickRouletteItem(Roulette.eType type)
    {
        ActiveGambleUI(type);
    }
    private void OnClickRouletteItemView(Roulette.eType type)
    {
        RouletteItemListBoxUI.OpenDialog(type);
    }

    public void ActiveGambleUI(Roulette.eType type)
    {
        SetActiveAll(false);

        if (null != uiGamble)
        {
            uiGamble.SetActive(true);
            uiGamble.Apply(type, onPlayRoulette);
        }
    }
    public void OnRecvRoulettePlay(int slotIndex)
    {
        if (null != uiGamble)
        {
            uiGamble.Action(slotIndex);
        }
    }
    public void OnRecvRouletteBreak()
    {
        if (null != uiGamble)
        {
            uiGamble.Break();
        }
    }
}
