/*
 * Defines card display sizes and the source or destination selection roles.
 */
namespace Card
{
    public enum CardType : int
    {
        FrontCard = 0,
        BackCard = 1,
        SmallCard = 2,
    }

    public enum SelectType : int
    {
        None = 0,
        Dest = 1,
        Src = 2,
    }
}
