/// <summary>
/// The language slots of the string tables. The values follow GameSetting.LANGUAGE (KOR, ENG,
/// JPN, CHI, then the fifth slot), because the tables are indexed with (int)GameSetting.Language.
/// </summary>
public enum CountryType
{
    Korea = 0,
    USA,
    Japan,
    China,
    Tawain,
    Count,
}
