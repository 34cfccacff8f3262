/*
 * Shows experience growth after a match. It splits the reward's addExpList into pitchers and
 * batters by position and passes each subset, with the click callback, to its own
 * MatchPlayerGrowthListUI. Init writes the static labels and initializes both lists, and Clear
 * clears them before the base class. An event multiplier badge is shown only when eventExpRate is
 * positive.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchResultGrowthUI : UIBase
{
    [SerializeField] private Unit.StringUIs stringUIs;

    [SerializeField] private MatchPlayerGrowthListUI uiPitchers;
    [SerializeField] private MatchPlayerGrowthListUI uiBatters;

    [SerializeField] private GameObject goEvent;
    [SerializeField] private UILabel label_Event;

    public override void Init()
    {
        base.Init();

        StaticUIs();

        if (null != uiPitchers) { uiPitchers.Init(); }
        if (null != uiBatters) { uiBatters.Init(); }
    }
    public override void Clear()
    {
        if (null != uiPitchers) { uiPitchers.Clear(); }
        if (null != uiBatters) { uiBatters.Clear(); }

        base.Clear();
    }

    private void StaticUIs()
    {
        // Seven stringUIs slots are filled. Slots 1 and 4 share one text ID, and slots 2 and 5
        // share another.
        Unit.StringUIs.SetLabel(stringUIs, 0, 912101);
        Unit.StringUIs.SetLabel(stringUIs, 1, 912103);
        Unit.StringUIs.SetLabel(stringUIs, 2, 900208);
        Unit.StringUIs.SetLabel(stringUIs, 3, 912102);
        Unit.StringUIs.SetLabel(stringUIs, 4, 912103);
        Unit.StringUIs.SetLabel(stringUIs, 5, 900208);
        Unit.StringUIs.SetLabel(stringUIs, 6, 912100);
    }
    public void Apply(Match.GameReward reward, dgOnUIEventArg1 onClickGrow)
    {
        List<Match.GameReward.EXP> lstRoot = reward.addExpList;
        List<Match.GameReward.EXP> lstResult = null;

        // apply pitchers
        if (GetListExp(lstRoot, true, out lstResult))
        {
            // When no pitcher entry exists this call is skipped, so uiPitchers keeps whatever it
            // showed before. The batter branch works the same way.
            uiPitchers.Apply(lstResult, onClickGrow);
        }

        // apply batters
        if (GetListExp(lstRoot, false, out lstResult))
        {
            uiBatters.Apply(lstResult, onClickGrow);
        }

        // apply event
        SetEvent(reward.eventExpRate);
    }
    private void SetEvent(double eventRate)
    {
        // For example, a rate of 1.5 shows "X 1.5". A rate of 0 or less hides goEvent and leaves
        // the label text unchanged.
        bool isValid = (0 < eventRate);

        UIUtil.SetActive(goEvent, (0 < eventRate));
        if (isValid)
        {
            UIUtil.SetLabel(label_Event, string.Format("X {0}", eventRate), null);
        }
    }

    private bool GetListExp(
        List<Match.GameReward.EXP> lstRoot,
        bool isPitcher,
        out List<Match.GameReward.EXP> lstResult)
    {
        lstResult = new List<Match.GameReward.EXP>();

        foreach (Match.GameReward.EXP root in lstRoot)
        {
            // The same predicate decides both calls, so each entry lands in exactly one of the two
            // lists.
            if (isPitcher == Manage.Utility.IsPitcherPosition((PlayerPosition)root.position))
            {
                lstResult.Add(root);
            }
        }
        // lstResult is always a new list, empty when nothing matched, and the return value is true
        // only when at least one entry was added.
        return (0 < lstResult.Count);
    }
}
