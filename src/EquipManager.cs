/*
 * Keeps the player's equipment list and equipment bonus events in a singleton. Both collections
 * are created lazily by their getters and emptied by Clear. Lookups scan the list in order and
 * return the first match by instance ID, item ID, equip ID, type or owner. Equipping works by
 * setting an item's owner ID. OnEquip first drops from the list any item of the same type already
 * on that player, and UnEquip resets the owner to 0. Events are stored per type and judged active
 * through their expire timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipManager : Singleton<EquipManager>
{
    // event info
    Dictionary<int, EquipEventInfo>     lstEventInfos = null;
    /// <summary>
    /// The getter never returns null; keys are event types widened from byte.
    /// </summary>
    public Dictionary<int, EquipEventInfo> eventInfos { get { if (null == lstEventInfos) lstEventInfos = new Dictionary<int, EquipEventInfo>(); return lstEventInfos; } }
    /// <summary>
    /// An event whose type is already stored updates the stored object in place, copying only
    /// eventValue and remainSecond, so its expireTimer stays the one it was built with; an unseen
    /// type is added as given.
    /// </summary>
    public void SetEventInfo(EquipEventInfo evInfo)
    {
        bool bResult = false;
        if (null != evInfo)
        {
            EquipEventInfo findEvInfo;
            if (eventInfos.TryGetValue(evInfo.eventType, out findEvInfo))
            {
                findEvInfo.eventValue = evInfo.eventValue;
                findEvInfo.remainSecond = evInfo.remainSecond;
                bResult = true;
            }
            if (false == bResult)
            {
                eventInfos.Add(evInfo.eventType, evInfo);
            }
        }
    }
    public void SetEventInfo(byte type, int addValue, int remainSecond)
    {
        EquipEventInfo newEvent = new EquipEventInfo(type, addValue, remainSecond);
        SetEventInfo(newEvent);
    }

    public EquipEventInfo GetEquipEventInfo(EquipEventType type)
    {
        EquipEventInfo findInfo;
        if (eventInfos.TryGetValue((int)type, out findInfo))
        {
            return findInfo;
        }
        return null;
    }
    
    /// <summary>
    /// 이벤트 보너스 설정 판단 ( true : 설정 )
    /// </summary>
    public bool IsEvent(EquipEventType type)
    {
        // True only when an entry for the type exists and its timer has not expired.
        EquipEventInfo evInfo;
        return null != eventInfos && 0 < eventInfos.Count && eventInfos.TryGetValue((int)type, out evInfo) && evInfo.isEvent;
    }

    // equip information
    List<EquipBase>     lstEquips = null;
    /// <summary>
    /// Creates the list on first access, so the getter never returns null.
    /// </summary>
    public List<EquipBase> equips { get { if (null == lstEquips) lstEquips = new List<EquipBase>(); return lstEquips; } }

    public void Initialize()
    {   }

    /// <summary>
    /// Empties both collections but keeps the same instances; a collection never created stays
    /// uncreated.
    /// </summary>
    public void Clear()
    {
        if (null != lstEquips)
            lstEquips.Clear();
        if (null != lstEventInfos)
            lstEventInfos.Clear();
    }

    public EquipBase FindEquip(int uID)
    {
        if (null != equips && 0 < equips.Count)
        {
            foreach (EquipBase base1 in equips)
            {
                if (base1.uniqueID == uID)
                    return base1;
            }
        }
        return null;
    }

    /// <summary>
    /// 선수별 특정 장비 데이터
    /// </summary>
    public EquipBase FindPlayerEquipByType(int equipType, int playerUniqueID)
    {
        if (null != equips && 0 < equips.Count)
        {
            foreach (EquipBase base1 in equips)
            {
                if (base1.equipType == equipType && base1.playerUniqueID == playerUniqueID)
                {
                    return base1;
                }
            }
        }
        return null;
    }
    public EquipBase FindPlayerEquipByItemID(int itemID, int playerUniqueID)
    {
        if (null != equips && 0 < equips.Count)
        {
            foreach (EquipBase base1 in equips)
            {
                if (base1.itemID == itemID && base1.playerUniqueID == playerUniqueID)
                {
                    return base1;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only updates an item already in the list, rebuilding its table rows; an unknown uniqueID
    /// returns null and nothing is added.
    /// </summary>
    public EquipBase SetEquip(int uID, int itemID, int exp = 0, byte transcend = 0)
    {
        EquipBase equip = FindEquip(uID);
        if (null != equip)
        {
            equip.SetEquipBase(itemID, exp, transcend);
            return equip;
        }
        return null;
    }
    public EquipBase SetEquip(EquipBase setBase)
    {
        return SetEquip(setBase.uniqueID, setBase.itemID, setBase.exp, setBase.transcend);
    }

    public EquipBase AddEquip(int uID, int itemID, int exp = 0, byte transcend = 0)
    {
        EquipBase newBase = new EquipBase(uID, itemID, exp, transcend);
        return AddEquip(newBase);
    }
    /// <summary>
    /// A stored entry with the same uniqueID blocks the add only when it is valid. A new entry
    /// lacking an item row or an equip row is logged, triggers Debug.DebugBreak, and is not added.
    /// </summary>
    public EquipBase AddEquip(EquipBase addBase)
    {
        EquipBase setBase = FindEquip(addBase.uniqueID);
        if (null != setBase && setBase.isValid)
        {
            Debug.LogErrorFormat("[EQUIP] equip is exists! {0}, Org({1},{2}), New({3})", addBase.uniqueID, 
                                  setBase.itemID, setBase.equipID, addBase.itemID);
            return null;
        }
        if (false == addBase.isValid)
        {
            Debug.LogErrorFormat("[EQUIP] build is failed! ({0},{1})", addBase.uniqueID, addBase.itemID);
            Debug.DebugBreak();
            return null;
        }

        equips.Add(addBase);
        return addBase;
    }

    /// <summary>
    /// Removes the first entry with the ID and returns it, or returns null when there is none.
    /// </summary>
    public EquipBase RemoveEquip(int uID)
    {
        EquipBase removeBase = null;
        for (int idx = 0; idx < equips.Count; ++idx)
        {
            if (equips[idx].uniqueID == uID)
            {
                removeBase = equips[idx];
                equips.Remove(removeBase);
                break;
            }
        }
        return removeBase;
    }

    public void RemoveEquipByPlayerUID(int playerUID)
    {
        // IDs are collected first because removing from equips inside the foreach would make the
        // enumerator throw. A playerUID of 0 matches every unequipped item.
        List<int> removeList = new List<int>();
        if (null != equips && 0 < equips.Count)
        {
            foreach (EquipBase base1 in equips)
            {
                if (base1.playerUniqueID == playerUID)
                {
                    removeList.Add(base1.uniqueID);
                }
            }
        }

        foreach (int uID in removeList)
        {
            RemoveEquip(uID);
        }
    }

    public EquipBase OnEquip(int eqUID, int pbUID)
    {
        EquipBase findEquip = FindEquip(eqUID);
        return OnEquip(findEquip, pbUID);
    }
    /// <summary>
    /// An item already on that player with the same equipType is removed from the list entirely,
    /// not just unequipped; then the given item's owner is set. A null item is returned as null
    /// with nothing changed.
    /// </summary>
    public EquipBase OnEquip(EquipBase eqBase, int pbUID)
    {
        if (null != eqBase)
        {
            EquipBase released = FindPlayerEquipByType(eqBase.equipType, pbUID);
            if (null != released)
            {
                RemoveEquip(released.uniqueID);
            }
            eqBase.playerUniqueID = pbUID;
        }
        return eqBase;
    }

    public EquipBase UnEquip(int eqUID)
    {
        EquipBase findEquip = FindEquip(eqUID);
        return UnEquip(findEquip);
    }
    /// <summary>
    /// Owner 0 makes isEquip false; the item stays in the list.
    /// </summary>
    public EquipBase UnEquip(EquipBase eqBase)
    {
        if (null != eqBase)
        {
            eqBase.playerUniqueID = 0;
        }
        return eqBase;
    }

    public List<EquipBase> GetNoneEquips() 
    {
        List<EquipBase> unEquips = new List<EquipBase>();
        foreach (EquipBase base1 in equips)
        {
            if (false == base1.isEquip)
            {
                unEquips.Add(base1);
            }
        }
        return unEquips; 
    }
    public List<EquipBase> GetUsedEquips()
    {
        List<EquipBase> unEquips = new List<EquipBase>();
        foreach (EquipBase base1 in equips)
        {
            if (base1.isEquip)
            {
                unEquips.Add(base1);
            }
        }
        return unEquips;
    }

    /// <summary>
    /// GetNoneEquips and GetUsedEquips never return null, so these give the counts of those lists.
    /// </summary>
    public int GetNoneEquipsCount()    { return null == GetNoneEquips() ? 0 : GetNoneEquips().Count; }
    public int GetUsedEquipsCount()    { return null == GetUsedEquips() ? 0 : GetUsedEquips().Count; }

    /// <summary>
    /// Item 아이디에 해당하는 리스트.
    /// </summary>
    public List<EquipBase> GetEquipsByItemID(int itemID)
    {
        // Returns null when the manager holds no equipment at all, but an empty list when there is
        // equipment and none matches.
        if (null != equips && 0 < equips.Count)
        {
            List<EquipBase> sameItems = new List<EquipBase>();
            foreach (EquipBase base1 in equips)
            {
                if (base1.itemID == itemID)
                {
                    sameItems.Add(base1);
                }
            }
            return sameItems;
        }
        return null;
    }

    /// <summary>
    /// 같은 EquipID 리스트.
    /// </summary>
    public List<EquipBase> GetEquipsByEquipID(int equipID)
    {
        // Same null-versus-empty rule as GetEquipsByItemID, matching on equipID.
        if (null != equips && 0 < equips.Count)
        {
            List<EquipBase> sameItems = new List<EquipBase>();
            foreach (EquipBase base1 in equips)
            {
                if (base1.equipID == equipID)
                {
                    sameItems.Add(base1);
                }
            }
            return sameItems;
        }
        return null;
    }

    /// <summary>
    /// Base 타입과 같은 타입
    /// </summary>
    public List<EquipBase> GetEquipsByType(EquipBase _eqBase, bool bAdd)
    {
        // With bAdd false the given item is taken out of the result; with true it stays in when it
        // is in the list.
        if (null != _eqBase)
        {
            List<EquipBase> sameItems = GetEquipsByType(_eqBase.equipType);
            if (false == bAdd)
                sameItems.Remove(_eqBase);
            return sameItems;
        }
        return null;
    }
    public List<EquipBase> GetEquipsByType(int eqUID, bool bAdd)
    {
        return GetEquipsByType(FindEquip(eqUID), bAdd);
    }
    
    public List<EquipBase> GetEquipsByType(int equipType)
    {
        if (null != equips && 0 < equips.Count)
        {
            List<EquipBase> sameItems = new List<EquipBase>();
            foreach (EquipBase base1 in equips)
            {
                if (base1.equipType == equipType)
                {
                    sameItems.Add(base1);
                }
            }
            return sameItems;
        }
        return null;
    }
}
