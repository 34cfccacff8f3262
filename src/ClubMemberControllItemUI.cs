/*
 * Draws one club member row with rank, last-login text and a pop-up control menu. Init runs once
 * and hooks the menu, so a chosen action comes back through OnMenuControll. OnMenuControll adds
 * the row's user key and raises onControll. Apply must run before any menu choice, because it
 * stores currUser.
 */
using UnityEngine;

public class ClubMemberControllItemUI : UIBase
{
	#region member variables
	[SerializeField]	private UILabel 	label_memberRanking	= null;
	[SerializeField]	private UILabel 	label_LoginDate		= null;
	public System.Action<ClubMemberControllMenuType, int> onControll = null;
	public Unit.ClubMemberUI	unit_ClubMember 	= null;
	public ClubMemberControllMenuUI	uiControllMenu		= null;
	#endregion

	#region property
	bool isInit 	{ get; set; }

	ClubManager		clubMgr		{ get { return Singleton<ClubManager>.Inst; } }
	public Club.User		currUser	{ get; private set; }
	#endregion
	
	#region functions
	public override void Init ()
	{
		// isInit makes repeat calls do nothing, so the menu is initialised and hooked only once.
		if (isInit)
			return;

		base.Init ();

		if (null != uiControllMenu)
		{
			uiControllMenu.Init ();
			uiControllMenu.onControll = OnMenuControll;
		}

		SetStaticUI ();

		isInit = true;
	}

	public void SetStaticUI ()
	{
		UIUtil.SetLabel (transform, "Label_OverallDesc", 970300);
		UIUtil.SetLabel (transform, "Label_PointDesc", 970301);
	}
	
	public void Apply (Club.User myInfo, Club.User user)
	{
		// Stored first so that menu callbacks report this user's key.
		currUser = user;

		unit_ClubMember.Apply (user);
		unit_ClubMember.SetUserExp (user.weekEXP, user.accExp);

		uiControllMenu.Apply (myInfo, user);

		SetMemberRanking (user);
		SetLoginDate (user);
	}

	public void Apply (Club.User user)
	{
		// Uses the local member as the viewer, which decides which menu items show.
		Apply (clubMgr.myMemberInfo, user);
	}

	void SetMemberRanking (Club.User user)
	{
		// A rank of 0 or below shows "-".
		UIUtil.SetLabel (label_memberRanking, user.rank > 0 ? user.rank.ToString () : "-");
	}

	void SetLoginDate (Club.User user)
	{
		// Logged-in users and negative seconds show string 970066 in green; otherwise the elapsed
		// time is shown in grey.
		if (user.isLogin || user.lastExpireTime.seconds < 0)
			UIUtil.SetLabel (label_LoginDate, 970066);
		else
			SetLoginDate (user.lastExpireTime);
		UIUtil.SetColor (label_LoginDate, !user.isLogin && user.lastExpireTime.seconds >= 0 ? new UIColor (130 / 255f, 135 / 255f, 155 / 255f) : new UIColor (0, 166 / 255f, 81 / 255f));
	}

	void SetLoginDate (ExpireTimer expireTime)
	{
		// Under one hour shows minutes, under one day shows hours, otherwise days; for example,
		// hours 5 and days 0 uses 970063 with 5.
		if (expireTime.hours < 1)
			UIUtil.SetLabel (label_LoginDate, Manage.Utility.GetStringFormat (970064, expireTime.minutes));
		else if (expireTime.days < 1)
			UIUtil.SetLabel (label_LoginDate, Manage.Utility.GetStringFormat (970063, expireTime.hours));
		else
			UIUtil.SetLabel (label_LoginDate, Manage.Utility.GetStringFormat (970062, expireTime.days));
	}
	
	public void OnOpenControllMenu ()
	{
		if (null != uiControllMenu)
		{
			uiControllMenu.OnOpen ();
		}
	}

	public void OnCloseControllMenu ()
	{
		if (null != uiControllMenu)
		{
			uiControllMenu.OnClose ();
		}
	}
	// do : OnControll
	void OnMenuControll (ClubMemberControllMenuType menuType)
	{
		if (null != onControll)
		{
			onControll (menuType, currUser.userKey);
		}
	}
	#endregion
}
