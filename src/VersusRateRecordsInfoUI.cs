/*
 * Shows a side-by-side record table for the action and simulation modes as a standalone UIBase,
 * filling parallel arrays of value rows and heading rows. Init must run first so that index i of
 * all three arrays gets the same record type. Apply then fills the action and simulation columns
 * from either a VersusRateInfo pair or a UserVsRankInfo, and refreshes the headings.
 */
using UnityEngine;

using Manage;

public class VersusRateRecordsInfoUI : UIBase
{
    [UnityEngine.SerializeField]
    private RateInfoItemUI[]    uiActionRateInfos;
    [UnityEngine.SerializeField]
    private RateInfoItemUI[]    uiSimulRateInfos;
    [UnityEngine.SerializeField]
    private RateInfoNameUI[]    uiRateInfoNames;

    /// <summary>
    /// Declared with new, so it hides UIBase's Init rather than overriding it: only a call made
    /// through this type reaches it, and it does not call base.Init.
    /// </summary>
    public new void Init()
    {
        int i = 0;
        SetRateRecordType(i++, Versus.eModeRecordType.RankPoint);
        SetRateRecordType(i++, Versus.eModeRecordType.Win);
        SetRateRecordType(i++, Versus.eModeRecordType.Lose);
        SetRateRecordType(i++, Versus.eModeRecordType.Draw);
        SetRateRecordType(i++, Versus.eModeRecordType.Rate);
        SetRateRecordType(i++, Versus.eModeRecordType.MaxSuccessiveCoun);
        SetRateRecordType(i++, Versus.eModeRecordType.PrevRank);
    }

    public void Apply(VersusRateInfo actionRateInfo, VersusRateInfo simulRateInfo)
    {
        SetActionRateInfos(actionRateInfo);
        SetSimulRateInfos(simulRateInfo);

        SetRateInfoNames();
    }

    /// <summary>
    /// A mode whose rank info is null is skipped by the Set helpers, so its column keeps its
    /// earlier text instead of the "0" placeholders RateInfoItemUI would write for null.
    /// </summary>
    public void Apply(UserVsRankInfo userVsRank)
    {
        SetActionRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Action));
        SetSimulRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Simulation));
        SetRateInfoNames();
    }

    #region Setter
    /// <summary>
    /// Arrays shorter than the index skip that type; indices are expected from 0 upward, as Init
    /// passes them.
    /// </summary>
    public void SetRateRecordType(int index, Versus.eModeRecordType type)
    {
        if( uiActionRateInfos != null && index < uiActionRateInfos.Length)
            uiActionRateInfos[index].SetRecordType(type);
        if( uiSimulRateInfos != null && index < uiSimulRateInfos.Length)
            uiSimulRateInfos[index].SetRecordType(type);
        if( uiRateInfoNames != null && index < uiRateInfoNames.Length)
            uiRateInfoNames[index].SetRecordType(type);
    }
    #endregion Setter

    void SetActionRateInfos(VersusRateInfo rateInfo)
    {
        if (rateInfo == null) return;
        if (uiActionRateInfos == null) return;
        foreach (RateInfoItemUI row in uiActionRateInfos)
        {
            row.Apply(rateInfo);
        }
    }

    void SetSimulRateInfos(VersusRateInfo rateInfo)
    {
        if (rateInfo == null) return;
        if (uiSimulRateInfos == null) return;
        foreach (RateInfoItemUI row in uiSimulRateInfos)
        {
            row.Apply(rateInfo);
        }
    }

    void SetActionRateInfos(VsModeRankInfo rateInfo)
    {
        if (rateInfo == null) return;
        if (uiActionRateInfos == null) return;
        foreach (RateInfoItemUI row in uiActionRateInfos)
        {
            row.Apply(rateInfo);
        }
    }

    void SetSimulRateInfos(VsModeRankInfo rateInfo)
    {
        if (rateInfo == null) return;
        if (uiSimulRateInfos == null) return;
        foreach (RateInfoItemUI row in uiSimulRateInfos)
        {
            row.Apply(rateInfo);
        }
    }

    /// <summary>
    /// Heading rows are refreshed on every Apply, even when both value columns were skipped.
    /// </summary>
    void SetRateInfoNames()
    {
        if (uiRateInfoNames != null)
        {
            foreach (RateInfoNameUI row in uiRateInfoNames)
            {
                row.Apply();
            }
        }
    }

}  //class VersusRateRecordsInfoUI
