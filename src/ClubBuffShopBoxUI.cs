/*
 * Shows a purchase box for one club buff. Open activates the box, and Apply fills in the buff
 * info, the slot choices, the description and the frame button names. The selected slot index
 * lives on the shared GoodsData: Apply resets it, and slot clicks set it through OnClickItem.
 * OnClickBuy closes the box and runs the checks in IsAbleBuy. Only when every check passes does it
 * hand the GoodsData to the onClickBuy callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubBuffShopBoxUI : UIBase
{
	//++
	//================================================================================
	//  Inspector
	//================================================================================
	[SerializeField]
	private ClubBuffListItemUI		uiBuffInfo	= null;	

	[SerializeField]
	private ClubClickListItemUI[]	uiSlotItem	= null;

	[SerializeField]
	private UIGrid					grid		= null;


	[SerializeField]
	private UILabel					label_Desc	= null;

	[SerializeField]
	private ClubBoxBaseFrameUI		uiFrame		= null;

	//--
	//================================================================================
	//  Custom Members
	//================================================================================
	private int				slotIdx = -1;
	private GoodsData		goods = null;

	/// <summary>
	/// Receives the goods, carrying the chosen selSlotIndex, once a purchase has passed IsAbleBuy.
	/// </summary>
	public Action<GoodsData> onClickBuy = null; 



	//++
	//================================================================================
	//  base Function
	//================================================================================

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}


	/// <summary>
	/// Handles a close request by deactivating the box through the static Close, then returns true
	/// to report the request handled.
	/// </summary>
	public override bool Shuts()
	{
		Close();
		return true;

	}

	//--
	//================================================================================
	//  Custom Actions
	//================================================================================
	public void Apply(Club.BuffShopData data)
	{
		goods = data.goodsData;
		// Copies slotIdx, which starts at -1, onto the goods. A freshly applied box therefore has
		// no slot chosen, and IsAbleBuy refuses with message 970209 until OnClickItem records a
		// choice.
		goods.selSlotIndex = slotIdx;
		SetBuffInfo(data);

		SetSlotItem(data.goodsData.slotData);
		SetDesc();
		SetBox();
	}

	private void SetBuffInfo(Club.BuffShopData data)
	{
		if (null != uiBuffInfo) {
			uiBuffInfo.Init();
			uiBuffInfo.Apply(data.goodsData);
		}

	}

	private void SetSlotItem(List<GoodsSlotData> data)
	{
		// Calls Setting on every slot UI first. Data is then applied only at indexes that have
		// both a slot UI and a non-null entry, so entries beyond the number of slot UIs are
		// ignored.
		for (int i = 0; i < uiSlotItem.Length; ++i) {
			uiSlotItem[i].Setting();
		}

		for (int i = 0; i < data.Count; ++i) {
			if (i < uiSlotItem.Length) {
				GoodsSlotData slotData = data[i];
				if (null == slotData) {
					continue;
				}
				UIUtil.SetActive(uiSlotItem[i], true);
				uiSlotItem[i].Apply(i, data[i]);
				// Each filled slot reports its own index back through OnClickItem. That index is
				// the one later used to look up the sale price.
				uiSlotItem[i].onClickItem = OnClickItem;
			}

			// Runs inside the loop after each entry that is not skipped as null. An empty data
			// list therefore never repositions the grid.
			if(null != grid) {
				grid.Reposition();
			}
		}
	}

	void SetDesc()
	{

        UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(970088), null);
    }

	void SetBox()
	{
		if(null != uiFrame) {
			uiFrame.SetOKButtonName(970080);
			uiFrame.SetCancelButtonName(970097);
		}
	}

	//--
	//================================================================================
	//  Event Functions
	//================================================================================

	void OnClickItem(int idx)
	{
		// Writes straight onto the shared GoodsData, so the choice travels with the goods to the
		// onClickBuy callback.
		goods.selSlotIndex = idx;
	}

	/// <summary>
	/// Checks run in a fixed order, and only the first failure shows its message and returns false.
	/// The order is: no slot chosen, a sale price above the club's points, missing buff authority,
	/// then a club level below the goods' requirement.
	/// </summary>
	private bool IsAbleBuy()
	{
		long myClubCP = Singleton<ClubManager>.Inst.userClub.clubBase.clubPoint;
		bool bAuthority = ClubAuthorityTBL.IsAuthority((int)Singleton<ClubManager>.Inst.myMemberInfo.authLevel, ClubAuthority.isModifyBuff);

		if(goods.selSlotIndex < 0) {
			MessageUI.Active(970209);
			return false;
		}

		if(0 < goods.selSlotIndex && myClubCP < goods.slotData[goods.selSlotIndex].salePrice) {
			MessageUI.Active(970210);
			return false;
		}

		if(!bAuthority) {
			MessageUI.Active(970240);
			return false;
		}

		if(Singleton<ClubManager>.Inst.clubBase.level < goods.clubLevel) {
			MessageUI.Active(970185);
			return false;
		}

		return true;

	}

	public void OnClickBuy()
	{
		// The box is closed before validation. A failed check therefore shows its message after
		// the box is already gone, and Open must be called again to retry.
		Close();

		if(IsAbleBuy()) {
			if(null != onClickBuy) {
				onClickBuy(goods);
			}
		}
	}

	public void OnClickClose()
	{
		Close();
	}

	/// <summary>
	/// Activates the box UI from its resource path and fills it with the data. When activation
	/// returns null, Apply is skipped and null is returned.
	/// </summary>
	public static ClubBuffShopBoxUI Open(Club.BuffShopData data)
	{
		ClubBuffShopBoxUI obj = MainUI.ActiveUI<ClubBuffShopBoxUI>(UI.ClubBuffShopBoxUI,
																	new UIResc("Club/BoxUI/ClubBuffShopBoxUI"),
																	true, false);
		if (null != obj) {
			obj.Apply(data);
		}
		return obj;

	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubBuffShopBoxUI>(UI.ClubBuffShopBoxUI);

	}


}
