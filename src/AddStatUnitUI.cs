/*
 * Fills a player's stat panel with seven stats, choosing the set by whether the player is a
 * pitcher. It colors each stat value by comparing results from two flag sets. It also fills a side
 * column with the values the player would have if a selected equipment item were worn. Apply
 * drives the work: SetPlayerStat gives each slot its stat type first, then SetStatAdd swaps the
 * item onto a clone of the selected player and asks each StatAddUI to compare the two. Slot i of
 * uiPlayerStat.stats and uiStatAdd[i] always describe the same stat.
 */
using PlayerEquipManage;
using Unit;
using UnityEngine;

public class AddStatUnitUI : UIBase
{
    #region member
    public Unit.PlayerStatUI uiPlayerStat;
    /// <summary>
    /// Parallel to uiPlayerStat.stats: entry i gets the same stat type as stat slot i, so seven
    /// entries are needed for every stat to get a comparison. Any extra entries are still applied
    /// or reset with whatever type they already hold.
    /// </summary>
    public StatAddUI[] uiStatAdd;

    /// <summary>
    /// The two flag sets differ only in bit 3, and SetStatColor compares a stat computed with each
    /// of them.
    /// </summary>
    Bit32Flag noneEquipFlag;
    Bit32Flag addEquipFlag;
    #endregion member

    #region property
    /// <summary>
    /// False for a null or empty array, which turns every uiStatAdd helper below into a no-op.
    /// </summary>
    public bool isValidStatAdd { get { return null != uiStatAdd && 0 < uiStatAdd.Length ? true : false; } }

    #endregion property

    #region public - method

    public override void Init()
    {
        base.Init();
        // Bits 0-2 here and 0-3 below; Init must run before Apply so that SetStatColor compares
        // with these bits.
        noneEquipFlag.Active(0, 1, 2);
        addEquipFlag.Active(0, 1, 2, 3);

    }
    public void Apply(SetInfo setInfo)
    {
        // Order matters: SetPlayerStat assigns statType to each StatAddUI before SetStatAdd makes
        // the entries read it.
        SetPlayerStat(setInfo.selPlayer);
        SetStatAdd(setInfo);
    }
    #region SetPlayerStat

    /// <summary>
    /// Does nothing when the player or the panel is missing; the panel is given the player only
    /// after all seven slots are typed.
    /// </summary>
    void SetPlayerStat(PlayerBase player)
    {
        if (null != player && null != uiPlayerStat)
        {
            // i advances once per call, so the seven stats land in slots 0 to 6 in the order
            // written.
            int i = 0;
            if (player.isPitcher)
            {
                AllSetType(i++, player, UnitEnum.PlayerStat.P_Control);
                AllSetType(i++, player, UnitEnum.PlayerStat.P_Movement);
                AllSetType(i++, player, UnitEnum.PlayerStat.P_Power);
                AllSetType(i++, player, UnitEnum.PlayerStat.P_Speed);
                AllSetType(i++, player, UnitEnum.PlayerStat.P_Stamina);
                AllSetType(i++, player, UnitEnum.PlayerStat.P_Spirits);
                AllSetType(i++, player, UnitEnum.PlayerStat.P_Recovery);
            }
            else
            {
                AllSetType(i++, player, UnitEnum.PlayerStat.B_LContact);
                AllSetType(i++, player, UnitEnum.PlayerStat.B_RContact);
                AllSetType(i++, player, UnitEnum.PlayerStat.B_Power);
                AllSetType(i++, player, UnitEnum.PlayerStat.B_Eye);
                AllSetType(i++, player, UnitEnum.PlayerStat.B_Speed);
                AllSetType(i++, player, UnitEnum.PlayerStat.B_Defense);
                AllSetType(i++, player, UnitEnum.PlayerStat.B_Throw);
            }

            uiPlayerStat.Apply(player);
        }
    }
    void SetStatColor(int index, PlayerBase player, UnitEnum.PlayerStat type)
    {
        // Example: a stat of 60 with bits 0-2 and 62 with bits 0-3 differs, so the label gets
        // table color 12; equal values get color 7.
        int noneValue = player.GetStat(ConvertTo(type), noneEquipFlag);
        int addValue = player.GetStat(ConvertTo(type), addEquipFlag);

        uiPlayerStat.SetType(index, type);
        // An index past the end of the stats array is skipped, and that label keeps its previous
        // color.
        if (null != uiPlayerStat
            && null != uiPlayerStat.stats
            && index < uiPlayerStat.stats.Length)

            UIUtil.SetColor(uiPlayerStat.stats[index].label_StatValue, (noneValue != addValue ? ContentsColorTBL.GetColor(12) : ContentsColorTBL.GetColor(7)));
    }
    /// <summary>
    /// Any stat without a case below maps to PlayerAddStat.Max.
    /// </summary>
    PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat)
    {
        switch (stat)
        {
            case UnitEnum.PlayerStat.P_Power:
                return PlayerAddStat.P_Power;
            case UnitEnum.PlayerStat.P_Control:
                return PlayerAddStat.P_Control;
            case UnitEnum.PlayerStat.P_Movement:
                return PlayerAddStat.P_Movement;
            case UnitEnum.PlayerStat.P_Speed:
                return PlayerAddStat.P_Speed;
            case UnitEnum.PlayerStat.P_Stamina:
                return PlayerAddStat.P_Stamina;
            case UnitEnum.PlayerStat.P_Spirits:
                return PlayerAddStat.P_Spirits;
            case UnitEnum.PlayerStat.P_Recovery:
                return PlayerAddStat.P_Recovery;
            case UnitEnum.PlayerStat.B_RContact:
                return PlayerAddStat.B_RContact;
            case UnitEnum.PlayerStat.B_LContact:
                return PlayerAddStat.B_LContact;
            case UnitEnum.PlayerStat.B_Power:
                return PlayerAddStat.B_Power;
            case UnitEnum.PlayerStat.B_Eye:
                return PlayerAddStat.B_Eye;
            case UnitEnum.PlayerStat.B_Speed:
                return PlayerAddStat.B_Speed;
            case UnitEnum.PlayerStat.B_Defense:
                return PlayerAddStat.B_Defense;
            case UnitEnum.PlayerStat.B_Throw:
                return PlayerAddStat.B_Throw;
        }
        return PlayerAddStat.Max;
    }
    #endregion SetPlayerStat

    /// <summary>
    /// The item swap happens on the object returned by Clone rather than on selPlayer. The item's
    /// equip slot is emptied before the item is equipped on the clone. Without equipment data,
    /// every add entry is hidden instead.
    /// </summary>
    void SetStatAdd(SetInfo setInfo)
    {
        PlayerBase clone = setInfo.selPlayer.Clone();
        if (setInfo.isEQData)
        {
            if (null != setInfo.eqItemData)
            {
                clone.OnUnEquip(setInfo.eqItemData.enum_EquipType);
                clone.OnEquip(setInfo.eqItemData.enum_EquipType, setInfo.eqItemID);
            }

            // Still reached when eqItemData is null, and then the clone is compared without any
            // item change.
            ApplyAddStat(setInfo.selPlayer, clone);
        }
        else
        {
            ResetAddStat();
        }
    }
    /// <summary>
    /// Types the panel slot, colors it, then types the add entry at the same index.
    /// </summary>
    void AllSetType(int index, PlayerBase player, UnitEnum.PlayerStat _statType)
    {
        uiPlayerStat.SetType(index, _statType);
        SetStatColor(index, player, _statType);
        SetStatAddType(index, _statType);
    }
    void SetStatAddType(int index, UnitEnum.PlayerStat _statType)
    {
        if (!isValidStatAdd)
            return;

        if (index < uiStatAdd.Length)
        {
            uiStatAdd[index].SetType(_statType);
        }
    }

    /// <summary>
    /// A null clone hides every entry; otherwise each entry compares its own stat on the clone with
    /// the same stat on selPlayer.
    /// </summary>
    void ApplyAddStat(PlayerBase selPlayer, PlayerBase clonePlayer)
    {
        if (!isValidStatAdd)
            return;

        if (null == clonePlayer)
        {
            for (int i = 0; i < uiStatAdd.Length; i++)
            {
                uiStatAdd[i].Reset();
            }

            return;
        }

        for (int i = 0; i < uiStatAdd.Length; i++)
        {
            uiStatAdd[i].Apply(selPlayer, clonePlayer);
        }

    }
    /// <summary>
    /// Hides every add entry, used when no equipment data is selected.
    /// </summary>
    void ResetAddStat()
    {
        if (!isValidStatAdd)
            return;

        for (int i = 0; i < uiStatAdd.Length; i++)
        {
            uiStatAdd[i].Reset();
        }
    }
    #endregion public - method
}
