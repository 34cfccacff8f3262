/*
 * Runs the club occupation main screen. On Enter it opens ClubOccupyMainSceneUI, points that UI's
 * callbacks at the handlers below, hides it and asks the server for occupation info. UI clicks
 * become sceneProtocol requests, or dialogs that send a request after confirmation. Refresh and
 * Refresh_Stadium are the redraw entry points, and both do nothing once Exit has cleared
 * subSceneUI.
 */
using Club;
using Manage;
using Utility = Manage.Utility;
using System;
using UnityEngine;

public class ClubOccupyMainScene : ClubSubScene
{
	public ClubOccupyMainScene(ClubScene root)
		: base(root, Type.OccupyMain)
	{
	}

	#region Fields

	public ClubOccupyMainSceneUI subSceneUI { get; private set; }

	#endregion

	Club.OccupyState state { get { return occupyMgr.state; } }

	#region Override
	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(970600));

		// Apply runs before the callbacks are assigned; it resets the UI's start-check flag and
		// hooks the stadium list to the UI.
		subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyMainSceneUI>(ClubSceneUI.UIType.OccupyMain);
		subSceneUI.Apply();

		subSceneUI.onClickStadium = OnClickStadium;

		subSceneUI.onClickSubmit = OnClickSubmit;
		subSceneUI.onClickEnterField = OnClickEnterField;
		subSceneUI.onClickSituation = OnClickSituation;
		subSceneUI.onClickRecord = OnClickRecord;
		subSceneUI.onClickChat = OnClickChat;

		// The UI is hidden here and shown again only by Refresh; Initialize then sends the info
		// request.
		UIUtil.SetActive(subSceneUI, false);
		Initialize();
	}

	public override void Execute()
	{
		base.Execute();
	}

	public override void Exit()
	{
		// Cleared first so Refresh and Refresh_Stadium, which check subSceneUI,
		// are not run against a released UI after Exit.
		subSceneUI = null;
		if (null != sceneUI)
			sceneUI.InactiveClubSceneUI<ClubOccupyMainSceneUI>(ClubSceneUI.UIType.OccupyMain);

		base.Exit();
	}

	public override bool OnBack()
	{
		return false;
	}
	#endregion

	#region Method
	bool Initialize()
	{
		OnOccupyInfo();
		return true;
	}

	public void Refresh()
	{
		if (null != subSceneUI)
		{
			UIUtil.SetActive(subSceneUI, true);
			subSceneUI.Refresh();
		}
	}
	public void Refresh_Stadium(Occupy occupy)
	{
		if (null != subSceneUI)
			subSceneUI.Refresh_Stadium(occupy);
	}
	#endregion

	#region Callback

	public void OnOccupyInfo()
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_INFO();
	}

	public void OnClickStadium(int selectID)
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_DETAIL(selectID);
	}

	public void OnClickSubmit(int stadiumID)
	{
		// The member's authority level is read when the button is pressed, before the dialog
		// opens, and that captured value is sent if the user confirms.
		int authLevel = (int)clubMgr.myMemberInfo.authLevel;

		// The Apply_CP cost from the define table is shown in the confirmation text, and nothing
		// is sent unless the user picks Ok.
		int gold = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.Apply_CP);

		string fmt = Utility.GetStringFormat(970696, Utility.GetMoneyText(gold));
		MessageBoxUI.Open(MsgType.OkCancel, fmt, (msgID) =>
		{
			if (msgID == MsgID.Ok)
			{
				sceneProtocol.OnSend_R_CLUB_OCCUPY_REGIST(stadiumID, authLevel);
			}
		});
	}

	public void OnClickEnterField(int stadiumID)
	{
		ClubInterface.OnMoveSubScene(ClubSceneState.OccupyField);
	}

	public void OnClickSituation()
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_LIST();
	}

	/// <summary>
	/// Opens the situation box over the fields of the player's own club, and routes its field,
	/// register and member-menu actions back to the three handlers below.
	/// </summary>
	public void OnOpenSituation()
	{
		var actions = new ClubOccupySituationBoxUI.Actions();
		actions.onClickField = OnClickFieldDetail;
		actions.onClickRegist = OnClickFieldRegist;
		actions.onControl = OnControl;
		ClubOccupySituationBoxUI.Open(clubMgr.occupyMgr.myClub.fields, actions);
	}

	void OnClickFieldDetail(int fieldIdx)
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(fieldIdx);
	}

	void OnClickFieldRegist(int fieldIdx, int slotIdx)
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST(fieldIdx, slotIdx);
	}

	void OnControl(ClubMemberControllMenuType type, OccupyUser user)
	{
		// Menu types not listed here do nothing. Occupy_Confirm asks first: Ok confirms the party
		// change, Cancel denies it, and any other dialog result sends nothing.
		switch (type)
		{
			case ClubMemberControllMenuType.Detail:
				sceneProtocol.OnSend_R_CLUB_MEMBER_INFO(user.userKey);
				break;
			case ClubMemberControllMenuType.LineupView:
				// The lineup request goes through the global data protocol rather than the club
				// scene protocol, with the division number narrowed to a byte.
				Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(user.userKey, (byte)user.divisionNo);
				break;

			case ClubMemberControllMenuType.Occupy_Change:
				sceneProtocol.OnSend_R_CLUB_OCCUPY_CHANGE_SEND(user.fieldIdx, user.slotIdx);
				break;
			case ClubMemberControllMenuType.Occupy_ChangeCancel:
				sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL();
				break;
			case ClubMemberControllMenuType.Occupy_Confirm:
				MessageBoxUI.Open(MsgType.OkCancel, 970676, (msgID) =>
				{
					if (msgID == MsgID.Ok)
					{
						sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM();
					}
					else if (msgID == MsgID.Cancel)
					{
						sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY();
					}
				});
				break;
			case ClubMemberControllMenuType.Occupy_Cancel:
				sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE();
				break;
		}
	}

	public void OnClickRecord()
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_RECORD_CLUB(1);
	}

	public void OnClickChat()
	{
		// Opens the club community box on the Notice tab at feed page 0, using the club's current
		// community and online data.
		var setInfo = new ClubCommunityBoxUI.SetInfo();
		setInfo.community = clubMgr.community;
		setInfo.online = clubMgr.online;
		setInfo.openTab = ClubCommunityBoxUI.TabType.Notice;
		setInfo.newFeedPageNo = 0;
		ClubCommunityBoxUI.Open(setInfo);
	}

	#endregion
}
