/*
 * Shows how many trade suggestions there are and the overall range, and enables the trade button
 * only when the count is above zero. Apply or Clear stores the three values and then calls refresh
 * to redraw; a click on the button plays a sound and goes to onClickTradeBtn.
 */
using UnityEngine;

public class PlayerTradeInfoUI : UIBase
{
	[SerializeField]
	private UILabel			label_SuggestTitle = null;
	[SerializeField]
	private UILabel			label_SuggestCnt = null;
	[SerializeField]
	private UILabel			label_OverallTitle = null;
	[SerializeField]
	private UILabel			label_OverallCnt = null;
	[SerializeField]
	private UIButton		btn_Trade = null;
	[SerializeField]
	private UILabel			label_Trade = null;

	private int				suggestCnt;
	private int				minOverall;
	private int				maxOverall;

	public OnClickTradeBtn	onClickTradeBtn;

	public delegate void		OnClickTradeBtn();

	public override void	Init()
	{
		Init_StaticText();
	}

	public override void	Clear()
	{
		suggestCnt = 0;
		minOverall = 0;
		maxOverall = 0;
		refresh();
	}
	/// <summary>
	/// Only hides the panel, and returns false to the caller.
	/// </summary>
	public override bool	Shuts()
	{
		SetActive(false);
		return false;
	}

	private void			Init_StaticText()
	{
		UIUtil.SetLabel(label_SuggestTitle, 925705);
		UIUtil.SetLabel(label_OverallTitle, 925706);
	}

	public void				Apply(int suggestCnt, int minOverall, int maxOverall)
	{
		this.suggestCnt = suggestCnt;
		this.minOverall = minOverall;
		this.maxOverall = maxOverall;
		refresh();
	}

	public void				refresh()
	{
		UIUtil.SetLabel(label_SuggestCnt, suggestCnt, 0 >= suggestCnt ? CustomColor.Color_10 : CustomColor.Color_12);
		// The range is coloured Color_10 when min + max is 0 or less, for example after Clear,
		// which shows "0 - 0".
		UIUtil.SetLabel(label_OverallCnt, $"{minOverall} - {maxOverall}", 0 >= (minOverall + maxOverall) ? CustomColor.Color_10 : CustomColor.Color_12);
		// With a count of 0 or less, the button is disabled and coloured Color_02; with a positive
		// count, it is enabled and coloured Color_07.
		UIUtil.SetButton(btn_Trade, 0 >= suggestCnt ? false : true, 925707, 0 >= suggestCnt ? CustomColor.Color_02 : CustomColor.Color_07);
	}

	public void				ClickTradeBtn()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		onClickTradeBtn?.Invoke();
	}
}
