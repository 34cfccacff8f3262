/// <summary>
/// Drives the club occupation field sub-scene. Enter opens and wires the scene UI, keeps it hidden,
/// and requests party match info for my club's stadium; Refresh then shows the UI and fills it from
/// the occupy manager's matchInfo. An enemy click only records a field and slot. Entering the match
/// later resolves that pick against the opposing club's party and sends a start request, or shows a
/// message when nothing resolves. Other clicks send blind-off, lineup, buff or new-match requests
/// keyed on the current stadium.
/// </summary>
public class ClubOccupyFieldScene : ClubSubScene
{
    public ClubOccupyFieldScene(ClubScene root) : base(root, Type.OccupyField, false, true)
    {
    }

    public ClubOccupyFieldSceneUI subSceneUI { get; private set; }

    /// <summary>
    /// Field and slot of the last enemy picked; both reset to 0 on Enter, so entering a match
    /// without a pick looks up field 0, slot 0.
    /// </summary>
    private int selEnemyFieldIdx = 0;
    private int selEnemySlotIdx = 0;

    private Club.OccupyManager occupyMgr { get { return Singleton<ClubManager>.Inst.occupyMgr; } }
    /// <summary>
    /// Re-read from the manager on every call, so each request uses the stadium currently stored
    /// for my club.
    /// </summary>
    private int selStadiumID { get { return occupyMgr.myClub.stadiumID; } }

    ////////////////////////////////////////////////////////////////
    // base

    public override void Enter()
    {
        base.Enter();

        selEnemyFieldIdx = 0;
        selEnemySlotIdx = 0;

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970600));

        subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyFieldSceneUI>(ClubSceneUI.UIType.OccupyField);
        subSceneUI.Apply();
        subSceneUI.onClickEnemy = OnClickEnemy;
        subSceneUI.onClickUserInfo = OnClickInfo;
        subSceneUI.onClickLineup = OnClickLineup;
        subSceneUI.onClickBuff = OnClickBuff;
        subSceneUI.onEnterMatch = OnEnterMatch;
        subSceneUI.onClickNewMatch = OnNewMatch;
        
        // The UI stays hidden until Refresh makes it visible.
        UIUtil.SetActive(subSceneUI, false);

        Initialize();
    }

    public override void Exit()
    {
        // The reference is dropped first, and Refresh checks it for null, so a Refresh after Exit
        // does nothing.
        subSceneUI = null;

        if(null != sceneUI)
        {
            sceneUI.InactiveClubSceneUI<ClubOccupyFieldSceneUI>(ClubSceneUI.UIType.OccupyField);
        }
        
        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    private bool Initialize()
    {
        // 데이터를 받아 매치 씬을 갱신한다
        sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(selStadiumID);

        return true;
    }

    public void Refresh()
    {
        if(null != subSceneUI)
        {
            UIUtil.SetActive(subSceneUI, true);
            // Match data is taken from the manager, not passed in by the caller.
            subSceneUI.Refresh(occupyMgr.matchInfo);
        }
    }

    ////////////////////////////////////////////////////////////////
    // click event

    private void OnClickEnemy(int fieldIdx, int slotIdx)
    {
        selEnemyFieldIdx = fieldIdx;
        selEnemySlotIdx = slotIdx;
    }

    private void OnClickInfo(int fieldIdx, int slotIdx)
    {
        // Sends the blind-off request for the chosen field and slot in the current stadium.
        sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(selStadiumID, fieldIdx, slotIdx);
    }

    private void OnClickLineup(int userKey, int division)
    {
        // Division is narrowed to a byte for the lineup request, so values outside 0 to 255 wrap
        // around.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(userKey, (byte)division);
    }
    
    private void OnClickBuff(ClubOccupyBuffData data, bool isActive)
    {
        // The buff type enum is cast to int as the key for the manager's selected-buff state.
        occupyMgr.SetSelectBuff((int)data.type, isActive);
    }

    ////////////////////////////////////////////////////////////////
    // game start, new match

    private void OnEnterMatch()
    {
        // Whether my club is home decides which side GetEnemyTeam treats as the enemy.
        bool isHomeTeam = occupyMgr.matchInfo.homeClub.isMyClub;
        Club.OccupyUser user = null;
        Club.ClubBase clubBase = null;
        GetEnemyTeam(isHomeTeam, ref user, ref clubBase);

        // If either lookup comes back null, no request is sent and message 970687 is shown
        // instead.
        if(null != user && null != clubBase)
        {
            // The request combines the enemy user's own fields with the division and name of its
            // club from clubBase.
            sceneProtocol.OnSend_R_CLUB_OCCUPY_MATCH_START(selStadiumID, selEnemySlotIdx, user.userKey, user.divisionNo, user.clubKey, clubBase.division, user.userName, clubBase.clubName);
        }
        else
        {
            MessageUI.Active(970687);
        }
    }
    
    /// <summary>
    /// With my club at home, the away party is searched, otherwise the home party; the club base
    /// comes from that same side.
    /// </summary>
    private void GetEnemyTeam(bool isHomeTeam, ref Club.OccupyUser user, ref Club.ClubBase clubBase)
    {
        if(isHomeTeam)
        {
            user = occupyMgr.matchInfo.awayClub.party.At(selEnemyFieldIdx, selEnemySlotIdx);
            clubBase = occupyMgr.matchInfo.awayClub.clubBase;
        }
        else
        {
            user = occupyMgr.matchInfo.homeClub.party.At(selEnemyFieldIdx, selEnemySlotIdx);
            clubBase = occupyMgr.matchInfo.homeClub.clubBase;
        }
    }
    
    private void OnNewMatch(int fieldIdx)
    {
        sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(selStadiumID, fieldIdx);
    }
}
