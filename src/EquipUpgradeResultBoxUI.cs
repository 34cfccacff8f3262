/*
 * Plays the result screen for an equipment upgrade attempt and offers to restore experience after
 * a failure. Open calls Apply, which shows the original item, switches on the success or fail
 * animation with its item and stat labels, starts a seven-second timer and hooks the result sound
 * to the animation check. Update waits for the timer, then reveals the touch screen and, where
 * allowed, the restore button. OnRestoreEXP asks for confirmation with the restore cost and hands
 * the equip's unique ID and transcend value to onRestoreEXP. OnClose resets everything for the
 * next Open.
 */
using UnityEngine;
using System;

public class EquipUpgradeResultBoxUI : UIBase
{
	/// <summary>
	/// Receives the equip's uniqueID and transcend value once the restore prompt is confirmed.
	/// </summary>
	public Action< int, byte > onRestoreEXP = null;

	[SerializeField]
	private Unit.StringUIs stringUIs;
	[SerializeField]
	private Animation ani_Main;
	[SerializeField]
	private Animation ani_Success;
	[SerializeField]
	private Animation ani_Fail;
	[SerializeField]
	private Unit.ItemUnitUI uiItemUnit_Org;
	[SerializeField]
	private Unit.ItemUnitUI uiItemUnit_Success_Result;
	[SerializeField]
	private Unit.ItemUnitUI uiItemUnit_Fail;
	[SerializeField]
	private UILabel label_SucPrevStat;
	[SerializeField]
	private UILabel label_SucCurrStat;
	[SerializeField]
	private UILabel label_FailPrevStat;
	[SerializeField]
	private UILabel label_FailCurrStat;
	[SerializeField]
	private UIButton button_RestoreEXP;
	[SerializeField]
	private GameObject goTouchScreen;

	[SerializeField]
	private EffectAniCheck aniCheck;

	private EquipBase targetData = null;
	/// <summary>
	/// Counts down the result animation; it is replaced with a fresh timer in Init and in each
	/// ResetUI.
	/// </summary>
	ExpireTimer aniTimer;
	/// <summary>
	/// True from SetActiveAnimation until Update sees the timer expire.
	/// </summary>
	private bool isActiveAni = false;
	private bool isSuccess = false;

	#region STATIC_FUNCTION

	public static EquipUpgradeResultBoxUI Open(bool isSuccess, EquipBase orgData, int orgItemID, int resultItemID, Action<int,byte> onRestoreEXP)
	{
		EquipUpgradeResultBoxUI ui = MainUI.ActiveUI< EquipUpgradeResultBoxUI >( UI.EquipUpgradeResultBoxUI,
		                                                                     new UIResc( "BoxUI/EquipItemUpgradeBox/EquipUpgradeResultBoxUI" ),
		                                                                     true, false );
		if( ui != null )
		{
			ui.Apply(isSuccess, orgData, orgItemID, resultItemID);
			ui.onRestoreEXP = onRestoreEXP;
			ui.SetActive( true );
		}

		return ui;
	}

	public static void Close()
	{
		// Obtains the box through ActiveUI and closes it with OnClose, which also resets it.
		EquipUpgradeResultBoxUI ui = MainUI.ActiveUI< EquipUpgradeResultBoxUI >( UI.EquipUpgradeResultBoxUI,
		                                                                     new UIResc( "BoxUI/EquipItemUpgradeBox/EquipUpgradeResultBoxUI" ),
		                                                                     true, false );
		if( ui != null )
		{
			ui.OnClose();
		}
	}

	#endregion	// STATIC_FUNCTION

	#region BASE_FUNCTION

	public override void Init()
	{
		base.Init();

		SetStaticUI();

		UIUtil.SetActive(ani_Success.gameObject, false);
		UIUtil.SetActive(ani_Fail.gameObject, false);

		this.aniTimer = new ExpireTimer();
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

	public void OnClose()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		ResetUI();
		SetActive( false );
	}

	void Update()
	{
		if (isActiveAni)
		{
			// Buttons appear only once, when the timer expires, because isActiveAni is cleared in
			// the same step.
			if (aniTimer.isExpire)
			{
				isActiveAni = false;
				SetButtonUI(true);
			}
		}
	}

	#endregion	// BASE_FUNCTION

	#region UI_LOGIC

	private void SetStaticUI()
	{
		Unit.StringUIs.SetLabel(stringUIs,   0, 929184);
		Unit.StringUIs.SetLabel(stringUIs,   1, 929185);
		Unit.StringUIs.SetLabel(stringUIs,   2, 925626);
		Unit.StringUIs.SetLabel(stringUIs,   3, 925626);
		Unit.StringUIs.SetLabel(stringUIs,   4, 929187);
	}

	public void ResetUI()
	{
		// With false, SetButtonUI does not read targetData, so a reset works before any Apply.
		SetButtonUI(false);

		UIUtil.SetActive(goTouchScreen, false);
		UIUtil.SetActive(ani_Success.gameObject, false);
		UIUtil.SetActive(ani_Fail.gameObject, false);
		UIUtil.SetActive(ani_Main.gameObject, false);

		isActiveAni = false;
		isSuccess = false;
		this.aniTimer = new ExpireTimer();
	}

	public void Apply(bool isSuccess, EquipBase orgData, int orgItemID, int resultItemID)
	{
		// isSuccess is stored even when orgData is null, but nothing else is drawn in that case.
		this.isSuccess = isSuccess;
		if ( orgData == null )
		{
			return;
		}

		this.targetData = orgData;

		SetDefaultItemInfo(orgItemID);

		if(isSuccess)
		{
			SetSuccessInfo(orgItemID, resultItemID);
		}
		else
		{
			SetFailInfo(orgItemID);
		}

		SetActiveAnimation();

		// Old handlers are removed first, so each Apply registers exactly one OnResultSound call.
		this.aniCheck.RemoveEventAll();
		this.aniCheck.AddEvent(new EventDelegate(this.OnResultSound));

		AppSound.PlayUISound(UIEffectSound.EQ_TranscentStart);
	}

	private void SetDefaultItemInfo(int orgItemID)
	{
		UIUtil.SetActive(ani_Main.gameObject, true);

		if (this.uiItemUnit_Org != null)
		{
			this.uiItemUnit_Org.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
			this.uiItemUnit_Org.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0.0f));
			this.uiItemUnit_Org.Apply(new ItemUnit(orgItemID), true);
		}
	}

	private void SetSuccessInfo(int orgItemID, int resultItemID)
	{
		UIUtil.SetActive(ani_Success.gameObject, true);

		if (this.uiItemUnit_Success_Result != null)
		{
			this.uiItemUnit_Success_Result.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
			this.uiItemUnit_Success_Result.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0.0f));
			this.uiItemUnit_Success_Result.Apply(new ItemUnit(resultItemID), true);
		}

		SetStatInfo(true, orgItemID);
	}

	private void SetFailInfo(int orgItemID)
	{
		UIUtil.SetActive(ani_Fail.gameObject, true);

		if (this.uiItemUnit_Fail != null)
		{
			this.uiItemUnit_Fail.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
			this.uiItemUnit_Fail.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0.0f));
			this.uiItemUnit_Fail.Apply(new ItemUnit(orgItemID), true);
		}

		SetStatInfo(false, orgItemID);
	}

	private void SetStatInfo(bool isSuccess, int orgItemID)
	{
		if(isSuccess)
		{
			ItemTBLData itemData = ItemTBL.GetData(orgItemID);
			if (itemData == null)
			{
				return;
			}

			// On success, the original item's itemEffectValue gives the previous equip ID and
			// GetUpgradeNextEquipID gives the new one, so the labels show the stat before and
			// after.
			int prevEquipID = itemData.itemEffectValue;
			UIUtil.SetLabel(this.label_SucPrevStat, GetStatInfo(prevEquipID));
			UIUtil.SetLabel(this.label_SucCurrStat, GetStatInfo(Equip.Utility.GetUpgradeNextEquipID(prevEquipID)));
		}
		else
		{
			// On failure, both labels show the stat of targetData.equipID.
			UIUtil.SetLabel(this.label_FailPrevStat, GetStatInfo(targetData.equipID));
			UIUtil.SetLabel(this.label_FailCurrStat, GetStatInfo(targetData.equipID));
		}
	}

	private string GetStatInfo(int equipID)
	{
		PlayerEquipData data = EquipListTBL.GetData(equipID);
		if (data == null)
		{
			return string.Empty;
		}

		// Only the first addStat entry is formatted, as "name +value"; an unknown ID yields an
		// empty string.
		return string.Format("{0} +{1}", Manage.Utility.GetAddStatName(data.addStat[0].statType), data.addStat[0].statValue);
	}


	private void SetActiveAnimation()
	{
		this.aniTimer.Active(7.0f);
		isActiveAni = true;
	}

	private void SetButtonUI(bool isActive)
	{
		bool isActiveRestoreBt = true;
		if(isActive)
		{
			// The restore button stays hidden after a success or when the equip's exp percentage
			// is exactly 100; a failure below 100 shows it.
			if (targetData.expPrecent == 100 || this.isSuccess)
			{
				isActiveRestoreBt = false;
			}
		}
		UIUtil.SetActive(this.button_RestoreEXP, isActive && isActiveRestoreBt);
		UIUtil.SetActive(this.goTouchScreen, isActive);
	}

	private void OnMsgRestoreExp(MsgID id)
	{
		// Any answer other than Ok closes the result box; Ok leaves it open and calls
		// onRestoreEXP.
		if (id == MsgID.Ok)
		{
			if (onRestoreEXP != null)
			{
				onRestoreEXP(targetData.uniqueID, targetData.transcend);
			}
		}
		else
		{
			OnClose();
		}
	}

	private void OnResultSound()
	{
		if(isSuccess)
		{
			AppSound.PlayUISound(UIEffectSound.EQ_TranscentSuccess);
		}
		else
		{
			AppSound.PlayUISound(UIEffectSound.EQ_TranscentFail);
		}
	}

	#endregion	// UI_LOGIC

	#region EVENT_FUNCTION

	public void OnRestoreEXP()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		int hotTimeCostType = 0;
		Int64 value = -1;
		Equip.Utility.GetUpgradeRestoreCostInfo(targetData.grade, targetData.equipType, out hotTimeCostType, out value);

		// The cost type decides which MessageBoxUI slot receives value: 102 uses the first slot
		// and 101 the second. Any slot not chosen gets -1.
		MessageBoxUI.Open( MsgType.OkCancel, OnMsgRestoreExp, NotiType.Notification, 929187, 929186, 0, 0,
			(hotTimeCostType == 102) ? value : -1, (hotTimeCostType == 101) ? value : -1, -1 );
	}

	#endregion	// EVENT_FUNCTION
}
