using System.Collections.Generic;

/// <summary>
/// An item ID and count together with the item's table row: what a reward, a package or a
/// roulette slot shows. Valid when the item is in ItemTBL and the count is above zero.
/// </summary>
public class ItemUnitEx
{
    public ItemUnit itemUnit { get; private set; }
    public ItemTBLData itemData { get; private set; }

    public int itemID { get { return itemUnit.itemID; } }
    public int itemCount { get { return itemUnit.itemCount; } }

    public bool isValid { get { return itemData != null && itemUnit.isValid; } }

    public ItemUnitEx(int itemID, int itemCount)
    {
        itemUnit = new ItemUnit(itemID, itemCount);
        itemData = ItemTBL.GetData(itemID);
    }

    public ItemUnitEx Clone()
    {
        return new ItemUnitEx(itemID, itemCount);
    }
}

/// <summary>
/// A list of ItemUnitEx, as an opened box hands it to the effect screens.
/// </summary>
public class ItemUnitsEx
{
    public List<ItemUnitEx> items { get; private set; }
    public int count { get { return items.Count; } }

    public ItemUnitsEx(int capacity = 8)
    {
        items = new List<ItemUnitEx>(capacity);
    }

    public void Add(ItemUnitEx item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Null for an index outside the list.
    /// </summary>
    public ItemUnitEx At(int index)
    {
        if (index < 0 || count <= index)
            return null;

        return items[index];
    }
}

/// <summary>
/// What a package, money pack or piece box gave: the items shown to the user and the balances
/// left after it. Valid when at least one item came out.
/// </summary>
public class ItemOpenInfo
{
    public int openItemID;
    public byte packageType;
    public long remainPoint;
    public long remainCash;
    public long remainMileage;
    public ItemUnitsEx obtainItems { get; private set; }

    public bool isValid { get { return 0 < obtainItems.count; } }

    public ItemOpenInfo(int capacity)
    {
        obtainItems = new ItemUnitsEx(capacity);
    }
}

/// <summary>
/// 조각 교환 결과: a player bought with pieces (A_PIECE_EXCHANGE): the piece slot, the gold paid
/// and left, the player ID, enchant and price, and the pieces used.
/// </summary>
public class PieceExchangeResultInfo
{
    public byte slotNo;
    public int useGold;
    public long remainGold;
    public int playerUID;
    public byte btEnchant;
    public long playerPrice;
    public ushort usePiece;
}
