/*
 * Names six atlas kinds, from team symbols to event banners.
 */
namespace AppAtlas
{
    public enum AtlasType : int
    {
        TeamSymbol = 0,
        CardIcon = 1,
        CardBackGround = 2,
        RankIcon = 3,
        BannerMain = 4,
        BannerEvent = 5,
    }
}
