/*
 * Match-start screen with six static labels, the week number, the stadium name, a countdown timer
 * and two team panels. Init sets the labels and the timer before base.Init. Apply reads everything
 * from the TurnVersusManager singleton, and RefreshTime passes the seconds to the timer.
 */
using UnityEngine;

public class TurnVersusStartUI : UIBase
{
    #region SERIALIZED_FIELD
    [SerializeField] private UILabel[] label;
    [SerializeField] private UILabel label_weekly;
    [SerializeField] private UILabel label_StadiumInfo;

    [SerializeField] private ControlTimerUI uiTimer;

    [SerializeField] private MatchStartTeamInfo[] TeamInfo;
    #endregion

    #region INHERITED_PROPERTY
    public override void Init()
    {
        // The label array needs at least six entries.
        UIUtil.SetLabel(label[0], 915023);
        UIUtil.SetLabel(label[1], 915024);
        UIUtil.SetLabel(label[2], 912037);
        UIUtil.SetLabel(label[3], 915026);
        UIUtil.SetLabel(label[4], 915027);
        UIUtil.SetLabel(label[5], 915028);

        if (uiTimer != null)
            uiTimer.Init();

        base.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    void Start()
    {
    }

    public void Apply()
    {
        UIUtil.SetLabel(label_weekly, Manage.Utility.GetStringFormat(915030, Singleton<TurnVersusManager>.Inst.weeklyNo));
        UIUtil.SetLabel(label_StadiumInfo, Manage.Utility.GetStadiumName(Singleton<TurnVersusManager>.Inst.matchDataMgr.setInfo.stadiumID));
        TurnVersus.MatchInfo matchInfo = Singleton<TurnVersusManager>.Inst.GetMatchInfo((uint)Singleton<TurnVersusManager>.Inst.matchDataMgr.gameNo);

        // Panel 0 shows the away team and panel 1 the home team, so the array needs both entries.
        TeamInfo[0].Apply(Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.awayTeam);
        TeamInfo[1].Apply(Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.homeTeam);
    }

    public void RefreshTime(float time)
    {
        // Called each frame by TurnVersusStart.Execute with the remaining seconds, which can go
        // below zero.
        uiTimer.Apply(time);
    }

}
