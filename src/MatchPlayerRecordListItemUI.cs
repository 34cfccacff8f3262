/*
 * Fills one row of a match player record list from an IRecord, casting it to PitcherRecord or
 * BatterRecord according to isPitcher. A record whose type does not match the flag leaves the row
 * untouched. For either kind it renames the GameObject with a zero-padded key, sets player info
 * through the base class and assigns ten stat column types to uiRecord. It then sets the
 * background and finally hands the record to uiRecord, so values land in columns whose types are
 * already set.
 */
using UnityEngine;

public class MatchPlayerRecordListItemUI : PlayerRecordListItemUI
{
    public void Apply(IRecord record, bool isPitcher, int slotNo, bool isUserTeamMark = false)
    {
        if (isPitcher)
        {
            PitcherRecord pRecord = record as PitcherRecord;
            if (null != pRecord)
            {
                // For example, order 3 gives the name "P[000.003]".
                base.name = string.Format("P[000.{0}]",
                    pRecord.order.ToString("000"));

                SetPlayerInfo(pRecord.playerUID, pRecord.order, 1, pRecord.position, pRecord.enchant);
                SetPitcherData();
                SetPitcherTitle(pRecord);
                SetBG(slotNo, isUserTeamMark);

                if (null != uiRecord) { uiRecord.Apply(pRecord); }
            }
        }
        else
        {
            BatterRecord bRecord = record as BatterRecord;
            if (null != bRecord)
            {
                // For example, lineup 2 and order 1 give the name "B[002.01]".
                base.name = string.Format("B[{0}.{1}]",
                    bRecord.lineup.ToString("000"), bRecord.order.ToString("00"));

                // Lineup is passed plus one here, while the pitcher branch passes order and a
                // constant 1 in these two argument positions.
                SetPlayerInfo(bRecord.playerUID, bRecord.lineup + 1, bRecord.order,
                    bRecord.position, bRecord.enchant);
                SetBatterData();
                SetBG(slotNo, isUserTeamMark);

                if (null != uiRecord) { uiRecord.Apply(bRecord); }
            }
        }
    }
    private void SetPitcherTitle(PitcherRecord record)
    {
        // The checks run Win, Lose, Hold, Save, and each later match overwrites the earlier one. A
        // pitcher with both a win and a save therefore gets 910974, and one with none of the four
        // keeps 910970.
        int idx = 910970;
        if (0 < record.GetRecord(PitcherRecord.Type.Win)) { idx = 910971; }
        if (0 < record.GetRecord(PitcherRecord.Type.Lose)) { idx = 910972; }
        if (0 < record.GetRecord(PitcherRecord.Type.Hold)) { idx = 910973; }
        if (0 < record.GetRecord(PitcherRecord.Type.Save)) { idx = 910974; }

        UIUtil.SetLabel(label_Idx, idx, null);
    }
    private void SetPitcherData()
    {
        // The ten column slots pair by index with the ten pitcher header labels that
        // MatchPlayerRecordListUI.SetRecordTitle writes to label_Records 0–9, so a reorder here
        // needs the same reorder there.
        uiRecord.SetType(0, UnitEnum.PlayerRecord.P_ERA);
        uiRecord.SetType(1, UnitEnum.PlayerRecord.P_Inning);
        uiRecord.SetType(2, UnitEnum.PlayerRecord.P_PRuns);
        uiRecord.SetType(3, UnitEnum.PlayerRecord.P_PHit);
        uiRecord.SetType(4, UnitEnum.PlayerRecord.P_PHomerun);

        uiRecord.SetType(5, UnitEnum.PlayerRecord.P_PStrikeOut);
        uiRecord.SetType(6, UnitEnum.PlayerRecord.P_Balls);
        uiRecord.SetType(7, UnitEnum.PlayerRecord.P_BallD);
        uiRecord.SetType(8, UnitEnum.PlayerRecord.P_OBA);
        uiRecord.SetType(9, UnitEnum.PlayerRecord.P_WHIP);
    }
    private void SetBatterData()
    {
        // The batter slots 0–9 pair by index with the batter headers in
        // MatchPlayerRecordListUI.SetRecordTitle, just as the pitcher slots do.
        uiRecord.SetType(0, UnitEnum.PlayerRecord.B_AVG);
        uiRecord.SetType(1, UnitEnum.PlayerRecord.B_AB);
        uiRecord.SetType(2, UnitEnum.PlayerRecord.B_HIT);
        uiRecord.SetType(3, UnitEnum.PlayerRecord.B_Homerun);
        uiRecord.SetType(4, UnitEnum.PlayerRecord.B_RBI);

        uiRecord.SetType(5, UnitEnum.PlayerRecord.B_Runs);
        uiRecord.SetType(6, UnitEnum.PlayerRecord.B_Balls);
        uiRecord.SetType(7, UnitEnum.PlayerRecord.B_StealSuccess);
        uiRecord.SetType(8, UnitEnum.PlayerRecord.B_SLG);
        uiRecord.SetType(9, UnitEnum.PlayerRecord.B_OBP);
    }
}
