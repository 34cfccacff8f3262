/// <summary>
/// Guide step numbers: creation steps run 1 to 7, with CreateNo at 100 and None at 0.
/// </summary>
public enum GuideNo
{
    None = 0,
    CreateNo = 100,
    CreateStep01 = 1,
    CreateStep02 = 2,
    CreateStep03 = 3,
    CreateStep04 = 4,
    CreateStep05 = 5,
    CreateFinish = 6,
    CreateSeason = 7,
}
