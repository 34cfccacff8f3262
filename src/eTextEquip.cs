/// <summary>
/// StringTBL ids of the equipment detail texts (stat lines, enchant, materials, transcendence,
/// set bonuses and stat names).
/// </summary>
public enum eTextEquip
{
    /// <summary>
    /// As an enum, each member must be cast to int wherever an integer string id is needed. The
    /// numbers are fixed ids, so changing one points that member at another text.
    /// </summary>
    EquipStat0000                = 979201,
    EquipEnchantExp              = 979202,
    EquipEnchantPoint            = 979203,
    EquipMaterialCount           = 979204,
    EquipMaterialNothing         = 979205,
    EquipTranscendNothingStopped = 979206,
    EquipTranscendNothingOk      = 979207,
    EquipSetActiveValue          = 979208,
    EquipSetStat                 = 979209,
    /// <summary>
    /// The prefixes P_, B_ and C_ split the stat names into three runs that fill 979210 to 979222
    /// in that order. The two AllStat ids follow at 979223 and 979224, with the B_ one first.
    /// </summary>
    EquipStatNameP_Power         = 979210,
    EquipStatNameP_Control       = 979211,
    EquipStatNameP_Movement      = 979212,
    EquipStatNameP_Speed         = 979213,
    EquipStatNameP_Stamina       = 979214,
    EquipStatNameP_Spirits       = 979215,
    EquipStatNameP_Recovery      = 979216,
    EquipStatNameB_Contact       = 979217,
    EquipStatNameB_Power         = 979218,
    EquipStatNameB_BattingEye    = 979219,
    EquipStatNameC_Speed         = 979220,
    EquipStatNameC_Defense       = 979221,
    EquipStatNameC_Throw         = 979222,
    EquipStatNameB_AllStat       = 979223,
    EquipStatNameP_AllStat       = 979224,
}
