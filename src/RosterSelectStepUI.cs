/*
 * The single player selection tab. Apply takes either the destination or the source player from
 * the set info and remembers its unique ID. It then fills the info box, the detail stat panel and
 * a stat comparison that has no second player. The button handlers forward the remembered ID to
 * the cancel, detail and recharter callbacks. Enter shows the tab and copies onRecharterEvent to
 * the detail stat panel.
 */
using UnityEngine;


//  팀 관리 - 선수 선택 배치 탭
//  라인업 설정 - 인벤 리스트 BoxCollider 타입
public class RosterSelectStepUI : UIBase, IState
{
    public dgOnUIEventArg1      onSelectCancel;
    public dgOnUIEventArg1      onPlayerDetail;



    [SerializeField]
    private PlayerInfoBoxUI             uiPlayerInfoBox;
    [SerializeField]
    private TeamManagePlayerStatCompareUI     uiPlayerStatCompareUI;
    [SerializeField]
    private PlayerDetailStateUI         uiPlayerDetailStat;



    public dgOnUIEvent      onEnterEvent;
    public dgOnUIEventArg1  onRecharterEvent;



    public int              currUID     { get; private set; }



    public void     Apply(TeamManage.SetInfo setInfo)
    {
        PlayerBase  player  = null;
        // isDestCard decides which side of the set info this tab shows.
        if (true == setInfo.isDestCard)
            player  = setInfo.destPlayer;
        else
            player  = setInfo.srcPlayer;

        // 0 means no player. Cancel and detail ignore clicks while it is 0.
        currUID = (null == player) ? 0 : player.uniqueID;

        SetPlayerInfoBoxUI(player);
        SetPlayerDetailStatUI(player);
        // Pitcher stats are compared only when the lineup type is Pitcher. Every other lineup type
        // compares batter stats.
        SetPlayerStatCompareUI(player, TeamManage.Roster.LineupType.Pitcher == setInfo.lineupType);
    }


    private void    SetPlayerInfoBoxUI(PlayerBase player)
    {
        if (null != uiPlayerInfoBox)
            uiPlayerInfoBox.Apply(player);
    }
    private void    SetPlayerDetailStatUI(PlayerBase player)
    {
        if (null != uiPlayerDetailStat)
            uiPlayerDetailStat.Apply(player, true, true);
    }
    private void    SetPlayerStatCompareUI(PlayerBase player, bool bPitcher)
    {
        if (null != uiPlayerStatCompareUI)
            uiPlayerStatCompareUI.Apply(player, null, bPitcher);
    }


    public void     OnClickSelectCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        if (null != onSelectCancel)
            if (0 < currUID)
                onSelectCancel(currUID);
    }
    public void     OnClickDetailInfo()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        if (null != onPlayerDetail)
            if (0 < currUID)
                onPlayerDetail(currUID);
    }


    public void     OnClickPlayerRecharter()
    {
        // Unlike cancel and detail, this plays no sound and fires even when currUID is 0.
        if (null != onRecharterEvent)
            onRecharterEvent(currUID);
    }


    public void     Enter()
    {
        SetActive(true);

        // The panel receives the delegate held at this moment. Assigning onRecharterEvent after
        // Enter does not reach the panel until the next Enter.
        if (null != uiPlayerDetailStat)
            uiPlayerDetailStat.onRecharterEvent = onRecharterEvent;

        if (null != onEnterEvent)
            onEnterEvent();
    }
    public void     Execute()
    {
    }
    public void     Exit()
    {
        SetActive(false);
    }
}
