/*
 * The lineup swap tab, which shows a destination player and a source player in two info boxes with
 * a stat comparison between them. Apply stores both players' unique IDs, using 0 for a missing
 * player, and refreshes the three panels. The cancel and detail buttons pass the stored ID to
 * onSelectCancel or onPlayerDetail, and skip the call while that ID is 0. Enter and Exit implement
 * IState by showing or hiding the tab.
 */
using UnityEngine;


//  팀 관리 - 라인업 교체 탭
public class RosterChangeStepUI : UIBase, IState
{
    public dgOnUIEventArg1      onSelectCancel;
    public dgOnUIEventArg1      onPlayerDetail;



    [SerializeField]
    private PlayerInfoBoxUI             uiDestInfoBox;
    [SerializeField]
    private PlayerInfoBoxUI             uiSrcInfoBox;
    [SerializeField]
    private TeamManagePlayerStatCompareUI     uiPlayerStatCompare;



    public dgOnUIEvent      onEnterEvent;


    // info box uids
    public int              currDestUID     { get; private set; }
    public int              currSrcUID      { get; private set; }



    public void         Apply(TeamManage.SetInfo setInfo)
    {
        PlayerBase      playerDest  = setInfo.destPlayer;
        PlayerBase      playerSrc   = setInfo.srcPlayer;

        // 0 stands for no player here. The click handlers only act on an ID above 0.
        currDestUID = (null == playerDest) ? 0 : playerDest.uniqueID;
        currSrcUID  = (null == playerSrc) ? 0 : playerSrc.uniqueID;

        SetDestInfoBoxUI(playerDest);
        SetSrcInfoBoxUI(playerSrc);
        // isPitcherType chooses pitcher or batter stats for the comparison. Either player may be
        // null at this point.
        SetPlayerStatCompaerUI(playerDest, playerSrc, setInfo.isPitcherType);
    }


    private void        SetDestInfoBoxUI(PlayerBase player)
    {
        if (null != uiDestInfoBox)
            uiDestInfoBox.Apply(player);
    }
    private void        SetSrcInfoBoxUI(PlayerBase player)
    {
        if (null != uiSrcInfoBox)
            uiSrcInfoBox.Apply(player);
    }
    private void        SetPlayerStatCompaerUI(PlayerBase destPlayer, PlayerBase srcPlayer, bool bPitcher)
    {
        if (null != uiPlayerStatCompare)
            uiPlayerStatCompare.Apply(destPlayer, srcPlayer, bPitcher);
    }


    public void     OnClickDestCancel()
    {
        // The sound plays on every click, even when no callback follows.
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        if (null != onSelectCancel)
            if (0 < currDestUID)
                onSelectCancel(currDestUID);
    }
    public void     OnClickSrcCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        if (null != onSelectCancel)
            if (0 < currSrcUID)
                onSelectCancel(currSrcUID);
    }
    public void     OnClickDestDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        if (null != onPlayerDetail)
            if (0 < currDestUID)
                onPlayerDetail(currDestUID);
    }
    public void     OnClickSrcDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
        if (null != onPlayerDetail)
            if (0 < currSrcUID)
                onPlayerDetail(currSrcUID);
    }


    public void     Enter()
    {
        // The tab is activated before onEnterEvent runs, so the handler sees it already shown.
        SetActive(true);

        if (null != onEnterEvent)
            onEnterEvent();
    }
    /// <summary>
    /// The state does no work on each update.
    /// </summary>
    public void     Execute()
    {
    }
    public void     Exit()
    {
        SetActive(false);
    }
}
