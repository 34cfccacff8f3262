using System;

/// <summary>
/// 보유 아이템: one stack of an item in the user's inventory, under the unique ID the server gave
/// it, with the effect fields of its table row and, for a uniform, the rosters it is worn by
/// (nEquipSlot, bits of UniformBuffData.SlotType) and the day it runs out (nExpireTime, a whole
/// OLE Automation date; 0 never runs out).
/// </summary>
public class ItemData
{
    /// <summary>
    /// How a uniform stands: worn (Equip), held with a clock running (Keep / HoldExpire), held
    /// without one (Unused / Hold).
    /// </summary>
    public enum EquipItemState
    {
        Unused = 1,
        Keep,
        Equip,
        Hold = Unused,
        HoldExpire = Keep,
    }

    public int nUniqueID;
    public int nItemID;
    public int nStackCount;
    public int nItemEffCategory;
    public int nItemEffValue;
    public int nItemFilter;
    public bool isEquip;
    public int nItemProperty;
    public int nExpireTime;
    public int nEquipSlot;

    public ItemData(int uniqueID, int itemID, int stackCount)
        : this(uniqueID, itemID, stackCount, 0, 0, 0, false, 0, 0, 0)
    {
    }

    public ItemData(int uniqueID, int itemID, int stackCount, int effCategory, int effValue, int filter, bool isEquip, int property)
        : this(uniqueID, itemID, stackCount, effCategory, effValue, filter, isEquip, property, 0, 0)
    {
    }

    public ItemData(int uniqueID, int itemID, int stackCount, int effCategory, int effValue, int filter, bool isEquip, int property, int expireTime, int equipSlot)
    {
        nUniqueID = uniqueID;
        nItemID = itemID;
        nStackCount = stackCount;
        nItemEffCategory = effCategory;
        nItemEffValue = effValue;
        nItemFilter = filter;
        this.isEquip = isEquip;
        nItemProperty = property;
        nExpireTime = expireTime;
        nEquipSlot = equipSlot;
    }

    /// <summary>
    /// The rosters wearing this item, by roster number.
    /// </summary>
    public Bit32Flag xEquipSlot { get { return new Bit32Flag(nEquipSlot); } }

    public DateTime expireDate { get { return DateTime.FromOADate(nExpireTime); } }

    public bool isExpire { get { return nExpireTime != 0 && expireDate <= DateTime.Now; } }
}
