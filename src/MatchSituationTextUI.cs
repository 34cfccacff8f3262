/*
 * Builds the scrollable match summary as a grid of pooled item rows, one section per record type.
 * Apply empties the grid and merges both teams' pitcher records into a strikeout section. It then
 * adds sections for home runs, triples, doubles, errors, stolen bases, pickoffs and double plays,
 * in that order. Each non-empty section is a header item, rows of up to three entries, and a blank
 * spacer. Init must run before Apply, since it creates the pool when none is serialized.
 */
using UnityEngine;
using Match;

using System;
using System.Collections.Generic;

/// <summary>
/// 경기결과 요약
/// </summary>
public class MatchSituationTextUI : UIBase
{
    [SerializeField]
    UIGrid grid;

    [SerializeField]
    UIScrollView sv;

    [SerializeField]
    GameObjectPool goPool;

    /// <summary>
    /// Set by the parent record panel; invoked with Record.View when this panel's button is
    /// pressed.
    /// </summary>
    public Action<MatchSituationRecordUI.Record> onClickButton { get; set; }

    #region Init, Clear
    public override void Init()
    {
        base.Init();

        if (null == goPool)
        {
            GameObject prefab = UIManager.LoadOBJ(new UIResc("Match/MatchSituationTextItem"));
            // A pool made here uses the MatchSituationTextItem prefab loaded through UIManager and
            // is capped at 10 items.
            goPool = GameObjectPool.MakeComponent(
                    gameObject,
                    prefab: prefab, 
                    maxCapacity : 10, 
                    capacity : 10);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region MatchSituationTextUI - Logic
    public void Apply(GameSituation gameSituation, TeamRecord teamRec, TeamRecord otherRec)
    {
        // Clears the previous summary so that repeated Apply calls do not stack sections.
        ClearPool();

        List<PitcherRecord> list = new List<PitcherRecord>();
        // Filled by ref with the records of both teams; it stays empty when teamRec is null.
        GetComboTeamRecordList(teamRec, otherRec, ref list);

        // Sections appear in call order, so reordering these calls reorders the summary.
        SetList(PitcherRecord.Type.PStrikeOut, list);

        SetList(GameSituationType.HR, gameSituation);
        SetList(GameSituationType.HIT_3B, gameSituation);
        SetList(GameSituationType.HIT_2B, gameSituation);

        SetList(GameSituationType.E, gameSituation);
        SetList(GameSituationType.SB, gameSituation);
        SetList(GameSituationType.PKO, gameSituation);
        SetList(GameSituationType.GDP, gameSituation);
    }

    public void RefreshSort()
    {
        grid.Reposition();
        sv.ResetPosition();
    }
    #endregion

    #region MatchSituationTextUI - Method
    void ClearPool()
    {
        // Repositions only when the pool reports that it removed something from the grid.
        if (true == goPool.Remove(grid.gameObject))
        {
            grid.Reposition();
        }
    }

    void SetList(GameSituationType type, GameSituation situation)
    {
        if (null == situation)
        {
            return;
        }

        List<GameSituationInfo> list = new List<GameSituationInfo>();
        GetListByType(type, situation, ref list);

        // A type with no matching record adds nothing, not even a header.
        if (list.Count < 1)
        {
            return;
        }

        GameObject go = goPool.AddChild(grid.gameObject);
        MatchSituationTextItemUI comp;
        if (null != go)
        {            
            comp = go.GetComponent<MatchSituationTextItemUI>();
            if (null != comp)
            {
                comp.Apply(GetRecordName(type));
            }
        }
        // Header, entry rows and spacer are added in this order. Each is followed by a grid
        // reposition so the next item is placed below, and the scroll view is reset once at the
        // end.
        grid.Reposition();

        SetNameListItem(list);
        
        GameObject space = goPool.AddChild(grid.gameObject);
        if (null != space)
        {
            MatchSituationTextItemUI comp_space = space.GetComponent<MatchSituationTextItemUI>();
            if (null != comp_space)
            {
                comp_space.Apply(string.Empty);
            }
        }
        grid.Reposition();       
        
        sv.ResetPosition();
    }

    void SetNameListItem(List<GameSituationInfo> lst)
    {
        int i = 0;
        // i is the next unread entry and advances by three per filled row, while j only bounds the
        // loop. For 7 entries the rows get indices 0-2, 3-5 and 6, then i is 7 and the loop
        // breaks. If an item or its component is missing, i does not advance and the next
        // iteration retries the same entries.
        for (int j = 0; j < lst.Count; j++)
        {
            if (lst.Count <= i)
            {
                break;
            }
            
            GameObject go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                MatchSituationTextItemUI comp = go.GetComponent<MatchSituationTextItemUI>();
                if (null != comp)
                {
                    GameSituationInfo situationInfo_1 = (lst.Count > i) ? lst[i++] : null;
                    GameSituationInfo situationInfo_2 = (lst.Count > i) ? lst[i++] : null;
                    GameSituationInfo situationInfo_3 = (lst.Count > i) ? lst[i++] : null;
                    comp.Apply(situationInfo_1, situationInfo_2, situationInfo_3);
                }
            }
            grid.Reposition();
        }
    }

    /// <summary>
    /// Copies each situation record whose type matches, keeping their order; a count of zero or
    /// less adds nothing.
    /// </summary>
    void GetListByType(GameSituationType type, GameSituation situation, ref List<GameSituationInfo> lst)
    {
        if (situation.count <= 0)
        {
            return;
        }

        for (int i = 0; i < situation.count; ++i)
        {
            if (type != situation[i].situation)
                continue;

            lst.Add(situation[i]);
        }
    }

    string GetRecordName(GameSituationType type)
    {
        // Types without a case keep ID 0 and are looked up with it.
        int stringClientID = 0;
        switch (type)
        {
            case GameSituationType.SO: stringClientID = 900129; break;
            case GameSituationType.HR: stringClientID = 900106; break;
            case GameSituationType.HIT_3B: stringClientID = 900105; break;
            case GameSituationType.HIT_2B: stringClientID = 900104; break;
            case GameSituationType.E: stringClientID = 911303; break;
            case GameSituationType.SB: stringClientID = 900112; break;
            case GameSituationType.PKO: stringClientID = 911304; break;
            case GameSituationType.GDP: stringClientID = 911305; break;
        }

        return Manage.Utility.GetString(stringClientID);
    }

    void SetList(PitcherRecord.Type type, List<PitcherRecord> lst)
    {
        if (null == lst)
        {
            return;
        }
        
        List<PitcherRecord> tempLst = new List<PitcherRecord>();
        GetListByType(type, lst, ref tempLst);

        if (tempLst.Count < 1)
        {
            return;
        }

        GameObject go = goPool.AddChild(grid.gameObject);
        MatchSituationTextItemUI comp;
        if (null != go)
        {
            comp = go.GetComponent<MatchSituationTextItemUI>();
            if (null != comp)
            {
                comp.Apply(GetRecordName(type));
            }
        }
        grid.Reposition();

        SetNameListItem(type, tempLst);

        GameObject space = goPool.AddChild(grid.gameObject);
        if (null != space)
        {
            MatchSituationTextItemUI comp_space = space.GetComponent<MatchSituationTextItemUI>();
            if (null != comp_space)
            {
                comp_space.Apply(string.Empty);
            }
        }
        grid.Reposition();

        sv.ResetPosition();
    }

    void SetNameListItem(PitcherRecord.Type type, List<PitcherRecord> lst)
    {
        int i = 0;
        for (int j = 0; j < lst.Count; j++)
        {
            if (lst.Count <= i)
            {
                break;
            }

            GameObject go = goPool.AddChild(grid.gameObject);
            if (null != go)
            {
                MatchSituationTextItemUI comp = go.GetComponent<MatchSituationTextItemUI>();
                if (null != comp)
                {
                    PitcherRecord pitcherRecord_1 = (lst.Count > i) ? lst[i++] : null;
                    PitcherRecord pitcherRecord_2 = (lst.Count > i) ? lst[i++] : null;
                    PitcherRecord pitcherRecord_3 = (lst.Count > i) ? lst[i++] : null;
                    comp.Apply(type, pitcherRecord_1, pitcherRecord_2, pitcherRecord_3);
                }
            }
            grid.Reposition();
        }
    }

    void GetListByType(PitcherRecord.Type type, List<PitcherRecord> lst, ref List<PitcherRecord> outLst)
    {
        if (lst.Count < 1)
        {
            return;
        }

        // Sorts the caller's merged list in place before filtering, so the output follows the
        // CompareByPStrikeOut order.
        SortByType(type, lst);

        for (int i = 0; i < lst.Count; i++)
        {
            int recordCount = lst[i].GetRecord(type);
            // Pitchers with a zero count for this type are left out of the section.
            if (0 == recordCount)
            {
                continue;
            }

            outLst.Add(lst[i]);
        }
    }

    void SortByType(PitcherRecord.Type type, List<PitcherRecord> lst)
    {
        switch (type)
        {
            case PitcherRecord.Type.PStrikeOut:
                lst.Sort(PitcherRecord.CompareByPStrikeOut);
                break;
        }
    }

    string GetRecordName(PitcherRecord.Type type)
    {
        int _stringClientID = 0;
        switch (type)
        {
            case PitcherRecord.Type.PStrikeOut: _stringClientID = 900129; break;
        }

        return Manage.Utility.GetString(_stringClientID);
    }

    /// <summary>
    /// Appends teamRec's pitcher records, then otherRec's after them. If teamRec is null, the other
    /// team is not gathered either.
    /// </summary>
    void GetComboTeamRecordList(TeamRecord teamRec, TeamRecord otherRec, ref List<PitcherRecord> lst)
    {
        if (null == teamRec)
        {
            return;
        }

        teamRec.GatherPitcherRecord(ref lst, false);

        if (null == otherRec)
        {
            return;
        }

        List<PitcherRecord> otherLst = new List<PitcherRecord>();
        otherRec.GatherPitcherRecord(ref otherLst, false);

        if (otherLst.Count < 1 || null == lst)
        {
            return;
        }

        for (int i = 0; i < otherLst.Count; ++i)
        {
            lst.Add(otherLst[i]);
        }
    }
    #endregion

    #region Button
    public void OnClickButton()
    {
        // Plays the confirm sound even when no handler is set.
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (null != onClickButton)
        {
            onClickButton.Invoke(MatchSituationRecordUI.Record.View);
        }
    }
    #endregion
}
