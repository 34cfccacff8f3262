/*
 * Shows a confirmation box with a scrollable grid of reward icons for items and players. Each
 * OpenDialog overload builds icon objects from its input and passes the finished list to the list
 * overload. That overload gets the box through MainUI.ActiveUI and calls Apply. The list-building
 * and id-based overloads return null without opening anything when no icon was built. Apply moves
 * the objects into the grid, sets buttons and title, and picks the scroll layout by item count. A
 * button or Shuts leads to OnMessage, which clears the grid, hides the box and invokes the
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

using Manage;
using Utility = Manage.Utility;
using Unit;

public class MessageItemBoxUI : UIBase
{
    public enum TYPE
    {
        Player,
        Item,
    }

    [SerializeField]
    private UIScrollView sv_Item;
    [SerializeField]
    private UIGrid grid_Item;

    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Message;

    [SerializeField]
    private GameObject OneBtn;
    [SerializeField]
    private GameObject TwoBtn;

    private dgMsgInvoke onMessage { get; set; }

    /// <summary>
    /// obj must not be null, because Apply reads its Count. Its objects are reparented under the
    /// grid and cleared along with it.
    /// </summary>
    public static MessageItemBoxUI OpenDialog(List<GameObject> obj, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
    {
        MessageItemBoxUI retUI = MainUI.ActiveUI<MessageItemBoxUI>(UI.MessageItemBox, new UIResc("BoxUI/MessageItemBox"));
        if (retUI != null)
        {
            retUI.Apply(obj, msgType, onMsg, notiType, title, msg, ok, cancel);
        }

        return retUI;
    }

    public static MessageItemBoxUI OpenDialog(List<ItemUnitEx> Itemlist, List<PlayerBase> PlayerList, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
    {
        List<GameObject> itemObjList = new List<GameObject>();

        //아이템들을 받아와서
        if (Itemlist != null)
        {
            foreach (var obj in Itemlist)
            {
                // Entries that fail isValid are skipped, and each valid one gets its own cloned
                // item icon.
                if (obj.isValid )
                {
                    GameObject itemObj = GetItemObj(ITEM_BOX_OBJECT.item);
                    ItemUnitUI.Apply(itemObj, new ItemUnit(obj.itemID, obj.itemCount), new ItemUnitUI.Viewer(false, true), new UIResc(AppResc.uiItemIcon64), null);
                    if (itemObj != null)
                    {
                        itemObjList.Add(itemObj);
                    }
                }
            }
        }

        //선수들을 받아서..
        if (PlayerList != null)
        {
            foreach (var play in PlayerList)
            {
                //선수 아이템 object를 붙이자...
                GameObject playerObj = GetItemObj(ITEM_BOX_OBJECT.player);
                if (playerObj != null)
                {
                    // Every player gets a slot labelled with year text, name and "(+enchant)"; for
                    // example, playerEnchant 5 ends in "(+5)".
                    ItemSlotUI.ApplyItem(playerObj, "Item40600001", string.Format("{0} {1} (+{2})", Utility.GetPlayerSubYear(play.year), play.name, play.playerEnchant), false, true);
                    itemObjList.Add(playerObj);
                }
            }
        }

        // When nothing was built, for example because both lists were null or empty, no box opens
        // and null is returned.
        if (itemObjList.Count > 0)
        {
            return OpenDialog(itemObjList, msgType, onMsg, notiType, title, msg, ok, cancel);
        }

        return null;
    }

    public static MessageItemBoxUI OpenDialog(TYPE type, int arg1, int arg2, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
    {
        List<GameObject> itemObjList = new List<GameObject>();

        GameObject itemObj = null;

        // arg1 is the player or item id. arg2 is shown as "(+arg2)" for a player and used as the
        // count for an item.
        switch (type)
        {
            case TYPE.Player:
                {
                    //플레이어 정보
                    PlayerData data = PlayerTBL.GetData(arg1);
                    if (data == null)
                    {
                        Debug.LogError(string.Format("선수가 없습니다. playerid : {0}", arg1.ToString()));
                        return null;
                    }

                    //아이템 하나를 받아와서...
                    itemObj = GetItemObj(ITEM_BOX_OBJECT.player);
                    ItemSlotUI.ApplyItem(itemObj, "Item40600001", string.Format("{0} {1} (+{2})", Utility.GetPlayerSubYear(data.year), data.name, arg2), false, true);
                }
                break;

            case TYPE.Item:
                {
                    //아이템 하나를 받아와서...
                    itemObj = GetItemObj(ITEM_BOX_OBJECT.item);
                    ItemUnitUI.Apply(itemObj, new ItemUnit(arg1, arg2), new ItemUnitUI.Viewer(false, true), new UIResc(AppResc.uiItemIcon64), null);
                }
                break;
        }

        if (itemObj != null)
        {
            itemObjList.Add(itemObj);
        }


        if (itemObjList.Count > 0)
        {
            return OpenDialog(itemObjList, msgType, onMsg, notiType, title, msg, ok, cancel);
        }

        return null;
    }

    //-----------------------------------------------------------------------------------

    public override void Init()
    {
        base.Init();

        onMessage = null;
    }

    public override void Clear()
    {
        onMessage = null;

        UtilityUI.ClearGridList(grid_Item);

        base.Clear();
    }

    public override bool Shuts()
    {
        // No sound is played here; the visible button alone decides the reported result.
        OnBreak();
        return true;
    }

    public void Apply(List<GameObject> obj, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null)
    {
        if (onMessage != null)
        {
            onMessage = null;
        }
        onMessage = onMsg;

        // Old icons are cleared before the new ones are added, so the grid holds only this
        // opening's objects.
        UtilityUI.ClearGridList(grid_Item);

        for (int i = 0; i < obj.Count; i++)
        {
            // Setting parent keeps the world placement, so local position and scale are reset to
            // put each icon in grid space.
            obj[i].transform.parent = grid_Item.transform;
            obj[i].transform.localPosition = Vector3.zero;
            obj[i].transform.localScale = Vector3.one;

        }

        switch (msgType)
        {
            case MsgType.Ok:
                {
                    OneBtn.SetActive(true);
                    TwoBtn.SetActive(false);
                    ok = string.IsNullOrEmpty(ok) ? Utility.GetString(900081) : ok;
                    UIUtil.SetLabel(OneBtn, "Label_Ok", ok);
                }
                break;

            case MsgType.OkCancel:
                {
                    OneBtn.SetActive(false);
                    TwoBtn.SetActive(true);
                    ok = string.IsNullOrEmpty(ok) ? Utility.GetString(900081) : ok;
                    UIUtil.SetLabel(TwoBtn, "Label_Ok", ok);
                    cancel = string.IsNullOrEmpty(cancel) ? Utility.GetString(900082) : cancel;
                    UIUtil.SetLabel(TwoBtn, "Label_Cancel", cancel);
                }
                break;
        }


        switch (notiType)
        {
            case NotiType.Alert:
                title = string.IsNullOrEmpty(title) ? Utility.GetString(900087) : title;
                break;

            case NotiType.Notification:
            case NotiType.Question:
                title = string.IsNullOrEmpty(title) ? Utility.GetString(900088) : title;
                break;
        }
        UIUtil.SetLabel(label_Title, title);
        UIUtil.SetLabel(label_Message, msg);


        // Fewer than 6 icons are centred with scrolling off; 6 or more are pinned top-left with
        // scrolling on. Example: 4 icons give Center with sv_Item disabled, and 8 give TopLeft
        // with sv_Item enabled.
        if(grid_Item.transform.childCount < 6  )
        {
            sv_Item.contentPivot = UIWidget.Pivot.Center;
        }
        else
        {
            sv_Item.contentPivot = UIWidget.Pivot.TopLeft;
        }

        // The grid is laid out before the scroll view resets, so the reset uses the new item
        // positions.
        grid_Item.Reposition();
        sv_Item.ResetPosition();

        sv_Item.enabled = (grid_Item.transform.childCount < 6  )? false : true  ;
    }

    private void OnMessage(MsgID msgID)
    {
        // Icons are cleared and the box hidden before the callback runs.
        UtilityUI.ClearGridList(grid_Item);

        SetActive(false);
        if (onMessage != null)
        {
            onMessage.Invoke(msgID);
            onMessage = null;
        }
    }

    public void OnBreak()
    {
        // A visible single button reports Ok; a visible pair reports Cancel. With neither visible,
        // nothing happens.
        if (OneBtn != null && OneBtn.activeSelf)
        {
            OnMessage(MsgID.Ok);
        }

        if (TwoBtn != null && TwoBtn.activeSelf)
        {
            OnMessage(MsgID.Cancel);
        }

    }

    public void OnClick_Ok()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        OnMessage(MsgID.Ok);
    }

    public void OnClick_Cancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        OnMessage(MsgID.Cancel);
    }

    public static GameObject GetItemObj(ITEM_BOX_OBJECT type)
    {
        switch (type)
        {
            case ITEM_BOX_OBJECT.item:
                return Instantiate(Resources.Load("BoxUI/ItemBox_Item")) as GameObject;

            case ITEM_BOX_OBJECT.player:
                return Instantiate(Resources.Load("BoxUI/ItemBox_Player")) as GameObject;
        }

        return null;
    }

    /// <summary>
    /// Builds one item icon for a caller-made list. When ApplyItem reports failure, the clone is
    /// destroyed and null is returned, so callers must check before adding the result.
    /// </summary>
    public static GameObject SetItemIcon(int nItemUID, int nCount = 0)
    {
        GameObject itemObj = GetItemObj(ITEM_BOX_OBJECT.item);
        if (ItemSlotUI.ApplyItem(itemObj, nItemUID, nCount, true, true) == false)
        {
            Destroy(itemObj);
            return null;
        }
        return itemObj;
    }
}
