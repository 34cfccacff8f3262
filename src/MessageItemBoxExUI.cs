/*
 * Shows a confirmation box that presents one reward, either a player slot or an item, next to a
 * message and one or two buttons. OpenDialog gets the box through MainUI.ActiveUI, shows one of
 * the two nested reward panels and fills it, then calls Apply to set the callback, buttons and
 * title. Button presses and Shuts end in OnMessage, which hides the box, invokes the stored
 * callback and then clears it.
 */
using System;

using UnityEngine;

using Manage;
using Utility = Manage.Utility;
using Unit;


public class MessageItemBoxExUI : UIBase
{
	public enum TYPE
	{
        Player,
        Item,
    }

    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Message;

    [SerializeField]
    private GameObject OneBtn;
    [SerializeField]
	private GameObject TwoBtn;

	[SerializeField]
	private RewardItemBox_Item reward_Item;

	[SerializeField]
	private RewardItemBoxUI_Player reward_Player;
	

    /// <summary>
    /// Set by Apply; cleared by Init, Clear and OnMessage.
    /// </summary>
    private dgMsgInvoke onMessage { get; set; }

    public static MessageItemBoxExUI OpenDialog(TYPE type, int itemId, int itemcount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
    {
        MessageItemBoxExUI retUI = MainUI.ActiveUI<MessageItemBoxExUI>(UI.MessageItemBoxEx, new UIResc("BoxUI/MessageItemBoxEx"));
        if ( null != retUI ) {
            
            // (int)TYPE.Player is the constant 0, which C# converts implicitly to any enum, so
            // this is the same test as type == TYPE.Player. Every other type shows the item panel.
            if ( (int)TYPE.Player == type ) {

                retUI.reward_Item.SetActive( false );
                retUI.reward_Player.SetActive( true );

                retUI.reward_Player.Apply( itemId, itemcount );
            } else {

                retUI.reward_Player.SetActive( false );
                retUI.reward_Item.SetActive( true );

                retUI.reward_Item.Apply( itemId, itemcount );
            }

            retUI.Apply(msgType, onMsg, notiType, title, msg, ok, cancel);

        }

        return retUI;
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

        base.Clear();
    }

    public override bool Shuts()
    {
        // Plays the cancel sound, then reports the visible button's result.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        OnBreak();
        return true;
    }

	public void Apply(MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		if(onMessage != null) 
		{
			onMessage = null;
		}
		onMessage = onMsg;

		
		// Types other than Ok and OkCancel leave both buttons as they were.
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


		// Alert uses a different fallback title string from Notification and Question. For any
		// other type the given title is used as it is, even when null.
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
    }

    private void OnMessage(MsgID msgID)
    {
        SetActive(false);
        if (onMessage != null)
        {
            onMessage.Invoke(msgID);
            onMessage = null;
        }
    }

    //-----------------------------------------------------------------------------------

    public void OnBreak()
    {
        // A visible single button reports Ok; a visible pair reports Cancel.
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

        OnMessage( MsgID.Ok );
    }

    public void OnClick_Cancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        OnMessage( MsgID.Cancel );
    }

	//-----------------------------------------------------------------------------------

	public class RewardItemBoxUI
	{
		[SerializeField]
		protected GameObject itemRoot;
		
		public void SetActive( bool active )
		{
			// Shows or hides the whole panel through its root object.
			UIUtil.SetActive( itemRoot, active );
		}

		public virtual void Apply(int itemId, int itemcount)
		{

		}
		
		protected void AttatchItemBox( GameObject root, GameObject itemBox )
		{
			GameObjectUtil.AttachObject( root, itemBox );
		}
	}


	[Serializable]
	public class RewardItemBoxUI_Player : RewardItemBoxUI
	{
		[SerializeField]
		private ItemSlotUI itemUI;

        /// <summary>
        /// Returns without changes when the player id is not in the table. The slot is created on
        /// first use and kept in itemUI, so later calls reuse it. The label reads year text, name
        /// and "(+count)"; for example, itemcount 2 ends in "(+2)".
        /// </summary>
        public override void Apply( int itemId, int itemcount )
        {
            PlayerData playerData = PlayerTBL.GetData(itemId);
            if (playerData == null )
                return;

            if ( null == itemUI ) {
                GameObject itemBox = MessageItemBoxExUI.GetItemObj(ITEM_BOX_OBJECT.player);
                if ( null != itemBox ) {
                    itemUI = itemBox.GetComponent<ItemSlotUI>();

                    AttatchItemBox( itemRoot, itemBox );
                }
            }
                 
            if ( null != itemUI ) {
                itemUI.Apply( "Item40600001", string.Format("{0} {1} (+{2})", Utility.GetPlayerSubYear( playerData.year ), playerData.name, itemcount), true, true );
            }
        }
	}

	[Serializable]
	public class RewardItemBox_Item : RewardItemBoxUI
	{
		[SerializeField]
		private ItemUnitUX uiItemUnit;

		[SerializeField]
		private UILabel label_ItemName;

		public override void Apply( int itemId, int itemcount )
        {
			// The unit widget is initialised again on every call before a new ItemUnit is shown in
			// it.
			uiItemUnit.Init(new UIResc(AppResc.uiItemUnit128EQ), true);

            ItemUnit item = new ItemUnit( itemId, itemcount );
            uiItemUnit.Apply( item, true, true );

            ItemTBLData data = ItemTBL.GetData( itemId );
            // The name label is set only when the item is in the table; otherwise it keeps its
            // previous text.
            if ( null != data ) {
                
                UIUtil.SetLabel(label_ItemName, Utility.GetItemName( itemId, itemcount, true));
            }
        }
	}

    /// <summary>
    /// Clones one of two prefabs loaded from Resources, and the caller owns the clone. Any other
    /// enum value gives null.
    /// </summary>
    public static GameObject GetItemObj(ITEM_BOX_OBJECT type)
    {
		switch ( type ) {
		case ITEM_BOX_OBJECT.item:
				return Instantiate( Resources.Load("BoxUI/ItemBoxEx_ItemUI") ) as GameObject;

		case ITEM_BOX_OBJECT.player:
				return Instantiate( Resources.Load("BoxUI/ItemBoxEx_PlayerUI") ) as GameObject;
		}

        return null;
    }

}
