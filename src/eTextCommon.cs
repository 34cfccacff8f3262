/// <summary>
/// StringTBL ids of the texts shared by the equipment screens (buttons and help lines).
/// </summary>
public enum eTextCommon
{
    GameCommonUpgrade               = 979101,
    GameCommonUpgradeHelp           = 979102,
    GameCommonTranscendence         = 979103,
    GameCommonTranscendenceHelp     = 979104,
    GameCommonUnEquip               = 979105,
    GameCommonDoubleCheck           = 979106,
}
