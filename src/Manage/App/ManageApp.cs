/*
 * Groups manage-screen helpers. Uniform collects the user's uniform items, drops expired ones and
 * sorts the rest by equip slot, then remaining time, then stack count. Utility resolves localized
 * strings with an ID fallback and checks whether the user can afford a cost, showing a message if
 * not. It also lazily caches the currency item IDs, falling back to built-in IDs when the item
 * table has none.
 */
namespace Manage.App
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 유니폼 (강화 or 치밥) 처리 유틸
    /// 
    ///    GatherUniformItems함수로 유저가 갖고있는 r_type == 5(유니폼) 아이템 리스트를 모은다
    /// </summary>
    static internal class Uniform
    {
        /// <summary>
        /// The equip slot takes priority, so an equipped item with an expire time still counts as
        /// Equip. Only unequipped items are split by whether nExpireTime is non-zero.
        /// </summary>
        public static ItemData.EquipItemState GetEquipItemState(ItemData data)
        {
            if (data.nEquipSlot != 0)
                return ItemData.EquipItemState.Equip;
            else if (data.nExpireTime != 0)
                return ItemData.EquipItemState.HoldExpire;

            return ItemData.EquipItemState.Hold;
        }


        /// <summary>
        /// App에서 유니폼 아이템을 어느정도 정렬하여 리스트로 반환해주는 함수
        /// 유니폼들 중에서 만료된 유니폼은 제외하고 모으기 때문에 gif에 Expire 표시를 하지 않고,
        /// 만료된 유니폼들은 제외하고 리스트를 만든다.
        /// </summary>
        public static bool GatherUniformItems(ref List<ItemData> lstItems)
        {
            // A null list is created here and an existing one is cleared, so the ref list holds
            // only this call's result.
            if (null == lstItems)
                lstItems = new List<ItemData>(8);

            lstItems.Clear();

            List<ItemData> dataList;
            if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(5, out dataList))
            {
                foreach (ItemData data in dataList)
                {
                    if (!data.isExpire) // 아이템 만료시간 체크
                        lstItems.Add(data); 
                }
            }

            if (1 < lstItems.Count)
                lstItems.Sort(ItemSort.Compare);

            // Returns false when the user has no unexpired uniform, so callers can show an empty
            // state without checking Count.
            return 0 < lstItems.Count;
        }

        //유니폼 보유 리스트 정렬은 (사용, 보유, 만료) 순서로,
        //그 안에서 남은 시간은 적은 순서로 정렬된다. (남은 시간이 같으면 개수가 많은 순으로..)

        private struct ItemSort
        {
            ItemData data;
            public int order;

            /// <summary>
            /// Maps the equip slot to a rank: All is 1, A is 2, B is 3. Unequipped items rank 4
            /// when they have an expire time and 5 when permanent, so timed items come before
            /// permanent ones.
            /// </summary>
            public ItemSort(ItemData data)
            {
                this.data = data;
                this.order = 0;

                switch ((UniformBuffData.SlotType)data.nEquipSlot)
                {
                    case UniformBuffData.SlotType.All:
                        order = 1;
                        break;
                    case UniformBuffData.SlotType.A:
                        order = 2;
                        break;
                    case UniformBuffData.SlotType.B:
                        order = 3;
                        break;
                    default:
                        order = (data.nExpireTime == 0 ? 5 : 4);
                        break;
                }
            }

            public int expireTime { get { return data.nExpireTime; } }
            public int stackCount { get { return data.nStackCount; } }

            public static int Compare(ItemData left, ItemData right)
            {
                return CompareEx(new ItemSort(left), new ItemSort(right));
            }

            /// <summary>
            /// Sorts ascending by rank, then by expire time, then descending by stack count. Two
            /// unequipped timed items with times 100 and 50 order as 50 then 100. With equal times,
            /// a stack of 3 comes before a stack of 1.
            /// </summary>
            public static int CompareEx(ItemSort left, ItemSort right)
            {
                if (left.order > right.order)
                    return 1;
                else if (left.order < right.order)
                    return -1;

                if (left.expireTime > right.expireTime)
                    return 1;
                else if (left.expireTime < right.expireTime)
                    return -1;

                if (left.stackCount < right.stackCount)
                    return 1;
                else if (left.stackCount > right.stackCount)
                    return -1;

                return 0;
            }
        }
    }

    static internal class Utility
    {
        static public UserBase userBase
        {
            get { return Singleton<UserBase>.Inst; }
        }

        static public string GetString(int stringID)
        {
            string str = AppString.GetString(stringID, (int)GameSetting.Language);
            // A missing or empty string shows the numeric ID itself, such as "925246", so gaps in
            // the string table stay visible.
            return string.IsNullOrEmpty(str) ? stringID.ToString() : str;
        }

        static public string GetStringFormat(int stringID, params object[] args)
        {
            return string.Format(GetString(stringID), args);
        }

        /// <summary>
        /// When no message is given, one is built from the currency name and a shared string, with
        /// the name colored by NGUI markup. An unlisted money type leaves the name blank. The check
        /// fails only when the balance is strictly below the cost.
        /// </summary>
        static public bool IsValidByMoney(E_GAME_MONEY moneyType, long useMoney, string msg = null)
        {
            if (string.IsNullOrEmpty(msg))
            {
                string str = string.Empty;
                switch (moneyType)
                {
                    case E_GAME_MONEY.eGM_POINT: str = GetString(900083); break;
                    case E_GAME_MONEY.eGM_CASH: str = GetString(900084); break;
                    case E_GAME_MONEY.eGM_MILEAGE: str = GetString(900085); break;
                }

                msg = string.Format("[00deff]{0}[-] {1}", str, Manage.Utility.GetString(925246));
            }

            if (userBase.GetMoney(moneyType) < useMoney)
            {
                MessageUI.Active(msg, 1.5f, true, false, null, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zero means not yet looked up. Each getter fills its field on the first call and returns
        /// the cached value after that, so a later table reload is not picked up.
        /// </summary>
        static int goldItemID = 0;
        static int cashItemID = 0;
        static int mileageItemID = 0;
        static int CPIShopItemID = 0;

        static public int GetDefaultGoldItemID()
        {
            if (0 == goldItemID)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                // When the table has no game-money item, the built-in ID is used and cached just
                // like a looked-up one.
                goldItemID = null == data ? 49900001 : data.uID;
            }

            return goldItemID;
        }

        static public int GetDefaultCashItemID()
        {
            if (0 == cashItemID)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
                cashItemID = null == data ? 49900002 : data.uID;
            }

            return cashItemID;
        }

        static public int GetDefaultMileageItemID()
        {
            if (0 == mileageItemID)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
                mileageItemID = null == data ? 49900003 : data.uID;
            }

            return mileageItemID;
        }

        static public int GetDefaultCPIShopItemID()
        {
            if (0 == CPIShopItemID)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.CPIFreeCash);
                CPIShopItemID = null == data ? 49900027 : data.uID;
            }

            return CPIShopItemID;
        }
    }
}
