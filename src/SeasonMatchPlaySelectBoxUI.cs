/*
 * A pre-match dialog for choosing how a season match is played: three hands-on tabs (all, attack,
 * defense) with a starting-inning slider, and two automatic tabs (simulated, or quick with
 * tickets) with a count slider. Open shows the dialog and calls Apply, which copies the season
 * manager's saved choices into local sel* properties and picks the matching tab. Tab clicks and
 * slider callbacks change only these local values. The first button writes them back to the season
 * manager, and either button then hides the dialog and calls the stored callback once. The Init
 * and Clear pair registers and removes a refresh that redraws the quick-ticket count when the shop
 * closes.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

/// <summary>
/// Local choices stay separate from the season manager until OnClick1stBtn, so cancelling or
/// closing leaves the saved settings unchanged.
/// </summary>
public class SeasonMatchPlaySelectBoxUI : UIBase
{
	[SerializeField]
	private StringUIs unit_strings;

	[SerializeField]
	private UIToggleEx[] uiToggle;

	[SerializeField]
	private TicketCountGroup group_ticket;

	[SerializeField]
	private SliderSelectUI slider_ticket;

	[SerializeField]
	private UILabel label_ticket;

	[SerializeField]
	private SliderSelectUI slider_inning;

	[SerializeField]
	private UILabel label_inning;

	[SerializeField]
	private UILabel label_TypeDesc;

	[SerializeField]
	private UILabel label_PlayDesc;

	/// <summary>
	/// The active tab. SetDefaultSetting sets it, RefreshQuickTicketUIs reads it, and OnChangeTab
	/// compares against it to ignore re-clicks.
	/// </summary>
	private SeasonMatchPlaySelectBoxUI.TogType selTagType;

	private SeasonManager seasonMgr
	{
		get
		{
			return Singleton<SeasonManager>.Inst;
		}
	}

	private dgMsgInvoke onMessage
	{
		get;
		set;
	}

	private Match.PlayType selPlayType
	{
		get;
		set;
	}

	private bool selPlayQuick
	{
		get;
		set;
	}

	private Match.PlayStyle selPlayStyle
	{
		get;
		set;
	}

	private int selPassInning
	{
		get;
		set;
	}

	private int selQuickCount
	{
		get;
		set;
	}

	/// <summary>
	/// Upper bound for the quick-ticket slider, read from the common data table each time it is
	/// accessed.
	/// </summary>
	private int maxQuickCount
	{
		get
		{
			return GameCommonTBL.GetData(GameCommonData.Season_AutoQuickTicket_Max);
		}
	}

	/// <summary>
	/// Number of quick tickets the player owns right now. It is re-read on every access, so it
	/// reflects shop purchases without caching.
	/// </summary>
	private int getQuickCount
	{
		get
		{
			return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.QuickTicket);
		}
	}

	private int selSimulCount
	{
		get;
		set;
	}

	private int maxSimulCount
	{
		get
		{
			return GameCommonTBL.GetData(GameCommonData.Season_AutoSimulTicket_Max);
		}
	}

	/// <summary>
	/// The refresh key registered here must match the one removed in Clear. Otherwise a closed
	/// dialog would still get shop-close callbacks.
	/// </summary>
	public override void Init()
	{
		base.Init();
		this.onMessage = null;
		this.SetDefaultUI();
		RefreshUI.Register("SeasonQuickTicket", RefreshType.Shop_Close, new Action(this.RefreshQuickTicketUIs), false);
	}

	public override void Clear()
	{
		this.onMessage = null;
		RefreshUI.Remove("SeasonQuickTicket");
		base.Clear();
	}

	/// <summary>
	/// Closing this way only hides the dialog and does not call the stored callback, unlike the two
	/// buttons.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.OnClose();
		return true;
	}

	public void OnClose()
	{
		base.SetActive(false);
	}

	/// <summary>
	/// Confirms the selection. If the quick tab is chosen while no tickets are owned, it shows a
	/// message and returns, leaving the dialog open and the manager untouched. Only the Simul play
	/// type saves a count: the quick count when quick is on, otherwise the simulation count.
	/// </summary>
	public void OnClick1stBtn()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.selPlayQuick && this.getQuickCount <= 0)
		{
			MessageUI.Active(911054, -1f, true, false, null, true);
			return;
		}
		this.seasonMgr.ApplyPlayType(this.selPlayType, this.selPlayStyle, this.selPlayQuick);
		// A starting inning is kept only for the Play play type; every other type starts from
		// inning 1.
		this.seasonMgr.ApplyPassInning((this.selPlayType != Match.PlayType.Play) ? 1 : this.selPassInning);
		if (this.selPlayType == Match.PlayType.Simul)
		{
			if (this.selPlayQuick)
			{
				this.seasonMgr.ApplyQuickCount(this.selQuickCount);
			}
			else
			{
				this.seasonMgr.ApplySimulCount(this.selSimulCount);
			}
		}
		this.OnMessage(MsgID.Ok);
	}

	public void OnClick2ndBtn()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.OnMessage(MsgID.Cancel);
	}

	/// <summary>
	/// Apply runs only if the UI instance was created, so callers must handle a null return.
	/// </summary>
	public static SeasonMatchPlaySelectBoxUI Open(dgMsgInvoke onMsg)
	{
		SeasonMatchPlaySelectBoxUI seasonMatchPlaySelectBoxUI = MainUI.ActiveUI<SeasonMatchPlaySelectBoxUI>(UI.SeasonMatchPlaySelectBoxUI, new UIResc("Season/SeasonMatchPlaySelectBoxUI"), true, false);
		if (null != seasonMatchPlaySelectBoxUI)
		{
			seasonMatchPlaySelectBoxUI.Apply(onMsg);
		}
		return seasonMatchPlaySelectBoxUI;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchPlaySelectBoxUI>(UI.SeasonMatchPlaySelectBoxUI);
	}

	/// <summary>
	/// The callback is cleared before it is invoked, so a second click, or a re-entrant Open from
	/// inside the callback, cannot fire the old callback again.
	/// </summary>
	private void OnMessage(MsgID msgID)
	{
		this.SetActive(false);
		if (this.onMessage != null)
		{
			dgMsgInvoke callback = this.onMessage;
			this.onMessage = null;
			callback(msgID);
		}
	}

	/// <summary>
	/// Fills the fixed text slots by index and hooks both sliders' finish events. Slider changes
	/// reach the sel* values only through OnSelPlayInning and OnSelTicketCount.
	/// </summary>
	private void SetDefaultUI()
	{
		StringUIs.SetLabel(this.unit_strings, 0, 911046);
		StringUIs.SetLabel(this.unit_strings, 1, 911047);
		StringUIs.SetLabel(this.unit_strings, 2, 911048);
		StringUIs.SetLabel(this.unit_strings, 3, 911049);
		StringUIs.SetLabel(this.unit_strings, 4, 911050);
		StringUIs.SetLabel(this.unit_strings, 5, 911051);
		StringUIs.SetLabel(this.unit_strings, 6, 911052);
		StringUIs.SetLabel(this.unit_strings, 7, 900081);
		StringUIs.SetLabel(this.unit_strings, 8, 900082);
		StringUIs.SetLabel(this.unit_strings, 9, 911057);
		StringUIs.SetLabel(this.unit_strings, 10, 911059);
		StringUIs.SetLabel(this.unit_strings, 11, 911058);
		StringUIs.SetLabel(this.unit_strings, 12, 911059);
		if (null != this.slider_inning)
		{
			this.slider_inning.onFinish = new SliderSelectUI.dgOnSlicerFinish(this.OnSelPlayInning);
		}
		if (null != this.slider_ticket)
		{
			this.slider_ticket.onFinish = new SliderSelectUI.dgOnSlicerFinish(this.OnSelTicketCount);
		}
	}

	/// <summary>
	/// Seeds the local choices from the season manager and selects the matching tab. The quick
	/// count is capped twice: first by the lower of the table maximum and the tickets owned, then
	/// the saved value is clamped into 0 to that cap. For example, with a maximum of 10, 3 tickets
	/// owned and a saved value of 5, the result is 3.
	/// </summary>
	public void Apply(dgMsgInvoke onMessage)
	{
		this.onMessage = onMessage;
		this.selPlayType = this.seasonMgr.playType;
		this.selPlayQuick = this.seasonMgr.playQuick;
		this.selPlayStyle = this.seasonMgr.playStyle;
		this.selPassInning = Mathf.Max(1, this.seasonMgr.passInning);
		this.selQuickCount = Mathf.Min(this.maxQuickCount, this.getQuickCount);
		this.selQuickCount = Mathf.Clamp(this.seasonMgr.quickCount, 0, this.selQuickCount);
		this.selSimulCount = Mathf.Clamp(this.seasonMgr.simulCount, 0, this.maxSimulCount);
		// View has no tab of its own, so it opens on the Play tabs instead.
		if (this.selPlayType == Match.PlayType.View)
		{
			this.selPlayType = Match.PlayType.Play;
		}
		this.SetQuickTicketUI();
		// Any play style other than All, Attack or Defense falls back to the Play_All tab chosen
		// here.
		SeasonMatchPlaySelectBoxUI.TogType type = SeasonMatchPlaySelectBoxUI.TogType.Play_All;
		if (this.selPlayType == Match.PlayType.Simul)
		{
			type = ((!this.selPlayQuick) ? SeasonMatchPlaySelectBoxUI.TogType.Auto_Simul : SeasonMatchPlaySelectBoxUI.TogType.Auto_Quick);
		}
		else
		{
			Match.PlayStyle playStyle = this.selPlayStyle;
			if (playStyle != Match.PlayStyle.All)
			{
				if (playStyle != Match.PlayStyle.Attack)
				{
					if (playStyle == Match.PlayStyle.Defense)
					{
						type = SeasonMatchPlaySelectBoxUI.TogType.Play_Defense;
					}
				}
				else
				{
					type = SeasonMatchPlaySelectBoxUI.TogType.Play_Attack;
				}
			}
			else
			{
				type = SeasonMatchPlaySelectBoxUI.TogType.Play_All;
			}
		}
		this.SetDefaultSetting(type);
	}

	/// <summary>
	/// Runs when the shop closes. It updates the ticket counter, and if the quick tab is showing,
	/// it rebuilds that tab so the slider range uses the new ticket count.
	/// </summary>
	private void RefreshQuickTicketUIs()
	{
		this.SetQuickTicketUI();
		if (this.selTagType == SeasonMatchPlaySelectBoxUI.TogType.Auto_Quick)
		{
			this._On_Auto_Quick();
		}
	}

	private void SetQuickTicketUI()
	{
		if (this.group_ticket != null)
		{
			this.group_ticket.SetTicket(this.getQuickCount);
		}
	}

	/// <summary>
	/// The toggle array is indexed by the enum value, so its order in the inspector must follow
	/// TogType. All three Play tabs share one layout.
	/// </summary>
	private void SetDefaultSetting(SeasonMatchPlaySelectBoxUI.TogType tagType)
	{
		this.selTagType = tagType;
		this.uiToggle[(int)tagType].value = true;
		switch (tagType)
		{
		case SeasonMatchPlaySelectBoxUI.TogType.Play_All:
			this._On_Play_Mode();
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Play_Attack:
			this._On_Play_Mode();
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Play_Defense:
			this._On_Play_Mode();
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Auto_Simul:
			this._On_Auto_Simul();
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Auto_Quick:
			this._On_Auto_Quick();
			break;
		}
	}

	/// <summary>
	/// The inning slider takes its upper bound first and 1 as its lower bound, the same order the
	/// ticket sliders use for their caps.
	/// </summary>
	private void _On_Play_Mode()
	{
		UIUtil.SetActive(this.label_TypeDesc, false);
		UIUtil.SetActive(this.slider_ticket, false);
		UIUtil.SetActive(this.slider_inning, true);
		if (null != this.slider_inning)
		{
			this.slider_inning.Setting(9, 1, this.selPassInning);
		}
		UIUtil.SetLabel(this.label_inning, Manage.Utility.GetStringFormat(911310, new object[]
		{
			this.selPassInning
		}), null);
		UIUtil.SetLabel(this.label_PlayDesc, 911060, null);
	}

	/// <summary>
	/// In an all-star game, both automatic tabs show the all-star notice instead of a slider.
	/// </summary>
	private void _On_Auto_Simul()
	{
		if (this.seasonMgr.isPlayAllStar)
		{
			this._On_Auto_AllStar();
			return;
		}
		UIUtil.SetActive(this.slider_inning, false);
		UIUtil.SetActive(this.slider_ticket, false);
		UIUtil.SetActive(this.label_TypeDesc, false);
		UIUtil.SetActive(this.slider_ticket, true);
		if (null != this.slider_ticket)
		{
			this.slider_ticket.Setting(this.maxSimulCount, 1, this.selSimulCount);
		}
		UIUtil.SetLabel(this.label_ticket, Manage.Utility.GetStringFormat(911034, new object[]
		{
			this.selSimulCount
		}), null);
		UIUtil.SetLabel(this.label_PlayDesc, 911061, null);
	}

	/// <summary>
	/// With tickets owned, the slider range is 1 to the lower of the table maximum and the owned
	/// count, and a zero selection is raised to 1 so the slider starts on a valid value. With no
	/// tickets, the slider stays hidden and a notice is shown instead.
	/// </summary>
	private void _On_Auto_Quick()
	{
		if (this.seasonMgr.isPlayAllStar)
		{
			this._On_Auto_AllStar();
			return;
		}
		UIUtil.SetActive(this.slider_inning, false);
		UIUtil.SetActive(this.slider_ticket, false);
		UIUtil.SetActive(this.label_TypeDesc, false);
		if (0 < this.getQuickCount)
		{
			int maxCount = Mathf.Min(this.maxQuickCount, this.getQuickCount);
			UIUtil.SetActive(this.slider_ticket, true);
			if (this.selQuickCount <= 0)
			{
				this.selQuickCount = 1;
			}
			if (null != this.slider_ticket)
			{
				this.slider_ticket.Setting(maxCount, 1, this.selQuickCount);
			}
			UIUtil.SetLabel(this.label_ticket, Manage.Utility.GetStringFormat(911034, new object[]
			{
				this.selQuickCount
			}), null);
			UIUtil.SetLabel(this.label_PlayDesc, 911061, null);
		}
		else
		{
			UIUtil.SetActive(this.label_TypeDesc, true);
			UIUtil.SetLabel(this.label_TypeDesc, 911054, null);
			UIUtil.SetLabel(this.label_PlayDesc, 911061, null);
		}
	}

	private void _On_Auto_AllStar()
	{
		UIUtil.SetActive(this.slider_inning, false);
		UIUtil.SetActive(this.slider_ticket, false);
		UIUtil.SetActive(this.label_TypeDesc, true);
		UIUtil.SetLabel(this.label_TypeDesc, 911806, null);
		UIUtil.SetLabel(this.label_PlayDesc, 911807, null);
	}

	/// <summary>
	/// Clamps the starting inning to at least 1, matching the floor used in Apply.
	/// </summary>
	private void OnSelPlayInning(int value)
	{
		this.selPassInning = Mathf.Max(1, value);
		UIUtil.SetLabel(this.label_inning, Manage.Utility.GetStringFormat(911310, new object[]
		{
			this.selPassInning
		}), null);
	}

	/// <summary>
	/// One slider serves both automatic tabs, so selPlayQuick decides which count the value is
	/// stored in.
	/// </summary>
	private void OnSelTicketCount(int value)
	{
		if (this.selPlayQuick)
		{
			this.selQuickCount = value;
		}
		else
		{
			this.selSimulCount = value;
		}
		UIUtil.SetLabel(this.label_ticket, Manage.Utility.GetStringFormat(911034, new object[]
		{
			value
		}), null);
	}

	/// <summary>
	/// The select sound plays even when the clicked tab is already active, and in that case nothing
	/// else changes. Each tab sets all three of play type, style and quick flag, so no value from
	/// the previous tab carries over.
	/// </summary>
	private void OnChangeTab(SeasonMatchPlaySelectBoxUI.TogType tab)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (this.selTagType == tab)
		{
			return;
		}
		switch (tab)
		{
		case SeasonMatchPlaySelectBoxUI.TogType.Play_All:
			this.selPlayType = Match.PlayType.Play;
			this.selPlayStyle = Match.PlayStyle.All;
			this.selPlayQuick = false;
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Play_Attack:
			this.selPlayType = Match.PlayType.Play;
			this.selPlayStyle = Match.PlayStyle.Attack;
			this.selPlayQuick = false;
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Play_Defense:
			this.selPlayType = Match.PlayType.Play;
			this.selPlayStyle = Match.PlayStyle.Defense;
			this.selPlayQuick = false;
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Auto_Simul:
			this.selPlayType = Match.PlayType.Simul;
			this.selPlayStyle = Match.PlayStyle.All;
			this.selPlayQuick = false;
			break;
		case SeasonMatchPlaySelectBoxUI.TogType.Auto_Quick:
			this.selPlayType = Match.PlayType.Simul;
			this.selPlayStyle = Match.PlayStyle.All;
			this.selPlayQuick = true;
			break;
		}
		this.SetDefaultSetting(tab);
	}

	public void OnClickPlayAllTab()
	{
		this.OnChangeTab(SeasonMatchPlaySelectBoxUI.TogType.Play_All);
	}

	public void OnClickPlayAttackTab()
	{
		this.OnChangeTab(SeasonMatchPlaySelectBoxUI.TogType.Play_Attack);
	}

	public void OnClickPlayDefenseTab()
	{
		this.OnChangeTab(SeasonMatchPlaySelectBoxUI.TogType.Play_Defense);
	}

	public void OnClickAutoSimulTab()
	{
		this.OnChangeTab(SeasonMatchPlaySelectBoxUI.TogType.Auto_Simul);
	}

	public void OnClickTeamAutoQuickTab()
	{
		this.OnChangeTab(SeasonMatchPlaySelectBoxUI.TogType.Auto_Quick);
	}

	/// <summary>
	/// Opens the shop. Closing it triggers RefreshQuickTicketUIs through the registration made in
	/// Init.
	/// </summary>
	public void OnClickQuickTicketAdd()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		ShopPopUp.Open(3, 0);
	}

	public void OnPlaySound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
	}

	[Serializable]
	public class TicketCountGroup
	{
		[SerializeField]
		private UISprite sprite_Color;

		[SerializeField]
		private UILabel label_Count;

		public void SetTicket(int count)
		{
			UIUtil.SetLabel(this.label_Count, count.ToString(), null);
			UIUtil.SetColor(this.sprite_Color, (0 >= count) ? CustomColor.Color_15 : CustomColor.Color_01);
		}
	}

	/// <summary>
	/// MAX marks the end of the enum and is never handled by SetDefaultSetting or OnChangeTab.
	/// </summary>
	private enum TogType
	{
		Play_All,
		Play_Attack,
		Play_Defense,
		Auto_Simul,
		Auto_Quick,
		MAX
	}
}
