using System.Collections.Generic;

/// <summary>
/// What a card pack gave: the cards built from it. Valid when at least one card came out.
/// </summary>
public class CardOpenInfo
{
    public int openItemID;
    public List<PlayerBase> obtainCards { get; private set; }

    public bool isValid { get { return 0 < obtainCards.Count; } }

    public CardOpenInfo(int capacity)
    {
        obtainCards = new List<PlayerBase>(capacity);
    }
}
