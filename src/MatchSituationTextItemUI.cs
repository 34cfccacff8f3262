/*
 * Renders one line of the match summary list: a section header, an empty spacer, or a row of up to
 * three entries. Entries come from game situation records or pitcher records. They are localized
 * through Manage.Utility string formats, with player names taken from PlayerTBL.
 */
using UnityEngine;
using Match;

using Manage;
using Card;

/// <summary>
/// 경기 슈루 요약 > 개별 > 항목 UI
/// </summary>
[RequireComponent(typeof(UIDragScrollView))]
public class MatchSituationTextItemUI : UIBase
{
    [SerializeField]
    UILabel label_Value;

    #region Init, Clear
    public override void Init()
    {
        base.Init();

        // Falls back to a child named Label_Value when the label is not assigned in the inspector.
        if (null == label_Value)
        {
            label_Value = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Value");
        }
    }
    #endregion

    #region MatchSituationTextItemUI - Logic
    public void Apply(string value)
    {
        // A non-empty value is wrapped in a header format and colored Color_12. The empty string
        // used for spacers is shown as is, in Color_07.
        UIUtil.SetLabel(label_Value, !string.Empty.Equals(value) ? Manage.Utility.GetStringFormat(911636, value) : value,
            !string.Empty.Equals(value) ? CustomColor.Color_12 : CustomColor.Color_07);
    }

    public void Apply(GameSituationInfo info_1, GameSituationInfo info_2, GameSituationInfo info_3)
    {
        // Resets text and color to the spacer style first, so an entry row keeps Color_07 even if
        // a reused item last showed a header.
        ClearLabel();

        string value = string.Empty;

        if (null != info_1)
        {
            value += GetRecord(info_1);
        }

        if (null != info_2)
        {
            // Entries are separated by two spaces; null records are skipped.
            value += "  " + GetRecord(info_2);
        }

        if (null != info_3)
        {
            value += "  " + GetRecord(info_3);
        }

        UIUtil.SetLabel(label_Value, value);
    }

    string GetRecord(GameSituationInfo info)
    {
        string record = string.Empty;

        // Strikeouts and home runs have their own formats, and the home run format also takes
        // extraValue. Every other type uses a common name-and-inning format.
        switch (info.situation)
        {
            case GameSituationType.SO:
                record = Manage.Utility.GetStringFormat(911314, GetPlayerName(info.playerID), info.inning);
                break;

            case GameSituationType.HR:
                record = Manage.Utility.GetStringFormat(911313, GetPlayerName(info.playerID), info.inning, info.extraValue);
                break;

            default:
                record = Manage.Utility.GetStringFormat(911312, GetPlayerName(info.playerID), info.inning);
                break;
        }

        return record;
    }

    public void Apply(PitcherRecord.Type type, PitcherRecord record_1, PitcherRecord record_2, PitcherRecord record_3)
    {
        ClearLabel();

        string value = string.Empty;

        if (null != record_1)
        {
            value += GetRecord(type, record_1);
        }

        if (null != record_2)
        {
            value += "  " + GetRecord(type, record_2);
        }

        if (null != record_3)
        {
            value += "  " + GetRecord(type, record_3);
        }

        UIUtil.SetLabel(label_Value, value);
    }

    string GetRecord(PitcherRecord.Type type, PitcherRecord record)
    {
        string _record = string.Empty;

        // Only strikeout records produce text; any other type yields an empty entry.
        switch (type)
        {
            case PitcherRecord.Type.PStrikeOut:
                _record = Manage.Utility.GetStringFormat(911314, GetPlayerName(record.subID), record.GetRecord(type));
                break;
        }

        return _record;
    }
    #endregion

    #region MatchSituationTextItemUI - Method
    void ClearLabel()
    {
        UIUtil.SetLabel(label_Value, string.Empty, CustomColor.Color_07);
    }

    /// <summary>
    /// An unknown ID yields an empty name rather than null, so the formats still receive a string.
    /// </summary>
    string GetPlayerName(int playerID)
    {
        PlayerData pd = PlayerTBL.GetData(playerID);
        if (null != pd)
        {
            return pd.name;
        }

        return string.Empty;
    }
    #endregion
}
