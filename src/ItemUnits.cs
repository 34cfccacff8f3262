/*
 * A value type pairs an item id with a count, and a list-backed container holds these pairs.
 * Because ItemUnit is a struct, At and foreach hand out copies. SetCount or AddCount on such a
 * copy does not change the list entry. Remove matches on both id and count, not on id alone.
 */
using System.Collections.Generic;

public struct ItemUnit
{   
    public int itemID;
    public int itemCount;

    public ItemUnit(int id, int count = 1)
    {
        itemID = id;
        itemCount = count;
    }

    public bool isValid
    {
        // The default ItemUnit (id 0, count 0) is invalid, so it can serve as the "nothing"
        // result.
        get { return (itemID > 0 && itemCount > 0) ? true : false; }
    }

    public bool IsEqual(ItemUnit cmp)
    {
        if (cmp.itemID != itemID)
            return false;

        if (cmp.itemCount != itemCount)
            return false;


        return true;
    }
    public void SetCount(int count)
    {
        itemCount = count;
    }
    /// <summary>
    /// A zero or negative amount is rejected and leaves the count unchanged.
    /// </summary>
    public bool AddCount(int count)
    {
        if (count <= 0)
            return false;

        itemCount += count;
        return true;
    }
    public bool AddCount(ItemUnit value)
    {
        // Units with different ids are never merged; the method returns false.
        if (itemID != value.itemID)
            return false;

        return AddCount(value.itemCount);
    }
}

public class ItemUnits
{
    public ItemUnits(int capacity)
    {
        items = new List<ItemUnit>(capacity);
    }
    public ItemUnits(List<ItemUnit> items)
    {
        // A null argument leaves items null; count then reports 0.
        if (null == items)
            return;
        this.items = new List<ItemUnit>(items.Count);
        foreach (ItemUnit unit in items)
            Add(unit);
    }
    public List<ItemUnit> items
    {
        get;
        private set;
    }
    public int count
    {
        get
        {
            return items != null ? items.Count : 0;
        }
    }
    public bool isValid
    {
        get { return (count > 0) ? true : false; }
    }

    public void Add(ItemUnit item)
    {
        items.Add(item);
    }

    public ItemUnit At(int index)
    { 
        // Any index at or past the end returns an invalid default unit instead of throwing. For
        // example, with 3 items, index 3 gives (0, 0).
        if (index < count)
            return items[index];

        return new ItemUnit();
    }

    public bool Remove(ItemUnit item)
    {
        // Only the first entry with the same id and count is removed. The method returns right
        // after modifying the list, so the enumeration is not continued.
        foreach (ItemUnit unit in items)
        {
            if (unit.IsEqual(item))
            {
                items.Remove(unit);
                return true;
            }
        }

        return false;
    }

    public void Clear()
    {
        items.Clear();
    }

    public ItemUnits Clone()
    {
        // Entries are structs, so the clone's list holds independent copies.
        ItemUnits itemUnitCopy = new ItemUnits(items.Count);
        foreach (ItemUnit unit in items)
        {
            itemUnitCopy.Add(unit);
        }

        return itemUnitCopy;
    }
}
