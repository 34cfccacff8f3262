/*
 * Fills one label of a versus record table with a single statistic chosen by recordType. The owner
 * sets recordType first, usually through SetRecordType, then calls one of the two Apply overloads
 * with either a VersusRateInfo or a VsModeRankInfo. Each overload picks the matching field through
 * its own switch and writes the text through UIUtil.SetLabel. Counts and ranks go through
 * Manage.Utility.GetMoneyText, the win rate is printed with two decimals, and a type that a switch
 * does not handle shows "-".
 */
using UnityEngine;

using Manage;

[System.Serializable]
public class RateInfoItemUI
{
    public Versus.eModeRecordType recordType;
    public UILabel label_Record;

    #region Setter
    public void SetRecordType(Versus.eModeRecordType type) { recordType = type; }
    #endregion Setter

    public void Apply(VersusRateInfo rateInfo)
    {
        SetValue(rateInfo);
    }

    void SetValue(VersusRateInfo rateInfo)
    {
        if (null != label_Record)
        {
            UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
        }
    }

    /// <summary>
    /// Rate uses the fixed pattern "0.00", so a winRate of 0.5 prints "0.50"; every other handled
    /// type goes through GetMoneyText.
    /// </summary>
    string GetRecordValue(VersusRateInfo rateInfo)
    {
        switch (recordType)
        {
            case Versus.eModeRecordType.RankPoint:      return Manage.Utility.GetMoneyText(rateInfo.currSeasonCurrPoint);
            case Versus.eModeRecordType.NowRank:        return Manage.Utility.GetMoneyText(rateInfo.currRankUser);
            case Versus.eModeRecordType.PrevRank:       return Manage.Utility.GetMoneyText(rateInfo.prevRankUser);
            case Versus.eModeRecordType.Win:            return Manage.Utility.GetMoneyText(rateInfo.nWinCount);
            case Versus.eModeRecordType.Lose:           return Manage.Utility.GetMoneyText(rateInfo.nLoseCount);
            case Versus.eModeRecordType.Draw:           return Manage.Utility.GetMoneyText(rateInfo.nDrawCount);
            case Versus.eModeRecordType.Rate:           return rateInfo.winRate.ToString("0.00");
            case Versus.eModeRecordType.NowSuccessiveCount: return Manage.Utility.GetMoneyText(rateInfo.nNowSuccessiveCount);
            case Versus.eModeRecordType.MaxSuccessiveCoun:  return Manage.Utility.GetMoneyText(rateInfo.nMaxSuccessiveCount);
        }
        return "-";
    }

    /// <summary>
    /// A null vsRankInfo still writes a placeholder, "0.00" for the Rate row and "0" for every
    /// other row, so the label does not keep older text; a missing label makes the whole call do
    /// nothing.
    /// </summary>
    public void Apply(VsModeRankInfo vsRankInfo)
    {
        if (null != label_Record)
        {
            if (vsRankInfo != null)
            {
                UIUtil.SetLabel(label_Record, GetRecordValue(vsRankInfo));
            }
            else
            {
                UIUtil.SetLabel(label_Record, (recordType == Versus.eModeRecordType.Rate) ? "0.00" : "0");
            }
        }
    }

    void SetValue(VsModeRankInfo rateInfo)
    {
        if (null != label_Record)
        {
            UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
        }
    }

    /// <summary>
    /// This mapping has no NowRank or NowSuccessiveCount case, so rows of those types show "-" when
    /// filled from a VsModeRankInfo.
    /// </summary>
    string GetRecordValue(VsModeRankInfo rateInfo)
    {
        switch (recordType)
        {
            case Versus.eModeRecordType.RankPoint:      return Manage.Utility.GetMoneyText(rateInfo.rankPoint);
            case Versus.eModeRecordType.PrevRank:       return Manage.Utility.GetMoneyText(rateInfo.lastRanking);
            case Versus.eModeRecordType.Win:            return Manage.Utility.GetMoneyText(rateInfo.winCount);
            case Versus.eModeRecordType.Lose:           return Manage.Utility.GetMoneyText(rateInfo.loseCount);
            case Versus.eModeRecordType.Draw:           return Manage.Utility.GetMoneyText(rateInfo.drawCount);
            case Versus.eModeRecordType.Rate:           return rateInfo.winRate.ToString("0.00");
            case Versus.eModeRecordType.MaxSuccessiveCoun:  return Manage.Utility.GetMoneyText(rateInfo.maxWinContinue);
        }
        return "-";
    }
}  //class RateInfoItemUI
