/*
 * Defines the member control actions and one menu button per action. Init sets each button's label
 * from its controllType. Apply decides whether the button is shown, using the viewer (baseInfo)
 * and the target (user). One Apply overload handles club members and the other handles occupy
 * slots. A click raises onControll with the button's type.
 */
using UnityEngine;

/// <summary>
/// Each Apply overload hides every type its switch does not list, so None is never shown.
/// </summary>
public enum ClubMemberControllMenuType
{
	None,
	Detail,
	LineupView,
	Withdraw,
	ModifyAuth,
	FriendRequest,
	FriendVersus,
	Occupy_Change,			// 선수 교체요청
	Occupy_Confirm,			// 선수 교체수락
	Occupy_ChangeCancel,	// 선수 교체요청 취소
	Occupy_Cancel,			// 선수 주전 해제요청
}

public class ClubMemberControllMenuItemUI : UIBase
{
	#region member variables

	[SerializeField]	UILabel 	label_Name	= null;

	public	ClubMemberControllMenuType controllType	= ClubMemberControllMenuType.None;
	public	System.Action<ClubMemberControllMenuType>	onControll	= null;

	#endregion
	#region property

	Club.User	myInfo	{ get { return Singleton<ClubManager>.Inst.myMemberInfo; } }

	#endregion
	#region functions

	public override void Init ()
	{
		base.Init ();

		SetName ();
	
		UIButtonEx button	= GameObjectUtil.FindChildInComponent<UIButtonEx> (transform);
		if (null != button)
		{
			// Clearing onClick first keeps repeat Init calls from adding OnControll twice.
			button.onClick.Clear ();
			EventDelegate.Add (button.onClick, new EventDelegate.Callback (OnControll));
		}
	}

	public void Apply (Club.User baseInfo, Club.User user)
	{
		SetActive (IsCheckActive (baseInfo, user));
	}

	bool IsCheckActive (Club.User baseInfo, Club.User user)
	{
		// Member list: Detail and LineupView always show, Withdraw and ModifyAuth need authority,
		// and the friend actions depend on friendship; Occupy types are hidden here.
		switch (controllType)
		{
		case ClubMemberControllMenuType.Detail		: return true;
		case ClubMemberControllMenuType.LineupView	: return true;
		case ClubMemberControllMenuType.Withdraw	: return IsWithdraw (baseInfo, user);
		case ClubMemberControllMenuType.ModifyAuth	: return IsModifyAuth (baseInfo, user);
		case ClubMemberControllMenuType.FriendRequest : return IsFriendRequest (baseInfo, user);
		case ClubMemberControllMenuType.FriendVersus : return IsFriendVersus (baseInfo, user);
		}
		return false;
	}

	bool IsWithdraw (Club.User baseInfo, Club.User user)
	{
		if (IsEqualsInfo (baseInfo, user))
			return false;

		// Shown only when the viewer is not the target, has an authLevel other than None and a
		// smaller authLevel value than the target, and the authority table grants isWithdraw.
		if (baseInfo != null && baseInfo.authLevel != ClubAuthorityDataIdx.None &&
		    baseInfo.authLevel < user.authLevel &&
		    Club.Utility.IsAuth (ClubAuthority.isWithdraw, baseInfo.authLevel))
			return true;
		return false;
	}

	bool IsModifyAuth (Club.User baseInfo, Club.User user)
	{
		if (IsEqualsInfo (baseInfo, user))
			return false;

		// Same rule as IsWithdraw, checked against isModifyAuth instead.
		if (baseInfo != null && baseInfo.authLevel != ClubAuthorityDataIdx.None &&
		    baseInfo.authLevel < user.authLevel &&
		    Club.Utility.IsAuth (ClubAuthority.isModifyAuth, baseInfo.authLevel))
			return true;
		return false;
	}

	bool IsFriendRequest (Club.User baseInfo, Club.User user)
	{
		if (IsEqualsInfo (baseInfo, user))
			return false;

		// Shown for any non-friend other than the viewer.
		if (user != null)
			return !user.isFriend ? true : false;
		return false;
	}

	bool IsFriendVersus (Club.User baseInfo, Club.User user)
	{
		if (IsEqualsInfo (baseInfo, user))
			return false;

		// Shown only for a friend who is logged in.
		if (user != null)
			return(user.isFriend && user.isLogin) ? true : false;
		return false;
	}

	bool IsEqualsInfo (Club.User baseInfo, Club.User user)
	{
		// Viewer and target match by userKey; a null on either side counts as different.
		return (baseInfo != null && user != null && baseInfo.userKey == user.userKey);
	}

	public void Apply (Club.OccupyUser baseInfo, Club.OccupyUser user)
	{
		SetActive (IsCheckActive (baseInfo, user));
	}

	bool IsCheckActive (Club.OccupyUser baseInfo, Club.OccupyUser user)
	{
		// Occupy slots: only these types are shown. The checks below read only baseInfo, which
		// must be non-null.
		switch (controllType)
		{
			case ClubMemberControllMenuType.Detail				: return true;
			case ClubMemberControllMenuType.LineupView			: return true;
			// 교체를 요청
			case ClubMemberControllMenuType.Occupy_Change		: return IsReqChange (baseInfo, user);
			// 교체를 수락
			case ClubMemberControllMenuType.Occupy_Confirm		: return IsConfirm (baseInfo, user);
			// 요청 취소
			case ClubMemberControllMenuType.Occupy_Cancel		: return IsCancel (baseInfo, user);
			// 교체요청을 취소
			case ClubMemberControllMenuType.Occupy_ChangeCancel : return IsReqChangeCancel (baseInfo, user);
		}
		return false;
	}
	// 내가 주전이고 (선수 제외), 요청중이지 않아야함
	bool IsReqChange (Club.OccupyUser baseInfo, Club.OccupyUser user)
	{
		// 선수에겐 할수 없음
		if (baseInfo.IsPlayer ())
			return false;
		// For a non-player, shown only when baseInfo.IsReqChange() is false.
		return !baseInfo.IsReqChange () ? true : false;
	}
	// 내가 주전이고(선수 제외), 요청물인 경우
	bool IsReqChangeCancel (Club.OccupyUser baseInfo, Club.OccupyUser user)
	{
		// 선수에겐 할수 없음
		if (baseInfo.IsPlayer ())
			return false;
		// For a non-player, shown only when IsMyReqChange() is true.
		return baseInfo.IsMyReqChange () ? true : false;
	}
	// 내가 선수이고 변경 요청중이면 승인
	bool IsConfirm (Club.OccupyUser baseInfo, Club.OccupyUser user)
	{
		// 선수가 아니면 안됨.
		if (baseInfo.IsPlayer ())
			return baseInfo.IsReqChange () ? true : false;
		return false;
	}
	// 내가 선수이고 변경요청안했을시 주전에서 해제 요청할수있음
	bool IsCancel (Club.OccupyUser baseInfo, Club.OccupyUser user)
	{
		// 선수가 아니면 안됨.
		if (baseInfo.IsPlayer ())
			return !baseInfo.IsReqChange () ? true : false;
		return false;
	}

	void SetName ()
	{
		// None gets no label.
		switch (controllType)
		{
			case ClubMemberControllMenuType.Detail				:	UIUtil.SetLabel (label_Name, 970302);	break;
			case ClubMemberControllMenuType.LineupView			:	UIUtil.SetLabel (label_Name, 970303);	break;
			case ClubMemberControllMenuType.Withdraw			:	UIUtil.SetLabel (label_Name, 970304);	break;
			case ClubMemberControllMenuType.ModifyAuth			:	UIUtil.SetLabel (label_Name, 970305);	break;
			case ClubMemberControllMenuType.FriendRequest		:	UIUtil.SetLabel (label_Name, 970306);	break;
			case ClubMemberControllMenuType.FriendVersus		:	UIUtil.SetLabel (label_Name, 970307);	break;
			case ClubMemberControllMenuType.Occupy_Change		:	UIUtil.SetLabel (label_Name, 970641);	break;
			case ClubMemberControllMenuType.Occupy_Confirm		:	UIUtil.SetLabel (label_Name, 970642);	break;
			case ClubMemberControllMenuType.Occupy_ChangeCancel	:	UIUtil.SetLabel (label_Name, 970643);	break;
			case ClubMemberControllMenuType.Occupy_Cancel		:	UIUtil.SetLabel (label_Name, 970678);	break;
		}
	}

	public void OnControll ()
	{
		// Nothing is raised until a listener is assigned, which ClubMemberControllMenuUI does in
		// both Init and Apply.
		if (null != onControll)
			onControll (controllType);
	}
	#endregion
}
