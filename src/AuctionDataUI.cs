/*
 * Fills one auction row with a trade number, a formatted price, the remaining time and a button
 * that depends on the registration state. FindUIs resolves the widgets by child name. Apply then
 * sets the button captions and labels, toggles the event-sale button and shows at most one result
 * button. ApplyRecruit updates only the number and the price.
 */
using System;
using UnityEngine;

public class AuctionDataUI : UIBase
{
	[Serializable]
	public class AuctionData
	{
		public UILabel label_No;

		public UILabel label_Price;

		public UILabel label_ExpireTime;
	}

	[SerializeField]
	protected AuctionDataUI.AuctionData auction;

	[SerializeField]
	protected UIButton button_Success;

	[SerializeField]
	protected UIButton button_Fail;

	[SerializeField]
	protected UIButton button_Reregist;

	[SerializeField]
	protected UIButton button_InatantSell;

	[SerializeField]
	protected UILabel label_Success;

	[SerializeField]
	protected UILabel label_Fail;

	[SerializeField]
	protected UILabel label_Reregist;

	public void FindUIs()
	{
		this.auction.label_No = GameObjectUtil.FindChildComponentByName<UILabel>(base.transform, "Label_No");
		this.auction.label_Price = GameObjectUtil.FindChildComponentByName<UILabel>(base.transform, "Label_Price");
		this.auction.label_ExpireTime = GameObjectUtil.FindChildComponentByName<UILabel>(base.transform, "Label_ExpireTime");
		this.button_Success = GameObjectUtil.FindChildComponentByName<UIButton>(base.transform, "Button_Success");
		this.button_Fail = GameObjectUtil.FindChildComponentByName<UIButton>(base.transform, "Button_Fail");
		this.button_Reregist = GameObjectUtil.FindChildComponentByName<UIButton>(base.transform, "Button_Reregist");
		this.button_InatantSell = GameObjectUtil.FindChildComponentByName<UIButton>(base.transform, "Button_InatantSell");
		// The caption labels are looked up under the button transforms, so the three buttons must
		// be resolved in the lines above first.
		this.label_Success = GameObjectUtil.FindChildComponentByName<UILabel>(this.button_Success.transform, "Label");
		this.label_Fail = GameObjectUtil.FindChildComponentByName<UILabel>(this.button_Fail.transform, "Label");
		this.label_Reregist = GameObjectUtil.FindChildComponentByName<UILabel>(this.button_Reregist.transform, "Label");
	}

	public void Apply(Auction.DefaultRegistInfo info)
	{
		this.SetButtonName();
		this.SetAuctionNo(info.defInfo.tradeNo);
		this.SetPrice(info.defInfo.price);
		this.SetExpireTime(info.remainTime, info.stat == Auction.AuctionRegistState.SaleOk);
		this.SetEventSell(info.isEventSell);
		this.SetButtonState(info.stat);
	}

	/// <summary>
	/// Leaves the expiry text, the buttons and the captions as they were.
	/// </summary>
	public void ApplyRecruit(Auction.DefaultInfo info)
	{
		this.SetAuctionNo(info.tradeNo);
		this.SetPrice(info.price);
	}

	public void SetEventSell(bool isEvent)
	{
		if (null != this.button_InatantSell)
		{
			UIUtil.SetActive(this.button_InatantSell, isEvent);
		}
	}

	private void SetAuctionNo(long number)
	{
		UIUtil.SetLabel(this.auction.label_No, string.Format("No.{0}", number), null);
	}

	private void SetPrice(long price)
	{
		UIUtil.SetLabel(this.auction.label_Price, Manage.Utility.GetMoneyText(price), null);
	}

	/// <summary>
	/// Shows only the largest nonzero unit. For example, 2 days 5 hours gives the day string with
	/// 2, and 0 days 3 hours 20 minutes gives the hour string with 3. Under one minute, the hour
	/// string is reused with 0. Color_13 is used when isReregist is true (Apply passes SaleOk), and
	/// Color_08 otherwise.
	/// </summary>
	private void SetExpireTime(TimeSpan remainTime, bool isReregist)
	{
		UIColor uIColor = (!isReregist) ? CustomColor.Color_08 : CustomColor.Color_13;
		int num = 0;
		int value = 0;
		if (1 <= remainTime.Days)
		{
			num = 900409;
			value = remainTime.Days;
		}
		else if (1 <= remainTime.Hours)
		{
			num = 900410;
			value = remainTime.Hours;
		}
		else if (1 <= remainTime.Minutes)
		{
			num = 900411;
			value = remainTime.Minutes;
		}
		else
		{
			num = 900410;
			value = 0;
		}
		UIUtil.SetLabel(this.auction.label_ExpireTime, Manage.Utility.GetStringFormat(num, new object[]
		{
			value
		}), uIColor);
	}

	/// <summary>
	/// All three buttons are hidden first. Then Sale shows Reregist, SaleOk shows Success and
	/// SaleFail shows Fail; any other state leaves all three hidden.
	/// </summary>
	private void SetButtonState(Auction.AuctionRegistState state)
	{
		this.button_Reregist.gameObject.SetActive(false);
		this.button_Success.gameObject.SetActive(false);
		this.button_Fail.gameObject.SetActive(false);
		Auction.AuctionRegistState auctionRegistState = state;
		if (auctionRegistState != Auction.AuctionRegistState.Sale)
		{
			if (auctionRegistState != Auction.AuctionRegistState.SaleOk)
			{
				if (auctionRegistState == Auction.AuctionRegistState.SaleFail)
				{
					this.button_Fail.gameObject.SetActive(true);
				}
			}
			else
			{
				this.button_Success.gameObject.SetActive(true);
			}
		}
		else
		{
			this.button_Reregist.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Captions are set on every Apply, including the captions of buttons that SetButtonState keeps
	/// hidden.
	/// </summary>
	private void SetButtonName()
	{
		UIUtil.SetLabel(this.label_Success, 933034, null);
		UIUtil.SetLabel(this.label_Fail, 933035, null);
		UIUtil.SetLabel(this.label_Reregist, 933036, null);
	}
}
