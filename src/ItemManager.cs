using System;
using System.Collections.Generic;

/// <summary>
/// 아이템 관리자: the user's items by unique ID, as the load and the item replies give them. A
/// stack that reaches zero leaves the inventory. Uniforms are held here too but are not counted in
/// the inventory (totalCount) or shown in the mailbox; they are worn per roster through
/// nEquipSlot.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
    Dictionary<int, ItemData> items = new Dictionary<int, ItemData>();

    /// <summary>
    /// Items in the inventory, uniforms left out.
    /// </summary>
    public int totalCount
    {
        get
        {
            int count = 0;
            foreach (ItemData data in items.Values)
            {
                if (data.nItemEffCategory != (int)ITEM_EFFECT_CATEGORY.Uniform)
                    ++count;
            }
            return count;
        }
    }

    public void Initialize()
    {
        items.Clear();
    }

    public void AddItem(int uniqueID, int itemID, int count, bool isEquip = false, int expireTime = 0)
    {
        AddItem(uniqueID, itemID, expireTime, isEquip, 0, count);
    }

    /// <summary>
    /// The load's form: itemValue is the day the item runs out (0 never), slotInx the rosters
    /// wearing it. A unique ID already held gets the count added to its stack; a new one takes its
    /// effect fields from ItemTBL.
    /// </summary>
    public void AddItem(int uniqueID, int itemID, int itemValue, bool isEquip, int slotInx, int itemCount)
    {
        ItemData data;
        if (items.TryGetValue(uniqueID, out data))
        {
            data.nStackCount += itemCount;
            return;
        }

        ItemTBLData tbl = ItemTBL.GetData(itemID);
        if (tbl == null)
            data = new ItemData(uniqueID, itemID, itemCount, 0, 0, 0, isEquip, 0, itemValue, slotInx);
        else
            data = new ItemData(uniqueID, itemID, itemCount, tbl.itemEffectCategory, tbl.itemEffectValue, tbl.itemFilter, isEquip, tbl.itemProperty, itemValue, slotInx);
        items.Add(uniqueID, data);
    }

    /// <summary>
    /// Sets the stack to the count the server holds; at zero or below the item is removed.
    /// </summary>
    public bool ChangeItemCount(int uniqueID, int count)
    {
        ItemData data;
        if (!items.TryGetValue(uniqueID, out data))
            return false;

        if (count <= 0)
            items.Remove(uniqueID);
        else
            data.nStackCount = count;
        return true;
    }

    /// <summary>
    /// Takes count off the stack; the item is removed when none is left.
    /// </summary>
    public bool UseItem(int uniqueID, int count)
    {
        ItemData data;
        if (!items.TryGetValue(uniqueID, out data))
            return false;

        return ChangeItemCount(uniqueID, data.nStackCount - count);
    }

    public bool GetItemByUniqueID(int uniqueID, out ItemData data)
    {
        return items.TryGetValue(uniqueID, out data);
    }

    /// <summary>
    /// The first stack of the item, or null.
    /// </summary>
    public ItemData GetItemByItemID(int itemID)
    {
        foreach (ItemData data in items.Values)
        {
            if (data.nItemID == itemID)
                return data;
        }
        return null;
    }

    /// <summary>
    /// The stacks of one effect category (ITEM_EFFECT_CATEGORY); true when any is held.
    /// </summary>
    public bool GatherItemByEffCategory(int category, out List<ItemData> list)
    {
        list = new List<ItemData>();
        foreach (ItemData data in items.Values)
        {
            if (data.nItemEffCategory == category)
                list.Add(data);
        }
        return 0 < list.Count;
    }

    /// <summary>
    /// The number held of one effect category, all stacks together.
    /// </summary>
    public int GetItemCountByEffCategory(int category)
    {
        int count = 0;
        foreach (ItemData data in items.Values)
        {
            if (data.nItemEffCategory == category)
                count += data.nStackCount;
        }
        return count;
    }

    /// <summary>
    /// The inventory items whose filter is in the mask (bits of ITEM_FILTER_TYPE); uniforms and
    /// goods are left out. True when any is found.
    /// </summary>
    public bool GatherItem4MailboxEx(int filterMask, out List<ItemData> list)
    {
        list = new List<ItemData>();
        foreach (ItemData data in items.Values)
        {
            if (data.nItemEffCategory == (int)ITEM_EFFECT_CATEGORY.Uniform)
                continue;

            int filterType;
            switch ((ITEM_FILTER)data.nItemFilter)
            {
                case ITEM_FILTER.Package: filterType = (int)ITEM_FILTER_TYPE.Package; break;
                case ITEM_FILTER.RandomPack: filterType = (int)ITEM_FILTER_TYPE.RandomPack; break;
                case ITEM_FILTER.Equip: filterType = (int)ITEM_FILTER_TYPE.Equip; break;
                case ITEM_FILTER.Skill:
                case ITEM_FILTER.Item: filterType = (int)ITEM_FILTER_TYPE.Item; break;
                default: continue;
            }

            if (0 != (filterMask & filterType))
                list.Add(data);
        }
        return 0 < list.Count;
    }

    #region Uniform

    /// <summary>
    /// The uniform worn by the roster, or null.
    /// </summary>
    public ItemData GetUniformItemByRosterNo(int rosterNo)
    {
        foreach (ItemData data in items.Values)
        {
            if (data.nItemEffCategory == (int)ITEM_EFFECT_CATEGORY.Uniform && data.xEquipSlot[rosterNo])
                return data;
        }
        return null;
    }

    /// <summary>
    /// The item ID of the uniform worn by the roster, 0 for none.
    /// </summary>
    public int GetUnifomItemIDByRosterNo(int rosterNo)
    {
        ItemData data = GetUniformItemByRosterNo(rosterNo);
        return data == null ? 0 : data.nItemID;
    }

    /// <summary>
    /// Puts the uniform on the roster; expireTime is when it runs out (0 keeps what it had).
    /// </summary>
    public bool OnEquipUniform(int rosterNo, int uniqueID, int expireTime)
    {
        ItemData data;
        if (!items.TryGetValue(uniqueID, out data))
            return false;

        data.nEquipSlot |= 1 << rosterNo;
        data.isEquip = true;
        if (expireTime != 0)
            data.nExpireTime = expireTime;
        return true;
    }

    /// <summary>
    /// Takes the uniform off the roster; uniqueID 0 takes off whatever the roster wears.
    /// </summary>
    public bool UnEquipUniform(int rosterNo, int uniqueID)
    {
        ItemData data;
        if (uniqueID == 0)
            data = GetUniformItemByRosterNo(rosterNo);
        else if (!items.TryGetValue(uniqueID, out data) || !data.xEquipSlot[rosterNo])
            data = null;

        if (data == null)
            return false;

        data.nEquipSlot &= ~(1 << rosterNo);
        data.isEquip = data.nEquipSlot != 0;
        return true;
    }

    #endregion

    /// <summary>
    /// The time the item has left, as text; empty for an item that never runs out or is unknown.
    /// </summary>
    public string GetRemainString(int uniqueID, out bool isExpire)
    {
        isExpire = false;
        ItemData data;
        if (!items.TryGetValue(uniqueID, out data) || data.nExpireTime == 0)
            return string.Empty;

        TimeSpan remain = data.expireDate - DateTime.Now;
        if (remain <= TimeSpan.Zero)
        {
            isExpire = true;
            return string.Empty;
        }

        if (1 <= remain.Days)
            return Manage.Utility.GetStringFormat(970085, remain.Days) + Manage.Utility.GetStringFormat(970084, remain.Hours);
        if (1 <= remain.Hours)
            return Manage.Utility.GetStringFormat(970084, remain.Hours) + Manage.Utility.GetStringFormat(901021, remain.Minutes);
        return Manage.Utility.GetStringFormat(901021, Math.Max(1, remain.Minutes));
    }
}
