/*
 * One entry in the stat comparison column. It reads one stat from the selected player and from a
 * clone, shows the clone's value in a color chosen by which is larger, and shows an arrow icon.
 * Reset and SetActive hide or show the label and arrow together. statType must be set before
 * Apply, since GetValue switches on it.
 */
using System;
using UnityEngine;
using Unit;

[Serializable]
public class StatAddUI
{
    #region member
    /// <summary>
    /// Public and serialized; AddStatUnitUI overwrites it through SetType for each slot.
    /// </summary>
    public UnitEnum.PlayerStat statType;

    [SerializeField]
    UILabel label_AddStat;

    [SerializeField]
    UISprite sprite_ArrowIcon;
    #endregion member

    #region public - method
    public void SetType(UnitEnum.PlayerStat _statType)
    {
        statType = _statType;
    }

    public void Apply(PlayerBase selPlayer, PlayerBase clonePlayer)
    {
        // Apply shows the entry again even after an earlier Reset.
        SetActive(true);

        int selValue = GetValue(selPlayer);
        int cloneValue = GetValue(clonePlayer);

        // The label shows the clone's full stat value, not the difference: 50 against 55 shows 55.
        UIUtil.SetLabel(label_AddStat, cloneValue.ToString());
        UIUtil.SetColor(label_AddStat, GetLabelColor(selValue, cloneValue));

        UIUtil.SetActive(sprite_ArrowIcon, true);
        // The arrow takes one fixed table color whatever the comparison.
        UIUtil.SetColor(sprite_ArrowIcon, ContentsColorTBL.GetColor(4));
    }

    public void Reset()
    {
        SetActive(false);
    }

    public void SetActive(bool bAcitve)
    {
        UIUtil.SetActive(label_AddStat, bAcitve);
        UIUtil.SetActive(sprite_ArrowIcon, bAcitve);
    }

    #region helper

    /// <summary>
    /// Calls GetStat without a flag argument. A null player or a stat type without a case yields 0.
    /// </summary>
    private int GetValue(PlayerBase player)
    {
        int ret = 0;
        switch (statType)
        {
            case UnitEnum.PlayerStat.P_Stamina:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.P_Stamina);
                break;
            case UnitEnum.PlayerStat.P_Recovery:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.P_Recovery);
                break;
            case UnitEnum.PlayerStat.P_Spirits:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.P_Spirits);
                break;
            case UnitEnum.PlayerStat.P_Control:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.P_Control);
                break;
            case UnitEnum.PlayerStat.P_Speed:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.P_Speed);
                break;
            case UnitEnum.PlayerStat.P_Movement:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.P_Movement);
                break;
            case UnitEnum.PlayerStat.P_Power:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.P_Power);
                break;
            case UnitEnum.PlayerStat.B_LContact:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.B_LContact);
                break;
            case UnitEnum.PlayerStat.B_RContact:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.B_RContact);
                break;
            case UnitEnum.PlayerStat.B_Power:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.B_Power);
                break;
            case UnitEnum.PlayerStat.B_Throw:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.B_Throw);
                break;
            case UnitEnum.PlayerStat.B_Speed:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.B_Speed);
                break;
            case UnitEnum.PlayerStat.B_Defense:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.B_Defense);
                break;
            case UnitEnum.PlayerStat.B_Eye:
                ret = (null == player) ? 0 : player.GetStat(PlayerAddStat.B_Eye);
                break;
        }

        return ret;
    }
    /// <summary>
    /// Three-way choice: a higher clone value gives table color 17, a lower one color 20, an equal
    /// one color 7. Example: 50 against 55 gives 17, and 55 against 50 gives 20.
    /// </summary>
    private Color GetLabelColor(int selValue, int cloneValue)
    {
        if (selValue < cloneValue)
        {
            return ContentsColorTBL.GetColor(17);
        }
        else if (cloneValue < selValue)
        {
            return ContentsColorTBL.GetColor(20);
        }

        return ContentsColorTBL.GetColor(7);
    }

    #endregion helper
    #endregion public - method
}
