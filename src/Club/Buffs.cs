/*
 * Tracks a club's buff slots and its list of known buffs. The constructor builds a fixed set of
 * locked slots sized by the level table. UnLock, called through Initialize, opens the leading
 * slots allowed for the club level. Equip and UnEquip then place buff ids into open slots with an
 * expiry timer. lstBuff holds IBuff entries resolved from ClubBuffTBL, either user buffs with a
 * count or shop buffs. SetBuffEmptyList and SetBuffType keep each entry's Use or Wait type in step
 * with the slots. Lookups by ClubBuffType return nothing unless Singleton<ClubManager>.Inst.isJoin
 * is true.
 */
using System.Collections.Generic;
using Manage;

namespace Club
{
    /// <summary>
    /// One buff slot. buffID 0 means empty, and a new slot stays locked until Buffs.UnLock opens
    /// it.
    /// </summary>
    public class BuffSlot
    {
        public int          buffID       = 0;
        public int          buffIdx      = 0;
        /// <summary>
        /// Set only by Equip and kept through UnEquip, so IsEquipAtSlot can still match an emptied
        /// slot but then reports it as not equipped.
        /// </summary>
        public int          equipIdx     = 0;
        public bool         isLock       = true;
        public ExpireTimer  expireTimer  = new ExpireTimer();

        public BuffSlot()
        {
            buffID      = 0;
            buffIdx     = 0;
            equipIdx    = 0;
            isLock      = true;
            expireTimer = new ExpireTimer();
        }

        public BuffSlot(int buffIdx)
        {
            buffID      = 0;
            this.buffIdx     = buffIdx;
            equipIdx    = 0;
            isLock      = true;
            expireTimer = new ExpireTimer();
        }

        public bool isEqiup { get { return (0 < buffID) ? true : false; } }

        public void SetLock(bool bLock)
        {
            isLock = bLock;
        }

        /// <summary>
        /// Does not look at isLock. Buffs.Equip checks the lock and the unlocked range before
        /// calling this.
        /// </summary>
        public void Equip(int idx, int uID, int remainSec)
        {
            equipIdx = idx;
            buffID   = uID;
            expireTimer.Active(remainSec);
        }

        /// <summary>
        /// Only clears buffID. equipIdx and the running expireTimer keep their old values.
        /// </summary>
        public void UnEquip()
        {
            buffID   = 0;
        }
    }

    public class BuffUserData : IBuff
    {
        public ClubBuffData  data { get; set; }
        public BuffType      type { get; set; }
        public int           count;

        public BuffUserData()
        {
        }

        /// <summary>
        /// Returns false for uID 0 without a lookup, leaving data as it was. A failed table lookup
        /// stores null in data and also returns false, which makes Buffs.Add drop the object.
        /// </summary>
        public bool SetData(int uID)
        {
            if (uID == 0)
                return false;

            data = ClubBuffTBL.GetData(uID);
            if (data == null)
                return false;

            return true;
        }

        public void SetType(BuffType type)
        {
            this.type = type;
        }

        public void RefreshCount(int _count)
        {
            count = _count;
        }
    }

    public class BuffShopData : IBuff
    {
        public ClubBuffData  data { get; set; }
        public BuffType      type { get; set; }

        public GoodsData     goodsData = null;

        public BuffShopData()
        {
        }

        public bool SetData(int uID)
        {
            if (uID == 0)
                return false;

            data = ClubBuffTBL.GetData(uID);
            if (data == null)
                return false;

            return true;
        }

        public void SetType(BuffType type)
        {
            this.type = type;
        }
    }

    public class Buffs
    {
        public List<IBuff>      lstBuff         { get; private set; }
        public List<BuffSlot>   buffSlot        { get; private set; }
        /// <summary>
        /// Number of leading slots open for equipping, taken from the level table's buffSlotCount
        /// by UnLock. Slots at or past this index are locked.
        /// </summary>
        public int              unLockSlotCount { get; set; }
        public int              maxSlotCount
        {
            get { return Singleton<ClubLevelUpTBL>.Inst.maxSlotCount; }
        }

        public Buffs()
        {
            lstBuff = new List<IBuff>();

            // Slots are created once, each with buffIdx equal to its list position, and all start
            // locked.
            buffSlot = new List<BuffSlot>(maxSlotCount);
            for (int idx = 0; idx < maxSlotCount; idx++)
                buffSlot.Add(new BuffSlot(idx));
        }

        public void Initialize(int clubLevel)
        {
            UnLock(clubLevel);
        }

        /// <summary>
        /// Succeeds only when idx names an unlocked slot below unLockSlotCount, and an occupied
        /// slot is overwritten. Example: with unLockSlotCount 2, Equip(3, ...) stops the loop at i
        /// = 2 and returns false.
        /// </summary>
        public bool Equip(int idx, int uID, int remainSec)
        {
            for (int i = 0; i < buffSlot.Count; i++)
            {
                if ((unLockSlotCount <= i))
                    break;

                if (buffSlot[i].isLock == true)
                    continue;

                if (i == idx)
                {
                    buffSlot[i].Equip(idx, uID, remainSec);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears only the first unlocked slot holding uID. A copy of the buff in a locked slot is
        /// left in place.
        /// </summary>
        public void UnEquip(int uID)
        {
            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (buffSlot[i].isEqiup == false || buffSlot[i].isLock == true)
                    continue;

                if (buffSlot[i].buffID == uID)
                {
                    buffSlot[i].UnEquip();
                    break;
                }
            }
        }

        /// <summary>
        /// An unknown level leaves locks and unLockSlotCount unchanged. Example: buffSlotCount 3
        /// with five slots unlocks indexes 0–2 and locks 3–4. Locking does not unequip, so a locked
        /// slot keeps its buffID.
        /// </summary>
        public void UnLock(int clubLevel)
        {
            ClubLevelUpData data = ClubLevelUpTBL.GetData(clubLevel);
            if (data == null) return;
            unLockSlotCount = data.buffSlotCount;

            for (int i = 0; i < buffSlot.Count; i++)
                buffSlot[i].SetLock(unLockSlotCount <= i);
        }

        /// <summary>
        /// Empties every slot, locked ones included, without changing locks or unLockSlotCount.
        /// </summary>
        public void ResetSlot()
        {
            for (int i = 0; i < buffSlot.Count; i++)
                buffSlot[i].UnEquip();
        }

        /// <summary>
        /// Entries without table data are ignored, and this is what filters out empty slots in
        /// SetBuffEmptyList.
        /// </summary>
        public void Add(IBuff _buff)
        {
            if (_buff.data == null)
                return;

            lstBuff.Add(_buff);
        }

        public IBuff Get(int uID)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (lstBuff[i].data.uID == uID)
                {
                    return lstBuff[i];
                }
            }
            return null;
        }

        public void Remove(int uID)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (lstBuff[i].data.uID == uID)
                {
                    lstBuff.Remove(lstBuff[i]);
                }
            }
        }

        /// <summary>
        /// Only the buff list is cleared. Slots and their equipped ids stay.
        /// </summary>
        public void Clear()
        {
            lstBuff.Clear();
        }

        /// <summary>
        /// Makes sure each slot's buff has an entry. IsContainBuff marks an existing entry Use;
        /// otherwise a new BuffUserData with type Use and count 0 is built. Example: with slots 7,
        /// 0, 9 and only 7 listed, an entry for 9 is added if the table has it, while slot 0 fails
        /// SetData and Add drops it.
        /// </summary>
        public void SetBuffEmptyList()
        {
            if (lstBuff == null || buffSlot == null)
                return;

            for (int i = 0; i < buffSlot.Count; i++)
            {
                BuffSlot buffslot = buffSlot[i];
                if (buffslot == null)
                    continue;

                if (IsContainBuff(buffslot.buffID))
                    continue;

                BuffUserData buffdata = new BuffUserData();
                buffdata.SetData(buffslot.buffID);
                buffdata.SetType(BuffType.Use);
                buffdata.RefreshCount(0);
                Add(buffdata);
            }      
        }

        /// <summary>
        /// Besides the lookup, a match is switched to BuffType.Use, so this containment check
        /// changes state.
        /// </summary>
        public bool IsContainBuff(int uID)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (lstBuff[i].data.uID == uID)
                {
                    lstBuff[i].SetType(BuffType.Use);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A buff held by any slot is marked in use; otherwise it is marked waiting.
        /// </summary>
        public   void SetBuffType()
        {
            // 버프 타입 Set
            for (int i = 0; i < lstBuff.Count; i++)
            {
                // With no slots at all, every entry becomes Wait. Otherwise each mismatch writes
                // Wait, and a match writes Use and stops. Locked slots are compared too.
                if (buffSlot.Count == 0)
                {
                    lstBuff[i].SetType(BuffType.Wait);
                }
                else
                { 
                    for (int j = 0; j < buffSlot.Count; j++)
                    {
                        if (buffSlot[j].buffID == lstBuff[i].data.uID)
                        {
                            lstBuff[i].SetType(BuffType.Use);
                            break;
                        }
                        else
                            lstBuff[i].SetType(BuffType.Wait);
                    }
                }
            }
        }

        /// <summary>
        /// Only BuffUserData entries carry a count, so shop entries are skipped by the as-cast.
        /// Every matching user entry is updated, not just the first.
        /// </summary>
        public   void RefreshCount(int uID, int remainCount)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                BuffUserData buffdata = lstBuff[i] as BuffUserData;
                if (buffdata == null)
                    continue;

                if (buffdata.data.uID == uID)
                {
                    buffdata.RefreshCount(remainCount);
                }
            }
        }

        /// <summary>
        /// Scans equipped slots, locked ones included, and looks up each buff's table row to
        /// compare its buffType.
        /// </summary>
        public   bool IsUseBuff(ClubBuffType type)
        {
            if (Singleton<ClubManager>.Inst.isJoin == false)
                return false;

            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (buffSlot[i].isEqiup)
                {
                    ClubBuffData data = ClubBuffTBL.GetData(buffSlot[i].buffID);
                    if (data != null && data.buffType == type)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same scan as IsUseBuff, but returns the first matching row instead of true.
        /// </summary>
        public   ClubBuffData GetBuffSlotByType(ClubBuffType type)
        {
            if (Singleton<ClubManager>.Inst.isJoin == false)
                return null;

            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (buffSlot[i].isEqiup)
                {
                    ClubBuffData data = ClubBuffTBL.GetData(buffSlot[i].buffID);
                    if (data != null && data.buffType == type)
                        return data;
                }
            }
            return null;
        }
            
        /// <summary>
        /// Matches on equipIdx, not on position. Equip(2, ...) sets slot 2's equipIdx to 2, so a
        /// query for 2 passes slots 0 and 1, which are still 0, and returns slot 2's isEqiup.
        /// </summary>
        public   bool IsEquipAtSlot(int selIdx)
        {
            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (buffSlot[i].equipIdx == selIdx)
                    return buffSlot[i].isEqiup;
            }
            return false;
        }
    }

}
