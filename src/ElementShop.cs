/*
 * Displays one shop goods entry: icon, price, event info, an optional colored edge and a
 * player-list button. When the front state widget accepts the goods' event type, the front and
 * back state widgets are reset. For timed or limited events still running, the back side then
 * shows a period state and the animation plays. The state widgets call back when it stops, which
 * resets the pair and reapplies the price. Clicks pass the stored goods to onClick_ShopElement.
 */
using UnityEngine;

public class ElementShop : MonoBehaviour 
{
	/// <summary>
	/// Set by ApplyElementShop; read by the click handlers and the animation-stop callback.
	/// </summary>
	private GoodsData goodsData;
	
	[SerializeField]
	UISprite sprite_Edge;
	[SerializeField]
	GoodsEventUI eventUI;
	[SerializeField]
	Unit.ItemUnitUI itemUI;
	[SerializeField]
	GoodsPriceUI priceUI;

	private int idx;
	
	//--------------------------------------------------------------------------------------------------
	
	public int goodsID
	{
		get 
		{
			// Returns 0 while no goods has been applied.
			return goodsData != null ? goodsData.goodsID : 0;
		}
	}
	
	public delegate void dgOnClickEventElement(GoodsData data);
	public dgOnClickEventElement onClick_ShopElement;

	[SerializeField]
	GoodsStateUI stateUI_Front;
	[SerializeField]
	GoodsStateUI stateUI_Back;
	[SerializeField]
	Animation stateAni;

	[SerializeField]
	UIButton btn_PlayerList;

	public void ApplyElementShop(GoodsData goods)
	{
		goodsData = goods;
		// Resets the selected slot on the passed goods object itself, so the caller's data starts
		// at slot 0.
		goodsData.selSlotIndex = 0;
		
		if (null != itemUI)
		{
			itemUI.SetToolTip(null);
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
			itemUI.Apply(new ItemUnit(goods.itemUID, 0));
		}

		Apply_Goods(goods);

		UIUtil.SetActive(sprite_Edge,goods.isBackground);
		// The edge is colored by background type only when the goods has a background.
		if(goods.isBackground)
			UIUtil.SetColor(sprite_Edge,CommonShopColorTBL.GetColor(goods.backGroundType));

		SetPlayerListBtn ();
	}

	public void OnClick_ShopElement()
	{
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // 여기서 구매 패킷 넘겨줌.
        // The goods clicked go to the shop's handler.
        if (null != onClick_ShopElement)
            onClick_ShopElement(goodsData);
    }

	private void Apply_Goods(GoodsData goods)
	{
		// Price always uses the first slot.
		priceUI.Apply(goods, goods.slotData[0]);

		eventUI.Apply(goods);

        // Without both state widgets no state or animation is shown.
        if (null == stateUI_Front || null == stateUI_Back)
            return;

        // The front widget's result decides between setting up the flip animation and hiding both
        // state widgets.
        if (stateUI_Front.Apply(goods.eventType, goods))
        {
            Setup_Ani();
            Apply_AnimationState(goods);
        }
        else
		{
            HideItemState();
		}
	}

    /// <summary>
    /// Refreshes price, event and state display for updated goods without touching the icon, the
    /// edge or the player-list button.
    /// </summary>
    public void Adjust(GoodsData goods)
    {
        priceUI.Apply(goods, goods.slotData[0]);
        Apply_Goods(goods);
        eventUI.Apply(goods);
    }

    private void HideItemState()
    {
        UIUtil.SetActive(stateUI_Front, false);
        UIUtil.SetActive(stateUI_Back, false);
    }

    private void Setup_Ani()
    {
        // Without an animation nothing is reset, and the state widgets keep their current
        // visibility.
        if (null == stateAni)
            return;

        UIUtil.SetActive(stateUI_Front, true);
        UIUtil.SetActive(stateUI_Back, false);
        stateUI_Front.transform.localScale = Vector3.one;
        stateUI_Front.onStopAni = OnStopAnimation;

        stateUI_Back.transform.localScale = Vector3.one;
        stateUI_Back.onStopAni =OnStopAnimation;
        

        // Rewind followed by Sample puts the animated widgets at the first frame before any Play.
        stateAni.Rewind();
        stateAni.Sample();
    }

    private void Apply_AnimationState(GoodsData goods)
    {
        // Period and unlisted event types play nothing; the others play only while the expire
        // timer has time left and the limit count is not reached.
        switch(goods.eventType)
        {
            case GoodsEventType.Period:
                break;
            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
            case GoodsEventType.FreeForce:
                if (0 < goods.expireTimer.remainTime.TotalSeconds && goods.limitNowCount < goods.limitCount)
                    OnPlayAnimation(GoodsEventType.Period, goods);
                break;
            case GoodsEventType.PersonalCount:
                // Count-limited goods animate only when they show a date.
                if (goods.isShowDate)
                {
                    // Same test as limitNowCount < limitCount, written as the remaining count;
                    // limit 5 with 5 used gives 0, so no animation plays.
                    if (0 < goods.expireTimer.remainTime.TotalSeconds && 0 < goods.limitCount - goods.limitNowCount)
                        OnPlayAnimation(GoodsEventType.Period, goods);
                }
                break;
            case GoodsEventType.TotalCount:
                if (goods.isShowDate)
                {
                    if (0 < goods.expireTimer.remainTime.TotalSeconds && goods.limitNowCount < goods.limitCount)
                        OnPlayAnimation(GoodsEventType.Period, goods);
                }
                break;
        }
    }

    private void OnPlayAnimation(GoodsEventType type, GoodsData goods)
    {
        UIUtil.SetActive(stateUI_Back, true);
        // The back widget always gets Period, whatever the goods' own event type.
        stateUI_Back.Apply(type, goods);

        stateAni.Play();
    }

    /// <summary>
    /// Either state widget calls this through onStopAni; it returns the pair to the front side and
    /// refreshes the price.
    /// </summary>
    private void OnStopAnimation()
    {
        stateAni.Stop();
        Setup_Ani();

        if (goodsData != null)
            priceUI.Apply(goodsData, goodsData.slotData[0]);
    }

    private void SetPlayerListBtn()
    {
        if (goodsData == null)
        {
            UIUtil.SetActive(btn_PlayerList, false);
            return;
        }

        // Only whether a player list exists matters here; the list itself is fetched again on
        // click.
        if (Manage.Utility.GetMarketPlayerList(goodsData.itemUID, out _))
        {
            UIUtil.SetActive(btn_PlayerList, true);
            UIUtil.SetButton(btn_PlayerList, true,
                Manage.Utility.GetString(936428));
        }
        else
        {
            UIUtil.SetActive(btn_PlayerList, false);
        }
    }

    public void OnClick_PlayerList()
    {
        System.Collections.Generic.List<PlayerBase> list;
        // Looks the list up again at click time and does nothing when none exists.
        if (!Manage.Utility.GetMarketPlayerList(goodsData.itemUID, out list))
            return;

        AppSound.PlayUISound(UIEffectSound.Ok);
        PackagePlayerListBoxUI.Open(goodsData.itemUID, list);
    }
}
