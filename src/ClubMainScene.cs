/*
 * Runs the club main sub-scene. On Enter it opens and wires the main UI, hides it, and starts the
 * connection step. Initialize sends a player who is not in a club to the search state, and
 * otherwise either connects to the club server or reports the connection as done. Refresh keeps
 * the UI hidden until loadDataCount reaches loadCompleteCount, then shows it once on the Info tab
 * and after that only refreshes it.
 */
using UnityEngine;

public class ClubMainScene : ClubSubScene
{
	public	enum Tap
	{
		None = 0,
		Info,
		Member,
		Max,
	}



	public ClubMainSceneUI	subSceneUI	{get; private set;}
	// load
	public int	loadDataCount	{get; set;}
	/// <summary>
	/// Fixed at 4. Refresh does nothing while loadDataCount is below it, and this class only ever
	/// resets the counter to 0.
	/// </summary>
	public int	loadCompleteCount
	{
		get { return 4; }
	}
	private bool	isApply	{get;set;}
	private NetworkManager netMgr{get {return Singleton<NetworkManager>.Inst;}}
    // ------------------------------------------------
	private int	withdrawUserKey;
	// ------------------------------------------------
	

	public ClubMainScene(ClubScene root) : base(root, ClubSubScene.Type.Main, false, true){}

	public override void Enter ()
	{
		base.Enter ();

		isApply = false;

		MainBottomUI.Active(MainBottomUI.Type.Default,
		                    Manage.Utility.GetString(970428) );

		subSceneUI = sceneUI.ActiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
		
		if(null != subSceneUI)
		{
			subSceneUI.onClickTap		= OnChangeTap;
			subSceneUI.Apply();
			subSceneUI.onClickShop		= OnClickShop;
			subSceneUI.onClickMembers	= OnClickMembers;
			subSceneUI.onClickMove		= OnClickMove;
			subSceneUI.onRequestBuffList	= OnRequestBuffList;
			subSceneUI.onMemberControll		= OnMemberControll;
			subSceneUI.onClickSetup		= OnClickSetup;
		}

		// The UI stays hidden until Refresh sees that all the data has loaded.
		UIUtil.SetActive(subSceneUI, false);

		Initialize();
	}

	public override void Execute ()
	{
		base.Execute ();
	}

	public override void Exit ()
	{
		subSceneUI = null;

		if(null !=  sceneUI)
		{
			sceneUI.InactiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
		}

		base.Exit();
	}

	public override bool OnBack()
	{
		return false;
	}

	private bool Initialize()
	{
		// When the player is not in a club, a message tells them so, and closing it moves the club
		// state to Search and readjusts the scene.
		if(clubMgr.isJoin == false)
		{			
			MessageBoxUI.Open(MsgType.Ok, 970167, (id) => {
				clubMgr.OnStatus(ClubSceneState.Search);
				scene.AdjustScene();
			}, NotiType.Notification);

			return false;
		}

		loadDataCount = 0;

		// Without a club server connection it only starts connecting and returns false. The load
		// count has already been reset, so a later Refresh waits for fresh data.
		if(false == netMgr.IsConnected(SERVER_TYPE.CSERVER))
		{			
			ClubInterface.OnConnectCServer();
			return false;
		}
		
		ClubInterface.OnConnectComplete();
		
		return true;
	}
	
	public void Refresh()
	{
		if(loadDataCount < loadCompleteCount)
			return;

		// 메인 UI 초기화
		if(null != subSceneUI)
		{
			// The first complete load shows the UI and opens the Info tab; after that, each
			// Refresh only refreshes the UI.
			if(isApply == false)
			{
				isApply = true;
				UIUtil.SetActive(subSceneUI, true);
				OnChangeTap((int)Tap.Info);
			}
			else
			{
				subSceneUI.Refresh();
			}
		}
	}

	private void OnChangeTap(int type)
	{
		// Tap values other than Info and Member, including None and Max, are ignored.
		switch((ClubMainScene.Tap)type)
		{
		case Tap.Info:
			subSceneUI.ApplyMyInfoUI(clubMgr);

			break;

		case Tap.Member:
				subSceneUI.ApplyMemberUI();
			break;
		}
	}


	private void OnClickShop()
	{
		var setInfo = new ClubShopPopupUI.SetInfo();
		setInfo.openCategory = GoodsCategory.Club;
		setInfo.subCategory	 = 0;

		ClubShopPopupUI.Open(setInfo);
	}

	private void OnClickMembers()
	{
	}

	private void OnRequestBuffList()
	{
		// The popup opens on the buff tab with all buffs shown; the buff list request below is
		// sent whether or not the popup opened.
		ClubBuffBoxUI popupUI = ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Function);
		if(popupUI != null)
		{
			popupUI.onClickMove = OnClickMove;
			popupUI.onClickEquip = OnClickBuffEquip;
			popupUI.onClickBuy = OnClickBuffBuy;
			popupUI.onChangeTap = OnClickChangeTap;
			popupUI.onExpire = OnBuffList;
		}

		OnBuffList();
	}

	private void OnBuffList()
	{
		ClubInterface.OnClubBuffList();
	}

	private void OnClickBuffEquip(int uID, int slotIdx)
	{
		byte clubLevel 			= clubMgr.userClub.clubBase.level;
		byte memberAuthLevel 	= (byte)clubMgr.myMemberInfo.authLevel;

		// Sends the club level, the member's auth level and the slot as bytes, together with uID
		// and a fixed 1.
		sceneProtocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(clubLevel, memberAuthLevel, (byte)slotIdx, uID, 1);
	}

	private void OnClickBuffBuy(GoodsData goods)
	{
		ClubMemberLevel memberAuthLevel = clubMgr.myMemberInfo.authLevel;

		sceneProtocol.OnSend_R_CLUB_BUFF_SHOP_BUY (goods, memberAuthLevel);
	}

	private void OnClickChangeTap(ClubBuffBoxUI.Tap tap)
	{
		switch (tap)
		{
		case ClubBuffBoxUI.Tap.Buff:
			ClubBuffBoxUI.Refresh ();
			break;
		case ClubBuffBoxUI.Tap.Shop:
			sceneProtocol.OnSend_R_CLUB_BUFF_SHOP_INFO ();
			break;
		}
	}
	
	private void OnClickMove(int sceneNo, int subSceneNo)
	{
		AppMove.Action(sceneNo, subSceneNo);
	}	
	

	private void OnMemberControll(ClubMemberControllMenuType menuType, int userKey)
	{
		// An unknown user key makes the action do nothing.
		Club.User user = clubMgr.members.Find(userKey);
		
		if(null != user)
		{
			switch(menuType)
			{
			case ClubMemberControllMenuType.Detail:
				sceneProtocol.OnSend_R_CLUB_MEMBER_INFO(user.userKey);
				break;

			case ClubMemberControllMenuType.LineupView:
				Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(user.userKey, (byte)user.divisionNo);
				break;

			case ClubMemberControllMenuType.Withdraw:
				{
					// Stored in a field because the confirm callback OnMsgWithdraw receives only
					// the button id.
					withdrawUserKey = user.userKey;
					
					dgMsgInvoke evtSelected = OnMsgWithdraw;
					
					string msg = Manage.Utility.GetStringFormat(970332, user.userName);
					
					float cp_point = ClubDefineTBL.GetData(ClubDefine.DailyKick_CP);
					// The cost line is added only when DailyKick_CP is above zero.
					if(0.0f < cp_point)
					{
						msg += Manage.Utility.GetStringFormat(970261, cp_point);
					}
					
					MessageBoxUI.Open(MsgType.OkCancel,
					                  msg, 
					                  evtSelected,
					                  NotiType.Question);
				}
				break;

			case ClubMemberControllMenuType.ModifyAuth:
				{
					var setInfo = new ClubMemberAuthBoxUI.SetInfo();
					setInfo.user = user;

					ClubMemberAuthBoxUI.Open(setInfo);
				}
				break;

			case ClubMemberControllMenuType.FriendRequest:
				Net.GProtocol.OnSend_R_FRIEND_REQUEST(user.userName);
				break;

			case ClubMemberControllMenuType.FriendVersus:
				Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(user.userKey, user.userName);
				break;
			}
		}
	}

	private void OnClickSetup()
	{
		var setInfo = new ClubCreateBoxUI.SetInfo();
		setInfo.myClub = clubMgr.clubBase;
		setInfo.myAuthLevel = clubMgr.myMemberInfo.authLevel;
		setInfo.clubBase = clubMgr.clubBase.Clone();
		setInfo.state = ClubCreateBoxUI.State.SetupMain;
		
		ClubCreateBoxUI.Open(setInfo);
	}

	private void OnMsgWithdraw(MsgID id)
	{
		// Only the Ok button expels the member; cancelling leaves withdrawUserKey set until the
		// next withdraw choice overwrites it.
		if(id == MsgID.Ok)
		{
			ClubInterface.OnClubMemberExpel(withdrawUserKey);
		}
	}
}
