/*
 * Hosts three child panels of the occupation field screen: top bar, match info and bottom bar.
 * Init creates them from named resources into slots indexed by UIType. Apply connects the
 * children's click events to this object's handlers, which forward them to the public callbacks
 * the scene sets. Refresh fills the top bar from the occupy manager's week data, the match panel
 * from the given match, and the bottom bar from whichever club is the user's.
 */
using UnityEngine;

public class ClubOccupyFieldSceneUI : UIManager
{
    public enum UIType
    {
        TopBar = 0,
        Match,
        BottomBar,
        /// <summary>
        /// Max is the slot count passed to NewBases, so any new panel type must be declared before
        /// it.
        /// </summary>
        Max
    }

    public System.Action<int, int> onClickEnemy;
    public System.Action<int, int> onClickUserInfo;
    public System.Action<int, int> onClickLineup;
    public System.Action<ClubOccupyBuffData, bool> onClickBuff;
    public System.Action onEnterMatch;
    public System.Action<int> onClickNewMatch;

    public ClubOccupyFieldTopBarUI uiTopBar { get; private set; }
    public ClubOccupyFieldMatchInfoUI uiMatchInfo { get; private set; }
    public ClubOccupyFieldBottomBarUI uiBottomBar { get; private set; }

    ////////////////////////////////////////////////////////////////
    // base

    public override void Init()
    {
        // Slots are allocated before base.Init and before any Active call, which places panels
        // into them.
        NewBases((int)UIType.Max);
        base.Init();

        uiTopBar = Active<ClubOccupyFieldTopBarUI>((int)UIType.TopBar, new UIResc("TopBarUI"));
        uiMatchInfo = Active<ClubOccupyFieldMatchInfoUI>((int)UIType.Match, new UIResc("MatchInfoUI"));
        uiBottomBar = Active<ClubOccupyFieldBottomBarUI>((int)UIType.BottomBar, new UIResc("BottomBarUI"));
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Must run after Init, since it wires the panels created there; a panel that is missing is
    /// skipped.
    /// </summary>
    public void Apply()
    {
        if(null != uiMatchInfo)
        {
            uiMatchInfo.onClickEnemy = OnClickEnemy;
            uiMatchInfo.onClickInfo = OnClickInfo;
            uiMatchInfo.onClickLineup = OnClickLineup;
        }

        if(null != uiBottomBar)
        {
            uiBottomBar.onClickBuff = OnClickBuff;
            uiBottomBar.onClickEnterGame = OnEnterMatch;
            uiBottomBar.onClickNewMatch = OnNewMatch;
        }
    }

    public void Refresh(Club.OccupyMatch info)
    {
        SetTopBar();
        SetMatchInfo(info);
        // The bottom bar gets my side: the home club when IsHomeTeam is true, the away club
        // otherwise.
        SetBottomBar(info.IsHomeTeam() ? info.homeClub : info.awayClub);
    }

    private void SetTopBar()
    {
        if(null != uiTopBar)
        {
            int weeklyIdx = Singleton<ClubManager>.Inst.occupyMgr.weeklyIdx;
            int remainSec = Singleton<ClubManager>.Inst.occupyMgr.weeklyEndSec;
            // Title string ID 970646 is passed through, and remainSec starts the top bar's
            // countdown.
            uiTopBar.Apply(weeklyIdx, 970646, remainSec);
        }
    }

    private void SetMatchInfo(Club.OccupyMatch info)
    {
        if(null != uiMatchInfo)
        {
            uiMatchInfo.Apply(info);
        }
    }

    private void SetBottomBar(Club.OccupyMatchClub userClub)
    {
        if(null != uiBottomBar)
        {
            // The bottom bar receives the party's field index and the field's new-match time.
            uiBottomBar.Apply(userClub.party.fieldIdx, userClub.field.newMatchTime);
        }
    }
    
    ////////////////////////////////////////////////////////////////
    // click

    private void OnClickEnemy(int fieldIdx, int slotIdx)
    {
        if(null != onClickEnemy)
        {
            onClickEnemy.Invoke(fieldIdx, slotIdx);
        }
    }

    private void OnClickInfo(int fieldIdx, int slotIdx)
    {
        // Info clicks from the match panel surface as onClickUserInfo.
        if(null != onClickUserInfo)
        {
            onClickUserInfo.Invoke(fieldIdx, slotIdx);
        }
    }

    private void OnClickLineup(int userKey, int division)
    {
        if(null != onClickLineup)
        {
            onClickLineup.Invoke(userKey, division);
        }
    }

    private void OnClickBuff(ClubOccupyBuffData data, bool isActive)
    {
        if(null != onClickBuff)
        {
            onClickBuff.Invoke(data, isActive);
        }
    }

    private void OnEnterMatch()
    {
        if(null != onEnterMatch)
        {
            onEnterMatch.Invoke();
        }
    }

    private void OnNewMatch(int fieldIdx)
    {
        if(null != onClickNewMatch)
        {
            onClickNewMatch.Invoke(fieldIdx);
        }
    }
}
