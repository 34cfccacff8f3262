/*
 * Builds highlight lines for one team's match record and writes them into the unit_records string
 * slots under a title label. Apply sets the title, blanks slots 0 to 2, and then SetLabels tries
 * four pitcher categories and five batter categories in a fixed order. Each category helper sorts
 * the record's list by that stat. If the top value is nonzero, it formats a line naming up to
 * three players plus a count of the rest, and that line takes the next slot. The sorts reorder the
 * TeamRecord's own lists in place, so each list is left in the order of the last category that
 * sorted it.
 */
using UnityEngine;

public class MatchResultTeamRecUI : UIBase
{
    [SerializeField] private Unit.StringUIs unit_records;
    [SerializeField] private UILabel label_title;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(int title,TeamRecord record)
    {
        UIUtil.SetLabel(label_title, title);
        // SetLabels writes only the slots it fills. Without this blanking, lines from a previous
        // record would stay in slots 0 to 2.
        ClearLabels();
        SetLabels(record);
    }
   
    public void ClearLabels()
    {
        Unit.StringUIs.SetLabel(unit_records, 0, string.Empty);
        Unit.StringUIs.SetLabel(unit_records, 1, string.Empty);
        Unit.StringUIs.SetLabel(unit_records, 2, string.Empty);
    }

    private void SetLabels(TeamRecord record)
    {
        // count is the next free slot. desc is reset after every hit because the helpers append to
        // it through ref.
        int count = 0;
        string desc = string.Empty;

        // Categories are tried in display order: SHO, CG, QS and PStrikeOut, then Homerun, Hit3,
        // Hit2, StealSuccess and Hit1. A category with no line takes no slot, so later lines move
        // up.
        if (GetPitcherMainRecord(record, PitcherRecord.Type.SHO, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }
        if (GetPitcherMainRecord(record, PitcherRecord.Type.CG, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }
        if (GetPitcherMainRecord(record, PitcherRecord.Type.QS, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }
        if (GetPitcherMainRecord(record, PitcherRecord.Type.PStrikeOut, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.Homerun, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }
        
        if (GetBatterMainRecord(record, BatterRecord.Type.Hit3, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }
        
        if (GetBatterMainRecord(record, BatterRecord.Type.Hit2, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.StealSuccess, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.Hit1, ref desc))
        {
            unit_records.Apply(count, desc);
            count++;
            desc = string.Empty;
        }
        // When no category produced a line, slot 0 gets the fallback string 911635 instead of
        // staying empty.
        if (0 == count)
        {
            desc = Manage.Utility.GetString(911635);
            unit_records.Apply(count, desc);
        }
    }

    /// <summary>
    /// RBI has a title here. A type with no case keeps an empty title, which still passes through
    /// format 911636.
    /// </summary>
    private string GetBatterRecordTitle(BatterRecord.Type type)
    {
        string title = string.Empty;
        switch (type)
        {
            case BatterRecord.Type.Homerun:
                title = Manage.Utility.GetString(900106);
                break;
            case BatterRecord.Type.RBI:
                title = Manage.Utility.GetString(900107);
                break;
            case BatterRecord.Type.Hit3:
                title = Manage.Utility.GetString(900105);
                break;
            case BatterRecord.Type.Hit2:
                title = Manage.Utility.GetString(900104);
                break;
            case BatterRecord.Type.StealSuccess:
                title = Manage.Utility.GetString(900112);
                break;
            case BatterRecord.Type.Hit1:
                title = Manage.Utility.GetString(900114);
                break;
        }
        return Manage.Utility.GetStringFormat(911636, title);
    }

    /// <summary>
    /// Only these four types get a title. Any other type formats an empty title through 911636.
    /// </summary>
    private string GetPitcherRecordTitle(PitcherRecord.Type type)
    {
        string title = string.Empty;
        switch (type)
        {
            case PitcherRecord.Type.SHO:
                title = Manage.Utility.GetString(900132);
                break;
            case PitcherRecord.Type.CG:
                title = Manage.Utility.GetString(900131);
                break;
            case PitcherRecord.Type.QS:
                title = Manage.Utility.GetString(900139);
                break;
            case PitcherRecord.Type.PStrikeOut:
                title = Manage.Utility.GetString(900129);
                break;
        }
        return Manage.Utility.GetStringFormat(911636, title);
    }

    private bool GetBatterMainRecord(TeamRecord record,BatterRecord.Type type, ref string desc)
    {
        if (null == record.batterRecords)
        { return false; }

        // Sort reorders record.batterRecords in place. The early break in the loop below relies on
        // this comparer placing every entry with a nonzero value for type ahead of any zero.
        switch (type)
        {
            case BatterRecord.Type.Homerun:
                record.batterRecords.Sort(BatterRecord.CompareByHomerun);
                break;
            case BatterRecord.Type.RBI:
                record.batterRecords.Sort(BatterRecord.CompareByRBI);
                break;
            case BatterRecord.Type.Hit3:
                record.batterRecords.Sort(BatterRecord.CompareByHit3);
                break;
            case BatterRecord.Type.Hit2:
                record.batterRecords.Sort(BatterRecord.CompareByHit2);
                break;
            case BatterRecord.Type.StealSuccess:
                record.batterRecords.Sort(BatterRecord.CompareByStealSuccess);
                break;
            case BatterRecord.Type.Hit1:
                record.batterRecords.Sort(BatterRecord.CompareByHit1);
                break;
        }     

        int demotion = 0;
        // The top entry after sorting decides whether the category produces a line at all.
        if (0 != record.batterRecords[0].GetRecord(type))
        {
            desc += GetBatterRecordTitle(type);
            for (int i = 0; i < record.batterRecords.Count; ++i)
            {
                // Trace for Homerun values 2,1,1,1,0: indices 0 to 2 append names with their
                // counts through 915058, index 3 raises demotion to 1, and index 4 ends the loop.
                // The finished line is then wrapped by 910908 with 1.
                if (0 == record.batterRecords[i].GetRecord(type)) { break; }

                if (3 <= i)
                {
                    demotion++;
                }
                else
                {
                    // A UID of zero or below, or a player missing from PlayerTBL, adds no text but
                    // still uses up one of the three named places.
                    PlayerData p = (0 >= record.batterRecords[i].playerUID) ? null : PlayerTBL.GetData(record.batterRecords[i].playerUID);
                    if (null != p)
                    {
                        desc += " ";
                        desc += Manage.Utility.GetStringFormat(915058, p.name, record.batterRecords[i].GetRecord(type));
                    }
                }
            }

            // demotion is nonzero only when a fourth nonzero entry exists.
            desc = (0 >= demotion) ? desc :
                Manage.Utility.GetStringFormat(910908, desc, demotion);

            return true;
        }

        // Reached only when the top value is zero, so desc is unchanged. With the empty string
        // SetLabels passes, this returns false.
        return !string.IsNullOrEmpty(desc);
    }

    private bool GetPitcherMainRecord(TeamRecord record, PitcherRecord.Type type, ref string desc)
    {
        if (null == record.pitcherRecords)
        { return false; }

        // Same in-place sort as in the batter helper, applied to record.pitcherRecords.
        switch (type)
        {
            case PitcherRecord.Type.SHO:
                record.pitcherRecords.Sort(PitcherRecord.CompareBySHO);
                break;
            case PitcherRecord.Type.CG:
                record.pitcherRecords.Sort(PitcherRecord.CompareByCG);
                break;
            case PitcherRecord.Type.QS:
                record.pitcherRecords.Sort(PitcherRecord.CompareByQS);
                break;
            case PitcherRecord.Type.PStrikeOut:
                record.pitcherRecords.Sort(PitcherRecord.CompareByPStrikeOut);
                break;
        }

        int demotion = 0;
        if (0 != record.pitcherRecords[0].GetRecord(type))
        {
            desc += GetPitcherRecordTitle(type);
            for (int i = 0; i < record.pitcherRecords.Count; ++i)
            {
                if (0 == record.pitcherRecords[i].GetRecord(type)) { break; }

                if (3 <= i)
                {
                    demotion++;
                }
                else
                {
                    PlayerData p = (0 >= record.pitcherRecords[i].playerUID) ? null : PlayerTBL.GetData(record.pitcherRecords[i].playerUID);
                    if (null != p)
                    {
                        // For SHO, CG and QS, only the name is added, wrapped in a fixed color
                        // markup tag. PStrikeOut adds the count through 915059. Any other type
                        // falls back to the 915058 format used for batters.
                        switch (type)
                        {
                            case PitcherRecord.Type.QS:
                            case PitcherRecord.Type.CG:
                            case PitcherRecord.Type.SHO:                      
                                // Two spaces separate entries in pitcher lines, unlike the single
                                // space in batter lines.
                                desc = string.Format("{0}  [8E97A7]{1}[-]", desc, p.name);
                                break;
                            case PitcherRecord.Type.PStrikeOut:
                                desc = string.Format("{0}  {1}", desc, Manage.Utility.GetStringFormat(915059, p.name, record.pitcherRecords[i].GetRecord(type)));
                                break;
                            default:
                                desc = string.Format("{0}  {1}", desc, Manage.Utility.GetStringFormat(915058, p.name, record.pitcherRecords[i].GetRecord(type)));
                                break;
                        }                             
                    }
                }
            }

            desc = (0 >= demotion) ? desc :
                Manage.Utility.GetStringFormat(910908, desc, demotion);
        }

        // The result always depends on desc. With a zero top value, desc stays as passed in, so
        // the empty string from SetLabels yields false.
        return !string.IsNullOrEmpty(desc);
    }
}
