/*
 * Holds the scout panel's two views, a send list and a report of scouted players, and swaps
 * between them in step with ScoutManager's scene state. Init finds both groups as existing
 * children and wires their clicks through to delegates that the owning scene sets. Each click
 * plays a sound before it is forwarded. The timer and info setters forward values from the scene
 * to whichever box owns the labels.
 */
using UnityEngine;

public class PlayerRecruitScoutSceneUI : UIManager
{
    public enum UI
    {
        /// <summary>
        /// Slot indices for the two child groups. Max sizes the slot table in Init.
        /// </summary>
        ScoutSendGroup = 0,
        ScoutReportGroup,

        Max,
    }

    //////////////////////////////////////////////////////////////////////////
    // 프로퍼티
    public ScoutSendBoxUI uiScoutSendBox { get; private set; }
    public ScoutPlayerBoxUI uiScoutPlayerBox { get; private set; }


    // 이벤트
    public dgOnClickScouter onClickScout { get; set; }
    public dgOnClickRecruit onClickRecruit { get; set; }
    public dgOnClickEvent onClickBack { get; set; }

    public dgOnUIEvent onClickRefreshReport { get; set; }


    //////////////////////////////////////////////////////////////////////////
    // 참조 변수
    private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }


    //////////////////////////////////////////////////////////////////////////
    // 메소드

    public override void Init()
    {
        // The slot table must be sized before base.Init and before the two Active calls fill slots
        // 0 and 1.
        NewBases((int)UI.Max);
        base.Init();

        // find: true takes the group from the panel's existing hierarchy by name instead of
        // loading a new resource.
        uiScoutSendBox = Active<ScoutSendBoxUI>((int)UI.ScoutSendGroup, new UIResc("ScoutMainGroup"), find: true);
        if (uiScoutSendBox != null)
        {
            uiScoutSendBox.SetActive(true);
            uiScoutSendBox.onClickScout = OnClickScout;
        }

        uiScoutPlayerBox = Active<ScoutPlayerBoxUI>((int)UI.ScoutReportGroup, new UIResc("ScoutReportGroup"), find: true);
        if (uiScoutPlayerBox != null)
        {
            uiScoutPlayerBox.SetActive(false);
            uiScoutPlayerBox.onClickRecruit = OnClickRecruit;
        }

        InitScouterDefaultInfo();

        // The list gets live scouter data only if server info has already arrived. Otherwise it
        // shows table defaults until the scene's refresh runs.
        if (scoutMgr.isLoaded_ScoutPacket)
        {
            uiScoutSendBox.Refresh();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        // base.Shuts runs and the cancel sound plays in every state, but only REPORT is handled
        // here by returning to the send view. Every other state returns false.
        base.Shuts();

        AppSound.PlayUISound(UIEffectSound.Cancel);
        switch(scoutMgr.sceneState)
        {
            case SCOUT_STATE.eSTS_SCOUT_REPORT:
            {
                ChangeScoutSceneState(SCOUT_STATE.eSTS_SCOUT_SEND);
                uiScoutSendBox.Refresh();
                return true;
            }
        }

        return false;
    }

    public void OnClickBack()
    {
        if (onClickBack != null)
        {
            onClickBack();
        }
    }

    public void ChangeScoutSceneState(SCOUT_STATE state)
    {
        // The manager's state is updated for any value passed in, but only SEND and REPORT change
        // which box is visible.
        scoutMgr.OnStatus(state);
        switch(state)
        {
            case SCOUT_STATE.eSTS_SCOUT_SEND:
            {
                uiScoutPlayerBox.SetActive(false);
                uiScoutSendBox.SetActive(true);
            }
            break;
            case SCOUT_STATE.eSTS_SCOUT_REPORT:
            {
                uiScoutSendBox.SetActive(false);
                uiScoutPlayerBox.SetActive(true);
            }
            break;
        }
    }

    public void InitScouterDefaultInfo()
    {
        uiScoutSendBox.ApplyDefault();
    }

    public void SetScouterTimeInfo(byte scoutKind, int nTimer)
    {
        // Values of zero or below are dropped, so a finished scouter keeps the last positive time
        // it displayed.
        if (0 < nTimer)
        {
            uiScoutSendBox.SetScouterTimeInfo(scoutKind, nTimer);
        }
    }

    public void RefreshFreeTimeInfo(byte scoutKind, int nTimer)
    {
        uiScoutSendBox.RefrechFreeTimeInfo(scoutKind, nTimer);
    }

    public void SetScouterTime_Player(int nTimer)
    {
        uiScoutPlayerBox.SetScouterTime_Player(nTimer);
    }

    public void InitPlayerInfo(Scouter scouter)
    {
        uiScoutPlayerBox.Apply(scouter);
    }

    //////////////////////////////////////////////////////////////////////////
    private void OnClickScout(byte scoutKind)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(onClickScout != null)
        {
            onClickScout(scoutKind);
        }
    }

    private void OnClickRecruit(byte playerIndex)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickRecruit != null)
        {
            onClickRecruit(playerIndex);
        }
    }

    public void OnClickRefreshReport()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(onClickRefreshReport != null)
        {
            onClickRefreshReport();
        }
    }
}
