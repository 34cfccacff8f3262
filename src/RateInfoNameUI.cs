/*
 * Writes the heading text for one record row, choosing a localized string by recordType: the owner
 * sets recordType, then calls Apply, which looks the string up through Manage.Utility.GetString
 * and writes it to label_RecordName when that label is assigned.
 */
using UnityEngine;

using Manage;

[System.Serializable]
public class RateInfoNameUI
{
    public Versus.eModeRecordType recordType;
    public UILabel label_RecordName;

    public void Apply()
    {
        SetRecordName();
    }

    #region Setter
    public void SetRecordType(Versus.eModeRecordType type) { recordType = type; }
    #endregion Setter

    void SetRecordName()
    {
        if (null != label_RecordName)
        {
            UIUtil.SetLabel(label_RecordName, GetRecordName());
        }
    }

    /// <summary>
    /// Each of the nine handled types maps to its own consecutive numeric string id, and any other
    /// value shows "-". Owners give this row and the value rows at the same index the same type, so
    /// each heading lines up with its value.
    /// </summary>
    string GetRecordName()
    {
        switch (recordType)
        {
            case Versus.eModeRecordType.RankPoint:      return Manage.Utility.GetString(913013);
            case Versus.eModeRecordType.NowRank:        return Manage.Utility.GetString(913014);
            case Versus.eModeRecordType.PrevRank:       return Manage.Utility.GetString(913015);
            case Versus.eModeRecordType.Win:            return Manage.Utility.GetString(913016);
            case Versus.eModeRecordType.Lose:           return Manage.Utility.GetString(913017);
            case Versus.eModeRecordType.Draw:           return Manage.Utility.GetString(913018);
            case Versus.eModeRecordType.Rate:           return Manage.Utility.GetString(913019);
            case Versus.eModeRecordType.NowSuccessiveCount: return Manage.Utility.GetString(913020);
            case Versus.eModeRecordType.MaxSuccessiveCoun:  return Manage.Utility.GetString(913021);
        }
        return "-";
    }

}  //class RateInfoNameUI
