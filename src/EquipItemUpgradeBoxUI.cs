/*
 * Drives the equipment upgrade box, which shows either an enchant/exp-up panel or a transcend
 * panel for one piece of equipment. A static Open shows the box, passes the EquipBase to Apply and
 * stores the caller's callbacks. Init wires the child panels' events to the OnEquip* methods here,
 * and those methods forward them to the stored callbacks. After a result arrives, the static
 * Refresh redraws an open instance through RefreshUI and turns on the upgrade effect;
 * OnEndUpgradeEffect hides that effect again. The isTranscend flag, set by Apply and RefreshUI,
 * decides the title, the apply-button label and whether the button can be disabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipItemUpgradeBoxUI : UIBase
{
	#region SERVER_DATA

	public EquipExpUpHelper helper;

	/// <summary>
	/// Caller callbacks. Each Open overload assigns only one of onEnchant and onExpup, so the other
	/// keeps whatever value the instance already held; the OnEquip* forwarders skip a null
	/// callback.
	/// </summary>
	public Action<int, List<int>> onEnchant;
	public Action<int, List<int>, List<ItemData>> onExpup;
	public Action<int, List<Net.GProtocol.TranscendItemInfo>> onTranscend;

	public Action<EquipUpgrade.SetInfo> onSelectEquip;

	#endregion	// SERVER_DATA

	private BoxBaseFrameUI uiBoxFrame = null;

	[SerializeField]
	private Unit.StringUIs stringUIs;
	[SerializeField]
	private Unit.ItemUnitUX uiItemUnit;
	[SerializeField]
	private UILabel label_ItemName;
	[SerializeField]
	private UILabel label_ItemStat;
	[SerializeField]
	private GameObject goEventInfo;
	[SerializeField]
	private UILabel label_EventDesc;
	[SerializeField]
	private UIButton button_Apply;
	[SerializeField]
	private UILabel label_Apply;
	[SerializeField]
	private GameObject goEffApply;

	[SerializeField]
	private Animation ani_EffUpgrade;

	[SerializeField]
	private EquipExpEnchantInfoUI enchantUI;

	[SerializeField]
	private EquipTranscendInfoUI transcendUI;

	private bool isTranscend = false;

	#region STATIC_FUNCTION

	/// <summary>
	/// Opens the box with an enchant callback. The mode follows data.isTranscend, and only
	/// onEnchant and onTranscend are set. Apply runs before the callbacks are assigned, and nothing
	/// is done when ActiveUI returns null.
	/// </summary>
	public static EquipItemUpgradeBoxUI Open(EquipBase data, Action<int, List<int>> onEnchant, Action<int, List<Net.GProtocol.TranscendItemInfo>> onTranscend)
	{
		EquipItemUpgradeBoxUI ui = MainUI.ActiveUI< EquipItemUpgradeBoxUI >( UI.EquipItemUpgradeBoxUI,
		                                                                     new UIResc( "BoxUI/EquipItemUpgradeBox/EquipItemUpgradeBoxUI" ),
		                                                                     true, false );
		if(	ui != null ) {
			ui.Apply(data, data.isTranscend ? true : false );
			ui.onEnchant = onEnchant;
			ui.onTranscend = onTranscend;

			ui.SetActive( true );
		}

		return ui;
	}

	/// <summary>
	/// Same as the other Open, but stores an exp-up callback in onExpup instead of onEnchant.
	/// </summary>
	public static EquipItemUpgradeBoxUI Open(EquipBase data, Action<int, List<int>, List<ItemData>> _onExpup, Action<int, List<Net.GProtocol.TranscendItemInfo>> onTranscend)
	{
		EquipItemUpgradeBoxUI ui = MainUI.ActiveUI< EquipItemUpgradeBoxUI >( UI.EquipItemUpgradeBoxUI,
		                                                                     new UIResc( "BoxUI/EquipItemUpgradeBox/EquipItemUpgradeBoxUI" ),
		                                                                     true, false );
		if(	ui != null ) {
			ui.Apply(data, data.isTranscend ? true : false );
			ui.onExpup = _onExpup;
			ui.onTranscend = onTranscend;

			ui.SetActive( true );
		}

		return ui;
	}

	/// <summary>
	/// Only redraws a box that is already open; when the box is inactive or cannot be fetched, the
	/// data is dropped.
	/// </summary>
	public static void Refresh( EquipBase data )
	{
		if( false == MainUI.IsActiveUI(UI.EquipItemUpgradeBoxUI) )
			return;

		EquipItemUpgradeBoxUI ui = MainUI.GetUI< EquipItemUpgradeBoxUI >( UI.EquipItemUpgradeBoxUI );
		if( ui == null )
			return;

		ui.RefreshUI(data);
	}

	public static void Close()
	{
		MainUI.InactiveUI< EquipItemUpgradeBoxUI >( UI.EquipItemUpgradeBoxUI );
	}

	#endregion	// STATIC_FUNCTION

	#region BASE_FUNCTION

	public override void Init()
	{
		base.Init();

		SetDefaultUI();

		if( null == uiBoxFrame )
			uiBoxFrame = this.gameObject.GetComponent<BoxBaseFrameUI>();

		uiItemUnit.Init( new UIResc(AppResc.uiItemUnit64EQ), true );

		// Panel events are routed to the OnEquip* methods below, which pass them on to the
		// callbacks stored by Open.
		if (enchantUI != null)
		{
			enchantUI.Init();

			enchantUI.onClickSortOpen = this.OnClickSortBoxOpen;
			enchantUI.onSortType = this.OnEquiprSort;
			enchantUI.onClickEnchant = this.OnEquipEnchant;
			enchantUI.onClickExpup = this.OnEquipExpup;
		}

		if (transcendUI != null)
		{
			transcendUI.Init();

			transcendUI.onTranscend = this.OnEquipTranscend;
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void Update()
	{
		if (ani_EffUpgrade.isPlaying)
		{

		}
	}

	public void OnClose()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );
		SetActive( false );
	}

	#endregion	// BASE_FUNCTION

	#region UI_FUNCTION

	private void SetDefaultUI()
	{

	}

	public void Apply(EquipBase data, bool isTranscend)
	{
		// Both panels must be assigned; otherwise nothing is shown or updated, including the title
		// and buttons.
		if (enchantUI == null || transcendUI == null)
			return;

		this.isTranscend = isTranscend;

		// Exactly one panel is visible: enchant when isTranscend is false, transcend when it is
		// true.
		UIUtil.SetActive(enchantUI.gameObject, !isTranscend);
		UIUtil.SetActive(transcendUI.gameObject, isTranscend);

		if (!isTranscend)
		{
			enchantUI.Apply(data);
			enchantUI.onSelectEquip = this.OnSelectEquip;
		}
		else
		{
			transcendUI.Apply(data);
		}

		UIUtil.SetActive(ani_EffUpgrade.gameObject, false);
		UIUtil.SetActive(goEffApply, false);

		SetTitle();
		SetUpgradeItemInfo(data);
		SetEventInfo(data);
		SetButtonInfo();
	}

	/// <summary>
	/// Redraws after an upgrade result. It does not call Apply, so panel visibility stays as it
	/// was. An exp percentage of 100 or more switches the title and button to transcend mode
	/// without refreshing either panel; below that, whichever panel is active refreshes itself.
	/// </summary>
	public void RefreshUI(EquipBase data)
	{
		UIUtil.SetActive(this.ani_EffUpgrade.gameObject, true);

		this.isTranscend = false;
		if (100 <= data.expPrecent)
		{
			this.isTranscend = true;
		}
		else
		{
			if (this.enchantUI.gameObject.activeSelf)
			{
				this.enchantUI.Refresh();
			}
			else if (this.transcendUI.gameObject.activeSelf)
			{
				this.transcendUI.Refresh();
			}
		}

		SetTitle();
		SetButtonInfo();		
		SetEventInfo(data);
	}

	private void SetTitle()
	{
		if (uiBoxFrame != null)
		{
			uiBoxFrame.SetTitleString( isTranscend ? 929159 : 929158 );
		}
	}

	private void SetUpgradeItemInfo(EquipBase data)
	{
		uiItemUnit.Apply(new ItemUnit(data.itemID, 1), false, true);

		UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(data.itemID, 0, true));

		string itemStatTxt = string.Empty;

		// itemEffValue is the key into the equip table. Only the first addStat entry is shown, as
		// "name +value"; for example, stat name S with value 15 gives "S +15". If no row is found,
		// the label is cleared.
		PlayerEquipData playerEquipdata = EquipListTBL.GetData(data.itemEffValue);
		if (playerEquipdata != null)
		{
			itemStatTxt = string.Format("{0} +{1}", Manage.Utility.GetAddStatName(playerEquipdata.addStat[0].statType), playerEquipdata.addStat[0].statValue);
		}

		UIUtil.SetLabel(label_ItemStat, itemStatTxt);
	}

	private void SetEventInfo(EquipBase _eqBase)
	{
		bool isActiveEvent = false;
		string eventValue = string.Empty;

		// The event type is chosen by mode: transcending queries enum value 0, otherwise 1. The
		// event panel stays hidden when no info exists.
		EquipEventInfo eqInfo = Singleton<EquipManager>.Inst.GetEquipEventInfo((EquipEventType)(_eqBase.isTranscend ? 0 : 1));
		if (eqInfo != null)
		{
			isActiveEvent = eqInfo.isEvent;
			eventValue = Manage.Utility.GetStringFormat((_eqBase.isTranscend ? 932144 : 932143), new object[] { eqInfo.eventValue });
		}

		UIUtil.SetActive(goEventInfo, isActiveEvent);
		UIUtil.SetLabel(label_EventDesc, eventValue);
	}

	private void SetButtonInfo()
	{
		UIUtil.SetLabel(this.label_Apply, this.isTranscend ? 929159 : 929158);
		{
			bool setEnableButton = true;

			// In transcend mode the button is always enabled. In enchant mode it needs at least
			// one item passing the panel's filter, so a count of 0 disables it.
			if (!isTranscend)
			{
				setEnableButton = (enchantUI.filterEquipItemCount > 0) ? true : false;
			}
			UIUtil.SetButton(this.button_Apply, setEnableButton);
		}
	}

	public void OnEndUpgradeEffect()
	{
		UIUtil.SetActive(ani_EffUpgrade.gameObject, false);

		// After the effect a message is shown in both modes, but only transcend mode closes the
		// box.
		MessageUI.Active(929172, -1f, true);
		if (isTranscend)
		{
			OnClose();
		}
	}

	public void OnSelectEquip(EquipUpgrade.SetInfo info)
	{
		UIUtil.SetActive(goEffApply, info.isSelItems ? true : false);
	}

	public void OnClickReset()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if (enchantUI != null)
		{
			enchantUI.OnClickReset();
		}
	}

	public void OnClickSortBoxOpen()
	{
		if (enchantUI != null)
		{
			enchantUI.OnClickSortBoxOpen();
		}
	}

	public void OnEquiprSort(TeamManage.Equip.EquipSortType type)
	{
		if (enchantUI != null)
		{
			enchantUI.OnEquiprSort(type);
		}
	}

	public void OnClickApply()
	{
		// Clicks are ignored while the upgrade effect plays, so a second request cannot be sent
		// mid-animation.
		if (ani_EffUpgrade.isPlaying)
		{
			return;
		}

		AppSound.PlayUISound( UIEffectSound.Ok );

		// Dispatches to whichever panel is visible; the panels report back through the delegates
		// wired in Init.
		if (enchantUI.gameObject.activeSelf)
		{
			enchantUI.OnClickExpup();
		}
		else if (transcendUI.gameObject.activeSelf)
		{
			transcendUI.OnClickTranscend();
		}
	}

	public void OnEquipEnchant(int eqUID, List<int> matEquipUIDs)
	{
		if (onEnchant != null)
		{
			onEnchant(eqUID, matEquipUIDs);
		}
	}

	public void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
	{
		if (onExpup != null)
		{
			onExpup(eqUID, matEquipUIDs, itemDatas);
		}
	}

	public void OnEquipTranscend(int eqUID, List<Net.GProtocol.TranscendItemInfo> srcItems)
	{
		if (onTranscend != null)
		{
			onTranscend(eqUID, srcItems);
		}
	}

	#endregion	// UI_FUNCTION
}
