/*
 * Adds three more serializable widget groups for player units to the same namespace: a monthly
 * number label with its size setting, an overall label with a live icon sprite, and the card-kind
 * sprites with their kind setting.
 */
namespace Unit.UnitSub
{
    [System.Serializable]
    public class PlayerMonthly
    {
        public UnitEnum.Size enum_MonthlySize;
        public UILabel label_MonthlyNo;
    }

    [System.Serializable]
    public class PlayerLiveOverall
    {
        public UILabel label_Overall;
        public UISprite sprite_liveIcon;
    }

    [System.Serializable]
    public class PlayerCardKind
    {
        public UnitEnum.CardKind enum_CardKind;
        public UISprite sprite_KindDeco;
        public UISprite sprite_KindBar;
        public UISprite sprite_ThemeEmblem;
    }
}
