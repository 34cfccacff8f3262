/*
 * Holds the client's club state as a singleton. Initialize builds the user club, attendance,
 * community, missions, search, waiting users, main info and the occupation manager; Destroy clears
 * most of them and drops them. The shorthand properties reach into userClub and its clubBase and
 * yield null when either is missing. Leaving a club clears the held data but keeps the objects.
 * ConnectCServer starts the club server connection and registers the receive handler.
 */
using UnityEngine;
using Club;


public class ClubManager : Singleton<ClubManager> 
{
	public ClubSceneState	sceneState { get; private set; }

	public ConnectState		connectState { get; private set; }	// 서버 접속 상태
	
	// Main
	public Club.ClubUnit	userClub { get; private set; }		// 유저 정보
	public Club.DailyCheck	dailyCheck { get; private set; }	// 출석정보
	
	// Sub
	public Club.Community	community { get; private set; }		// 커뮤니티

	// Mission
	public Club.Mission		mission { get; private set; }		// 미션

    // 클럽 검색
    public Club.SearchInfo searchInfo { get; private set; }

    // 클럽 대기자
    public Club.Users waitingUsers { get; private set; }

    // 메인 씬 정보 ( 활성화된 건물 정보 갱신 시간 )
    public Club.MainInfo mainInfo { get; private set; }

	// 클럽 선전 매니저
	public Club.OccupyManager occupyMgr { get; private set; }

	public Club.User myMemberInfo { get; set; }		// 클럼멤버 내정보.

	public bool isExpel { get; set; }				// 강퇴

	public int joinRecvCount { get; set; } 		// 가입 요청 일수
    
    /// <summary>
    /// Each shorthand returns null when userClub is absent (or clubBase, for the emblem), so
    /// callers need to check for null.
    /// </summary>
    public ClubBase clubBase { get { return userClub == null ? null : userClub.clubBase; } }
    public Buffs buffs { get { return userClub == null ? null : userClub.buffs; } }
    public Emblem clubEmblem { get { return clubBase == null ? null : clubBase.emblem; } }
    public Users members { get { return userClub == null ? null : userClub.members; } }
    public Users online { get { return userClub == null ? null : userClub.online; } }	

    /// <summary>
    /// False when no club base is loaded.
    /// </summary>
    public bool isJoin { get { return clubBase == null == true ? false : clubBase.isJoin; } }

	/// <summary>
	/// Must run before any other member is used; until then these properties are null.
	/// </summary>
	public void Initialize()
	{
		connectState = ConnectState.None;
		userClub = new ClubUnit(null);
		myMemberInfo = new User();
		dailyCheck = new DailyCheck();
		community = new Community();
		mission = new Mission();
        searchInfo = new SearchInfo();
        waitingUsers = new Users(0);
        mainInfo = new MainInfo();
        // mainInfo needs its own Initialize call after construction.
        mainInfo.Initialize();
		occupyMgr = new OccupyManager();
	}

	public void Destroy()
	{
		userClub.Clear();
		userClub = null;

		dailyCheck.Clear();
		dailyCheck = null;

		community.Clear();
		community = null;

		mission.Clear();
		mission = null;

        mainInfo.Destroy();
        mainInfo = null;

		occupyMgr.Clear();
		occupyMgr = null;
	}

	// 나가기, 클럽 강퇴, 동의
	public void CleanUp()
	{
	}

	// 상태
	public void OnStatus(ClubSceneState _state)
	{
		sceneState = _state;
	}

	// 접속 상태
	public void OnConnectStatus(ConnectState _state)
	{
		connectState = _state;
	}

	// 강퇴
	public void OnExpelClub(bool bExile)
	{
		isExpel = bExile;
	}

	public bool OnLeaveClub()
	{
		userClub.Clear();
		dailyCheck.Clear();
		community.Clear();
		mission.Clear();
		// buffs is read through userClub after userClub.Clear has already run.
		buffs.Clear();
		return true;
	}

	// 서버 접속
	public void ConnectCServer(NetworkCallBack.OnConnectResult resCallback, NetworkCallBack.OnRecvMessageCx recvCallback)
	{
		NetworkManager.Inst.ConnectToServerEx(resCallback, SERVER_TYPE.CSERVER);
		// The receive callback is registered right after the connect request is issued.
		NetworkManager.Inst.CallBackRecvCx(recvCallback);
	}
}
