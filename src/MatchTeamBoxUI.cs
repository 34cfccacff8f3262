/*
 * Shows a popup that lists the matches of one season round, with one pooled MatchTeamBoxItemUI row
 * per match. Open activates the UI and passes the list to Apply. Apply sets the round count and a
 * title that depends on pennant race versus postseason, rebuilds the rows, and sets the schedule
 * labels from the first match's end state. Closing by button or by back input only plays a sound
 * and deactivates the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using Season;
/**
*  @brief      Season Matchbox UI
 */
public class MatchTeamBoxUI : UIBase
{
    private enum LABEL
    {
        scheduleInfo        = 0,
        processPennantRace  = 1,
        scoreData           = 2,
        processTitle        = 3,
        scheduleTitle       = 4,
        okBtnGuide          = 5,
    }

    [SerializeField]
    private UILabel[]       label;
    [SerializeField]
    private UILabel         label_count;
    [SerializeField]
    private UILabel         label_title;
    [SerializeField]
    private UIScrollView    scrool;
    [SerializeField]
    private UIGrid          grid;
    [SerializeField]
    private GameObjectPool  pool;
    
    public static void   Open(List<MatchInfo> matchinfo)
    {
        // Apply runs only when the activation call returned a UI.
        MatchTeamBoxUI ui = MainUI.ActiveUI<MatchTeamBoxUI>(UI.MatchTeamBox, 
                                    new UIResc("Season/SeasonProgressBoxUI/MatchTeamBoxUI"), true, false);
        if (null != ui)
        {
            ui.Apply(matchinfo);
        }
    }

    /// <summary>
    /// Fixed label texts are set once on wake; scheduleInfo and scheduleTitle are left to
    /// SetTopBarInfoBySchedule.
    /// </summary>
    private void Awake()
    {
        UIUtil.SetLabel(label[(int)LABEL.processPennantRace], 925804);
        UIUtil.SetLabel(label[(int)LABEL.scoreData], 911512);
        UIUtil.SetLabel(label[(int)LABEL.processTitle], 925804);
        UIUtil.SetLabel(label[(int)LABEL.okBtnGuide], 900081);
    }

    //-------------------------------------------------------------------------------------------------
    //! @brief  Init
    public override void    Init()
    {
        base.Init();
    }
    public override void    Clear() 
    {
        base.Clear();
    }

    //! @brief  뒤로가기 버튼(BTN_SYSTEM_BACK) 입력을 처리한다.
    //! @remarks    리턴값이 true인 경우 입력이 현재 UI에서 처리된 것이므로, 더이상 다른 처리를 수행하지 않는다.
    public override bool    Shuts()
    {
        // Returning true marks the back input as handled here once the popup has been closed.
        OnClick_Close();
        return true;
    }

    //-------------------------------------------------------------------------------------------------
    //! @brief  Apply
    public void     Apply(List<MatchInfo> matchinfo)
    {
        // Only the first match supplies the round number shown here and, further down, the end
        // state, so the list must not be empty.
        UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat
             (911021/*{0}경기*/, matchinfo[0].roundNumber));

        // if match is regular schedule .
        if(Singleton<SeasonManager>.Inst.isPennantRace)
        {
            UIUtil.SetLabel(label_title, 900422);
        }
        else
        {
            string title = string.Empty;
            // Under Config.isMLB the series name depends on the user team's league and is used
            // directly as text; otherwise the returned ID is looked up as a string.
            if(Config.isMLB)
            {
                title = Season.App.Utility.GetPostSeasonSeriseTypeNameID(
                        Singleton<SeasonManager>.Inst.seriesType, Singleton<SeasonManager>.Inst.userTeam.league);
            }
            else
            {
                title = Manage.Utility.GetString(Season.App.Utility.GetPostSeasonSeriseTypeNameID(
                        Singleton<SeasonManager>.Inst.seriesType, false));
            }
            UIUtil.SetLabel(label_title , title);
        }

        // Rows from the previous Apply go back to the pool before new ones are added, so repeated
        // calls do not stack rows.
        pool.Remove(grid.gameObject);
        for (int i = 0; i < matchinfo.Count; ++i )
        {
            GameObject go = pool.AddChild(grid.gameObject);
            go.GetComponent<MatchTeamBoxItemUI>().Apply(matchinfo[i]);
        }

        SetTopBarInfoBySchedule(matchinfo[0].isMatchEnd);

        // Scroll reset and grid reposition come after all rows exist, so the layout covers the
        // rows just added.
        scrool.ResetPosition();
        grid.Reposition();
    }

    private void SetTopBarInfoBySchedule(bool isMatchEnd)
    {
        // Both top-bar labels get the same string ID, chosen by whether the first match has ended.
        int stringID = 0;
        if(isMatchEnd)
        {
            // comfirm play result
            stringID = 910010;
        }
        else
        {
            // proceed match, you can't watch matchlist
            stringID = 912037;
        }

        UIUtil.SetLabel(label[(int)LABEL.scheduleInfo], stringID);
        UIUtil.SetLabel(label[(int)LABEL.scheduleTitle], stringID);
    }

    //-------------------------------------------------------------------------------------------------
    public void     OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // deactivate this ui
        SetActive(false);
    }
}
