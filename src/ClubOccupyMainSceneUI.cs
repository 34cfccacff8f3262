/*
 * Drives the club occupation screen: a stadium list, a stadium detail panel, a main action button
 * and three side buttons. When a stadium is picked in the list, its id and Occupy entry are kept.
 * The per-frame Update can then show that stadium's countdown and request fresh detail once its
 * start or running timer runs out. Selections and presses leave through the Action properties,
 * which ClubOccupyMainScene assigns. Refresh redraws the list and buttons, and Refresh_Stadium
 * redraws the detail panel and buttons.
 */
using Club;
using Utility = Manage.Utility;
using System;
using System.Text;
using UnityEngine;

public class ClubOccupyMainSceneUI : UIManager
{
	/// <summary>
	/// Set only through OnClickStadium; while it is null, Update neither changes the timer label
	/// nor checks timers.
	/// </summary>
	private Occupy selectOccupy;
	private int selectID;
	/// <summary>
	/// Guards OnCheckStart so that an expired timer triggers one detail request; Apply and
	/// Refresh_Stadium clear it again.
	/// </summary>
	private bool isCheckStart;

	public enum UIType
	{
		Stadium,
		StadiumList,
		Button,
		Situation,

		Max,
	}

	#region Get UI
	public ClubMenuButtonUI uiButton { get; private set; }
	public ClubOccupyStadiumUI uiStadium { get; private set; }
	public ClubOccupyStadiumListUI uiStadiumList { get; private set; }

	public UIButton button_Situation { get; private set; }

	public UIButton button_Record { get; private set; }
	public UIButton button_Chat { get; private set; }

	public UILabel label_Desc { get; private set; }
	public UILabel label_Weekly { get; private set; }
	public UILabel label_WeeklyTimer { get; private set; }
	#endregion

	OccupyManager occupyMgr { get { return Singleton<ClubManager>.Inst.occupyMgr; } }

	public override void Init()
	{
		// Slots are allocated for every UIType before base.Init and before the Active calls that
		// fill them by index.
		NewBases((int)UIType.Max);
		base.Init();
		
		uiButton		= this.Active<ClubMenuButtonUI>((int)UIType.Button,		new UIResc("ButtonUI"));
		uiStadium		= this.Active<ClubOccupyStadiumUI>((int)UIType.Stadium,		new UIResc("StadiumUI"));
		uiStadiumList	= this.Active<ClubOccupyStadiumListUI>((int)UIType.StadiumList, new UIResc("uiStadiumList"));

		button_Situation	= GameObjectUtil.FindChildComponentByName<UIButton>(transform, "button_Situation");

		button_Record		= GameObjectUtil.FindChildComponentByName<UIButton>(transform, "Button_Record");
		button_Chat			= GameObjectUtil.FindChildComponentByName<UIButton>(transform, "Button_Chat");
		
		label_Desc			= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Title_Desc");
		label_Weekly		= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Title_Weekly");
		label_WeeklyTimer	= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Title_WeeklyTimer");
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Runs every frame, so the countdown text and the expiry check follow the selected stadium's
	/// timers without any other call.
	/// </summary>
	void Update()
	{
		SetRemainTime();
		OnCheckStart();
	}

	public void Apply()
	{
		isCheckStart = false;

		if (null != uiStadiumList)
		{
			uiStadiumList.onClickStadium = OnClickStadium;
		}
	}

	public void Refresh()
	{
		SetDesc();
		SetStadiumList();
		SetButton();
	}

	public void Refresh_Stadium(Occupy occupy)
	{
		// Cleared so the newly received detail can trigger one more request when its own timer
		// expires.
		isCheckStart = false;

		SetStadium(occupy);
		SetButton();
	}

	void SetStadium(Occupy occupy)
	{
		if (null != uiStadium)
			uiStadium.Apply(occupy, occupyMgr.state);
	}

	/// <summary>
	/// Chooses the main button by state. ReceiveOk on the club's own stadium only shows a notice,
	/// ReceiveOk on another stadium asks before submitting again, Ing enters the field, and any
	/// other state submits. The side buttons' click lists are cleared before adding, since this
	/// runs on every Refresh and Refresh_Stadium and would otherwise stack duplicate handlers.
	/// </summary>
	void SetButton()
	{
		if (null != uiButton)
		{
			if (occupyMgr.state == OccupyState.ReceiveOk)
			{
				if (occupyMgr.myClub.stadiumID == selectID)
				{
					uiButton.Apply(new ClubMenuButtonUI.SearchScene(970605, OnSubmitOccupyOk));
				}
				else
				{
					uiButton.Apply(new ClubMenuButtonUI.SearchScene(970674, OnResubmitOccupy));
				}
			}
			else if (occupyMgr.state == OccupyState.Ing)
			{
				uiButton.Apply(new ClubMenuButtonUI.SearchScene(970602, OnEnterField));
			}
			else
			{
				uiButton.Apply(new ClubMenuButtonUI.SearchScene(970604, OnSubmitOccupy));
			}
		}

		if (null != button_Situation)
		{
			button_Situation.onClick.Clear();
			EventDelegate.Add(button_Situation.onClick, OnClickSituation);
			UIUtil.SetButton(button_Situation, true, 970614);
		}

		if (null != button_Record)
		{
			button_Record.onClick.Clear();
			EventDelegate.Add(button_Record.onClick, OnClickRecord);
			UIUtil.SetButton(button_Record, true, 970714);
		}

		if (null != button_Chat)
		{
			button_Chat.onClick.Clear();
			EventDelegate.Add(button_Chat.onClick, OnClickChat);
			UIUtil.SetButton(button_Chat, true, 970650);
		}
	}

	void SetStadiumList()
	{
		if (null != uiStadiumList)
		{
			uiStadiumList.Apply(occupyMgr.lstOccupy, occupyMgr.myClub);
		}
	}

	void SetDesc()
	{
		UIUtil.SetLabel(label_Desc, 970625);
		// The weekly title shows occupyMgr.weeklyIdx, and the timer label is filled at once
		// instead of waiting for the next Update.
		UIUtil.SetLabel(label_Weekly, Utility.GetStringFormat(970626, occupyMgr.weeklyIdx));

		SetRemainTime();
	}

	void SetRemainTime()
	{
		// With no selection the timer label keeps its previous text. A running stadium counts down
		// its running timer, and any other stadium counts down its start timer.
		if (selectOccupy != null)
		{
			if (selectOccupy.IsIng())
			{
				UIUtil.SetLabel(label_WeeklyTimer, Utility.GetStringFormat(970680, GetRemainTime(ref selectOccupy.ingTimer)));
			}
			else
			{
				UIUtil.SetLabel(label_WeeklyTimer, Utility.GetStringFormat(970681, GetRemainTime(ref selectOccupy.startTimer)));
			}
		}
	}

	/// <summary>
	/// Builds the text from the largest unit down, with a trailing space after each part. A unit is
	/// included only when totalSeconds is strictly above its size: 3700 seconds gives hour, minute
	/// and second parts, exactly 3600 leaves out the hour part, and zero or less returns null.
	/// </summary>
	string GetRemainTime(ref ExpireTimer timer)
	{
		StringBuilder sb = new StringBuilder();

		if (timer.totalSeconds > 86400d)
		{
			sb.Append(Utility.GetStringFormat(970682, timer.days)).Append(" ");
		}
		if (timer.totalSeconds > 3600d)
		{
			sb.Append(Utility.GetStringFormat(970683, timer.hours)).Append(" ");
		}
		if (timer.totalSeconds > 60d)
		{
			sb.Append(Utility.GetStringFormat(970684, timer.minutes)).Append(" ");
		}
		if (timer.totalSeconds > 0)
		{
			sb.Append(Utility.GetStringFormat(970685, timer.seconds)).Append(" ");
		}

		return sb.Length <= 0 ? null : sb.ToString();
	}

	void OnCheckStart()
	{
		if (selectOccupy != null && !isCheckStart)
		{
			// If the start timer expired but the state is already running, the running timer
			// decides when the detail is requested.
			if (selectOccupy.startTimer.isExpire && !selectOccupy.IsIng())
			{
				isCheckStart = true;

				OnClickStadium(selectID);
			}
			else if (selectOccupy.ingTimer.isExpire)
			{
				isCheckStart = true;

				OnClickStadium(selectID);
			}
		}
	}

	#region Actions
	public Action<int> onClickStadium { get; set; }
	void OnClickStadium(int selectID)
	{
		// Stored before forwarding, so later submit, resubmit and enter presses, and the timers,
		// all use this stadium.
		this.selectID = selectID;
		selectOccupy = occupyMgr.At(selectID);

		if (null != onClickStadium)
			onClickStadium(selectID);
	}

	public Action<int> onClickSubmit { get; set; }
	public Action<int> onClickEnterField { get; set; }

	void OnResubmitOccupy()
	{ 
		// Asks for confirmation with message 970675, and only Ok in OnResubmitOccupyOk submits the
		// selected stadium.
		MessageBoxUI.Open(MsgType.OkCancel, OnResubmitOccupyOk, NotiType.Question, 0, 970675);
	}

	void OnResubmitOccupyOk(MsgID msgID)
	{
		if (msgID == MsgID.Ok && null != onClickSubmit)
		{
			onClickSubmit(selectID);
		}
	}

	void OnSubmitOccupyOk()
	{
		MessageUI.Active(970606);
	}

	void OnSubmitOccupy()
	{
		if (null != onClickSubmit)
			onClickSubmit(selectID);
	}

	void OnEnterField()
	{
		if (null != onClickEnterField)
			onClickEnterField(selectID);
	}

	public Action onClickSituation { get; set; }
	public Action onClickRecord { get; set; }
	public Action onClickChat { get; set; }

	void OnClickSituation()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onClickSituation)
			onClickSituation();
	}

	void OnClickRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onClickRecord)
			onClickRecord();
	}

	void OnClickChat()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onClickChat)
			onClickChat();
	}
	#endregion
}
