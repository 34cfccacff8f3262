/*
 * Runs the monthly pass shop popup. The static Open asks GoodsManager for shop data behind a
 * waiting indicator, and OnOpen then activates the popup and calls Apply. Apply builds one pooled
 * row per monthly goods entry, fills each row from the ChargeMonth table and selects the first
 * one. Selecting a row releases the others, springs the scroll view toward the chosen row and
 * shows its description. Buying looks up the selected pass again, refuses it if it is not on sale
 * or still running, and otherwise starts the purchase and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class MonthlyPassBoxUI : UIBase
{
	[SerializeField] MonthlypassDescUI monthlyDescUI;
	[SerializeField] GameObject withdrawalGroup = null;
	[SerializeField] UILabel label_withdrawal = null;
	//--------------------------------------------------
	[SerializeField] List<MonthlyPassItemUI> lstMonthlyItem = new List<MonthlyPassItemUI>();
	/// <summary>
	/// The grid holds the pooled rows. Apply_ItemList repositions it and LineUpItem reads its
	/// UICenterOnChild spring strength.
	/// </summary>
	[SerializeField] UIGrid uiGrid;
	[SerializeField] UIScrollView uiScroll;
	/// <summary>
	/// The chargeTag of the selected row, or -1 before anything has been picked. ClickBuy matches
	/// it against ChargeMonth UIDs.
	/// </summary>
	public int selectTag = -1;
	//--------------------------------------------------

	public GameObjectPool goPool { get; private set; }
	//--------------------------------------------------
	public List<GoodsData> goodsList { get { return Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Monthly); } }
	//--------------------------------------------------
	string countryCode { get { return string.Empty; } }
	//--------------------------------------------------
	public override bool Shuts()
	{
		OnClose();
		//--------------------------------------------------
		return true;
	}
	//--------------------------------------------------
	public override void Init()
	{
		base.Init();
		// Rows are instances of the monthly item prefab taken from a pool on this object, so Init
		// must run before Apply.
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Shop/MonthlyItemUI")), 10, 10);
		//--------------------------------------------------
		monthlyDescUI.Init();
        // Same withdrawal notice rule as the mission package purchase popup.
        if (!Config.isKBO)
        {
            if (Config.isMLB && GameSetting.Language == GameSetting.LANGUAGE.ENG)
            {
                UIUtil.SetActive(withdrawalGroup, true);
                UIUtil.SetLabel(label_withdrawal, 936331);                
            }
            else
                UIUtil.SetActive(withdrawalGroup, false);
        }
        else
        {
            UIUtil.SetActive(withdrawalGroup, countryCode == "KR" ? true : false);
            UIUtil.SetLabel(label_withdrawal, 936331);
        }
    }
	//--------------------------------------------------
	public void Apply()
	{
		// The order matters: rows must exist before they are filled, and selecting the first row
		// needs filled rows and the goods list.
		Apply_MonthlyPassItemUI();//미리 생성해 놓은 UI로 리스팅
		Apply_ItemGoods();//패스 타입별로 상품 아이템 가져옴
		Apply_FirstItem();//처음 열렸을때 0번째 패스를 보여줌
	}
	//--------------------------------------------------
	void Apply_MonthlyPassItemUI()
	{
		// The list is emptied and the grid is cleared through the pool, so a second Apply rebuilds
		// the rows from scratch.
		lstMonthlyItem.Clear();
		//--------------------------------------------------
		goPool.Remove(uiGrid.gameObject);
		for (int i = 0; i < goodsList.Count; i++)
		{
			// goodsList is fetched from GoodsManager again on each access, here on every loop
			// pass. If the pool returns no object, that goods entry gets no row.
			GameObject childGo = goPool.AddChild(uiGrid.gameObject);
			if (null != childGo)
			{
				MonthlyPassItemUI item = childGo.GetComponent<MonthlyPassItemUI>();
				// A row's tag is its goods chargeTag, and OnClickItem later compares tags against
				// the tag it receives.
				item.tag = goodsList[i].chargeTag;
				item.onClick_Item = OnClickItem;
				item.onDrag = OnDrag;
				lstMonthlyItem.Add(item);
			}
		}
	}
	//--------------------------------------------------
	void Apply_ItemGoods()//판매중인 월간패스 2개 이상일경우 여러종류의 월간패스 판매중...
	{
		foreach (GoodsData data in goodsList)
		{
			Apply_ItemList(data);
		}
	}
	//--------------------------------------------------
	void Apply_ItemList(GoodsData data)//월간패스 캡션 갯수만큼 생성된 item 정보를 채워넣어줌
	{
		if (null == lstMonthlyItem) return;
		// A row is filled when the ChargeMonth row's UID equals the tag it got from chargeTag. The
		// first match ends the search.
		foreach (MonthlyPassItemUI item in lstMonthlyItem)
		{
			ChargeMonthData chargeMonthData = ChargeMonthTBL.GetData(data.chargeTag);
			if (null == chargeMonthData) return;
			if (chargeMonthData.UID == item.tag)
			{
				item.Setup(chargeMonthData.itemName);
				item.Apply(data, chargeMonthData);
				break;
			}
		}
		//--------------------------------------------------
		uiScroll.contentPivot = 3 > lstMonthlyItem.Count ? UIWidget.Pivot.Center : UIWidget.Pivot.TopLeft;
		uiScroll.ResetPosition();       
		uiGrid.Reposition();
	}
	//--------------------------------------------------
	void Apply_FirstItem()
	{
		// Clicking the first row reuses the normal selection path, including the sound, so the
		// description panel is never empty after Apply.
		if (null == lstMonthlyItem || lstMonthlyItem.Count == 0) return;
		lstMonthlyItem[0].OnClickItem();
	}
	//--------------------------------------------------
	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		UIUtil.SetActive(this, false);
	}
	//--------------------------------------------------
	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		UIUtil.SetActive(this, false);
	}
	//--------------------------------------------------
	public void OnClickItem(int tag)
	{
		// Every other row is released, and the selected one is lined up only when there are 3 or
		// more rows.
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		selectTag = tag;
		//--------------------------------------------------
		// 새로운 값이 들어오면 이전 상태는 비활성화 한다.
		//--------------------------------------------------        
		foreach (MonthlyPassItemUI item in lstMonthlyItem)
		{

			if (item.tag != selectTag)
			{
				item.OnReleaseItem();
			}
			else
			{
				if (3 <= lstMonthlyItem.Count)
					LineUpItem(item);
			}
		}

		// Shows the description of the first goods entry with the selected tag. A null entry stops
		// the search.
		foreach (GoodsData data in goodsList)
		{
			if (null == data) return;
			if (data.chargeTag == selectTag)
			{
				monthlyDescUI.Apply(data);
				break;
			}
		}
	}
	//--------------------------------------------------
	void LineUpItem(MonthlyPassItemUI item)
	{
		// Computes how far to move the panel so that the selected row comes into view, using the
		// panel's bottom-left and top-right world corners.
		if (null == item) return;
		//--------------------------------------------------
		Transform tr = uiScroll.panel.cachedTransform;
		float itemWidth = item.GetComponent<UIWidget>().width;
		Vector3[] corners = uiScroll.panel.worldCorners;
		Vector3 itemPos = tr.InverseTransformPoint(item.transform.position);
        Vector3 viewPos = new Vector3();
        Vector3 localOffset = new Vector3();
        //--------------------------------------------------
        if (lstMonthlyItem[0].tag == item.tag && itemPos.x <= corners[0].x + itemWidth)
		{
			// The first row near the left edge is aligned to that edge, the last row near the
			// right edge is aligned to the right edge, and any other row is centered in the view.
			viewPos = tr.InverseTransformPoint(corners[0]);
			localOffset = itemPos - viewPos - new Vector3(itemWidth / 2f, 0);
		}
		else if (lstMonthlyItem[lstMonthlyItem.Count - 1].tag == item.tag && (corners[2].x - itemWidth) <= itemPos.x)
		{
			viewPos = tr.InverseTransformPoint(corners[2]);
			localOffset = itemPos - viewPos + new Vector3(itemWidth / 2f, 0);
		}
		else
		{
			viewPos = tr.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
			localOffset = itemPos - viewPos;
		}
		localOffset = CheckLocalOffset(localOffset);
		// Animates the panel from its current position by the offset, with the grid's centering
		// spring strength.
		SpringPanel.Begin(uiScroll.panel.cachedGameObject, tr.localPosition - localOffset, uiGrid.GetComponent<UICenterOnChild>().springStrength);//아이템 정렬
	}
	//--------------------------------------------------
	Vector3 CheckLocalOffset(Vector3 localOffset)
	{
		// Zeroes any axis the scroll view cannot move along, and always zeroes z, so the spring
		// cannot push the panel sideways or in depth.
		if (!uiScroll.canMoveHorizontally)
			localOffset.x = 0f;
		if (!uiScroll.canMoveVertically)
			localOffset.y = 0f;
		localOffset.z = 0;
		return localOffset;
	}
	//--------------------------------------------------
	public void OnClickBuy()
	{
		// Guests first confirm through an OK/Cancel box that calls ClickBuy with their choice.
		// Other players buy straight away as if OK had been pressed.
		if (Singleton<ServiceModule>.Inst.IsGuest())
		{
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(ClickBuy), NotiType.Alert, (int)900958, (int)992007);
		}
		else
			ClickBuy(MsgID.Ok);
	}
	//--------------------------------------------------
	void ClickBuy(MsgID id)
	{
		// Any answer other than OK does nothing.
		if (id == MsgID.Ok)
		{
			AppSound.PlayUISound(UIEffectSound.MenuSelect);
			foreach (GoodsData data in goodsList)
			{
				ChargeMonthData chargeMonthData = ChargeMonthTBL.GetData(data.chargeTag);
				if (null == chargeMonthData) continue;
				if (chargeMonthData.UID == selectTag)
				{
					// Goods that are not on sale and a pass that is still running each show a
					// message and keep the popup open. Only a successful purchase request closes
					// it.
					if (!data.isPurchase)
					{
						// 판매중이 아닌 경우
						MessageUI.Active((int)936456);
						return;
					}
					if (CheckUsedMonthlyItem(chargeMonthData.UID))
					{
						MessageUI.Active((int)936378);
						return;
					}
					else
						PurchaseManager.Purchase(data);//패키지 구매
					OnClose();
					break;
				}
			}
		}
	}
	//--------------------------------------------------
	bool CheckUsedMonthlyItem(int UID)
	{
		// A pass counts as in use when the player owns an entry with the same ID and more than 0
		// seconds left on its timer.
		foreach (MonthlyPassData data in Singleton<UserBase>.Inst.lstMonthlyData)
		{
			if (UID == data.monthlyPassID && 0 < data.timer.totalSeconds)
			{
				return true;
			}
		}
		return false;
	}
    //--------------------------------------------------
    public void OnClickWithdrawal()
    {
        WithdrawalUI.Open();
    }
    //--------------------------------------------------
    public void OnDrag()
	{
		// Stops a running line-up spring so that it does not fight the player's drag.
		SpringPanel sp = uiScroll.GetComponent<SpringPanel>();
		if (null == sp) return;
		if (sp.enabled)
		{
			sp.enabled = false;
		}
	}
	//--------------------------------------------------
	public static void Open()
	{
		// The waiting indicator stays up until either OnOpen or OpenFail hides it.
		WaitingUI.Active(true);
		Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail, 0, 0);
	}
	public static void OnOpen(int mainCategory, int subCategory)
	{
		// Returns without calling Apply when MainUI gives no instance.
		WaitingUI.Active(false);
		//--------------------------------------------------
		MonthlyPassBoxUI ui = MainUI.ActiveUI<MonthlyPassBoxUI>(UI.MonthlyPassBoxUI, new UIResc("Shop/MonthlyPassBox"), true, false);
		if (null != ui)
			ui.Apply();
	}
	/// <summary>
	/// On failure only the indicator is hidden, and no popup or message is shown.
	/// </summary>
	static void OpenFail()
	{
		// 상점목록을 가져오는 데 실패했습니다.
		WaitingUI.Active(false);
	}
}
