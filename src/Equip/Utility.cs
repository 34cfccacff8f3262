/*
 * Maps equipment filter and sort choices to display strings, converts between filter types and
 * equipment types, decides whether an item passes a filter, and reads upgrade, transcend and cost
 * data from the equipment grade tables. The name overloads take either screen's SetInfo or an
 * equipment type and funnel into the EquipFilterType and EquipSortType versions, which return an
 * empty string for null or unmatched input. The IsFilter overloads settle the group filters (All,
 * Pitcher, Batter) and the BatterGuard filter themselves before falling back to
 * GetEquipTypeByFilterType for an exact type match, because that mapper has no case for those
 * four. The upgrade helpers look up one EquipPartsGradeTBL row by grade and type and return null,
 * 0 or false when there is no such row. The class keeps no state of its own, and it reads the item
 * and equipment managers from their singletons on each call.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Manage;
using TeamManage.Equip;

namespace Equip
{
    public static class Utility
    {
        /// <summary>
        /// A null setInfo yields an empty string; otherwise the stored filter type goes through the
        /// EquipFilterType overload.
        /// </summary>
        public static string GetCurFilterName(PlayerEquipManage.SetInfo setInfo)
        {
            if (setInfo == null)
                return string.Empty;

            return Equip.Utility.GetCurFilterName(setInfo.equipFilterType);
        }

        /// <summary>
        /// Same as the PlayerEquipManage overload, but for the upgrade screen's SetInfo.
        /// </summary>
        public static string GetCurFilterName(EquipUpgrade.SetInfo setInfo)
        {
            if (setInfo == null)
                return string.Empty;

            return Equip.Utility.GetCurFilterName(setInfo.equipFilterType);
        }

        /// <summary>
        /// Names an equipment type by its filter. ElbowGuard and AnkleGuard both get the
        /// BatterGuard filter's name, and a type the mapper does not list gets the BatterGoggles
        /// name through its fallback.
        /// </summary>
        public static string GetCurFilterName(EquipType _type)
        {
            var filterType = Equip.Utility.GetFilterTypeByEquipType(_type);
            return Equip.Utility.GetCurFilterName(filterType);
        }

        public static string GetCurFilterName(EquipFilterType type)
        {
            // Single-part filters are matched first, and each one is resolved to a localized
            // string through Manage.Utility.GetString.
            switch (type)
            {
                case TeamManage.Equip.EquipFilterType.BatterGoggles:
                return Manage.Utility.GetString(929094);
                case TeamManage.Equip.EquipFilterType.Bat:
                return Manage.Utility.GetString(929095);
                case TeamManage.Equip.EquipFilterType.BatterGlove:
                return Manage.Utility.GetString(929096);
                case TeamManage.Equip.EquipFilterType.BatterDefGlove:
                return Manage.Utility.GetString(929097);
                case TeamManage.Equip.EquipFilterType.BatterGuard:
                return Manage.Utility.GetString(929098);
                case TeamManage.Equip.EquipFilterType.BatterSpikes:
                return Manage.Utility.GetString(929099);
                case TeamManage.Equip.EquipFilterType.PitcherGoggles:
                return Manage.Utility.GetString(929088);
                case TeamManage.Equip.EquipFilterType.PitcherBubblegum:
                return Manage.Utility.GetString(929089);
                case TeamManage.Equip.EquipFilterType.PitcherNecklace:
                return Manage.Utility.GetString(929090);
                case TeamManage.Equip.EquipFilterType.PitcherGlove:
                return Manage.Utility.GetString(929091);
                case TeamManage.Equip.EquipFilterType.PitcherRosinbag:
                return Manage.Utility.GetString(929092);
                case TeamManage.Equip.EquipFilterType.PitcherSpikes:
                return Manage.Utility.GetString(929093);
            }

            // The group filters All, Pitcher and Batter are handled in a second switch; a value
            // that neither switch matches returns an empty string.
            switch (type)
            {
                case TeamManage.Equip.EquipFilterType.All:
                return Manage.Utility.GetString(929029);
                case TeamManage.Equip.EquipFilterType.Pitcher:
                return Manage.Utility.GetString(929030);
                case TeamManage.Equip.EquipFilterType.Batter:
                return Manage.Utility.GetString(929031);
            }

            return string.Empty;
        }

        public static string GetCurSortName(EquipUpgrade.SetInfo setInfo)
        {
            if (setInfo == null)
                return string.Empty;

            return Equip.Utility.GetCurSortName(setInfo.equipSortType);
        }

        public static string GetCurSortName(PlayerEquipManage.SetInfo setInfo)
        {
            if (setInfo == null)
                return string.Empty;

            return Equip.Utility.GetCurSortName(setInfo.equipSortType);
        }

        /// <summary>
        /// Maps the three sort orders to localized labels; any other value gives an empty string.
        /// </summary>
        public static string GetCurSortName(EquipSortType type)
        {
            switch (type)
            {
                case TeamManage.Equip.EquipSortType.High:
                return Manage.Utility.GetString(929027);
                case TeamManage.Equip.EquipSortType.Low:
                return Manage.Utility.GetString(929028);
                case TeamManage.Equip.EquipSortType.Latest:
                return Manage.Utility.GetString(929026);
            }

            return string.Empty;
        }

        /// <summary>
        /// This is the inverse of GetFilterTypeByEquipType for single-part filters. All, Pitcher,
        /// Batter and BatterGuard have no case here and fall back to BatterGoggles, so callers must
        /// handle those filters before calling, as the IsFilter overloads do.
        /// </summary>
        public static EquipType GetEquipTypeByFilterType(EquipFilterType type)
        {
            switch (type)
            {
                case TeamManage.Equip.EquipFilterType.BatterGoggles:
                return EquipType.BatterGoggles;
                case TeamManage.Equip.EquipFilterType.Bat:
                return EquipType.Bat;
                case TeamManage.Equip.EquipFilterType.BatterGlove:
                return EquipType.BatterGlove;
                case TeamManage.Equip.EquipFilterType.BatterDefGlove:
                return EquipType.BatterDefGlove;
                case TeamManage.Equip.EquipFilterType.BatterSpikes:
                return EquipType.BatterSpikes;
                case TeamManage.Equip.EquipFilterType.PitcherGoggles:
                return EquipType.PitcherGoggles;
                case TeamManage.Equip.EquipFilterType.PitcherBubblegum:
                return EquipType.PitcherBubblegum;
                case TeamManage.Equip.EquipFilterType.PitcherNecklace:
                return EquipType.PitcherNecklace;
                case TeamManage.Equip.EquipFilterType.PitcherGlove:
                return EquipType.PitcherGlove;
                case TeamManage.Equip.EquipFilterType.PitcherRosinbag:
                return EquipType.PitcherRosinbag;
                case TeamManage.Equip.EquipFilterType.PitcherSpikes:
                return EquipType.PitcherSpikes;
            }

            return EquipType.BatterGoggles;
        }

        /// <summary>
        /// Several equipment types share one filter: ElbowGuard, AnkleGuard and BatterGuard all map
        /// to the BatterGuard filter. Any type not listed maps to BatterGoggles. Mapping back
        /// through GetEquipTypeByFilterType therefore does not always return the starting type; for
        /// example, ElbowGuard goes to BatterGuard and then to BatterGoggles.
        /// </summary>
        public static EquipFilterType GetFilterTypeByEquipType(EquipType type)
        {
            switch (type)
            {
                case EquipType.BatterGoggles:
                return TeamManage.Equip.EquipFilterType.BatterGoggles;
                case EquipType.Bat:
                return TeamManage.Equip.EquipFilterType.Bat;
                case EquipType.BatterGlove:
                return TeamManage.Equip.EquipFilterType.BatterGlove;
                case EquipType.BatterDefGlove:
                return TeamManage.Equip.EquipFilterType.BatterDefGlove;
                case EquipType.ElbowGuard:
                case EquipType.AnkleGuard:
                case EquipType.BatterGuard:
                return TeamManage.Equip.EquipFilterType.BatterGuard;
                case EquipType.BatterSpikes:
                return TeamManage.Equip.EquipFilterType.BatterSpikes;
                case EquipType.PitcherGoggles:
                return TeamManage.Equip.EquipFilterType.PitcherGoggles;
                case EquipType.PitcherBubblegum:
                return TeamManage.Equip.EquipFilterType.PitcherBubblegum;
                case EquipType.PitcherNecklace:
                return TeamManage.Equip.EquipFilterType.PitcherNecklace;
                case EquipType.PitcherGlove:
                return TeamManage.Equip.EquipFilterType.PitcherGlove;
                case EquipType.PitcherRosinbag:
                return TeamManage.Equip.EquipFilterType.PitcherRosinbag;
                case EquipType.PitcherSpikes:
                return TeamManage.Equip.EquipFilterType.PitcherSpikes;
            }
            return TeamManage.Equip.EquipFilterType.BatterGoggles;
        }

        /// <summary>
        /// Checks an item against the upgrade screen's filter using table data found by item ID,
        /// and an item with no equip data never passes. The group filters test the pitcher or
        /// batter flag, BatterGuard accepts elbow and ankle guards, and every other filter needs an
        /// exact equipment type match.
        /// </summary>
        public static bool IsFilter(EquipUpgrade.SetInfo setInfo, EquipBase itemData)
        {
            PlayerEquipData equipData;
            if (Manage.Utility.GetEquipData(itemData.itemID, out equipData))
            {
                switch (setInfo.equipFilterType)
                {
                    case TeamManage.Equip.EquipFilterType.All:
                    return true;
                    case TeamManage.Equip.EquipFilterType.Pitcher:
                    return equipData.isPitcher;
                    case TeamManage.Equip.EquipFilterType.Batter:
                    return equipData.isBatter;
                }

                // Handled separately because the type mapper has no BatterGuard case and would
                // compare against BatterGoggles.
                if (setInfo.equipFilterType == TeamManage.Equip.EquipFilterType.BatterGuard)
                {
                    return equipData.enum_EquipType == EquipType.ElbowGuard || EquipType.AnkleGuard == equipData.enum_EquipType;
                }

                var equipType = Equip.Utility.GetEquipTypeByFilterType(setInfo.equipFilterType);
                return equipType == equipData.enum_EquipType;
            }

            return false;
        }

        /// <summary>
        /// Works like the upgrade-screen overload but also ties the item to the selected player's
        /// role. Under All, the item's pitcher flag must equal the player's, so a player whose
        /// isPitcher is false sees only items whose isPitcher is false. Pitcher and Batter need
        /// both the player and the item to be on that side, and BatterGuard adds the elbow or ankle
        /// guard test.
        /// </summary>
        public static bool IsFilter(PlayerEquipManage.SetInfo setInfo, EquipBase _eqBase)
        {
            PlayerEquipData equipData;
            if (Manage.Utility.GetEquipData(_eqBase.itemID, out equipData))
            {
                EquipFilterType type = setInfo.equipFilterType;
                switch (type)
                {
                    case TeamManage.Equip.EquipFilterType.All:
                    return (setInfo.selPlayer.isPitcher == equipData.isPitcher);
                    case TeamManage.Equip.EquipFilterType.Pitcher:
                    return (setInfo.selPlayer.isPitcher && equipData.isPitcher);
                    case TeamManage.Equip.EquipFilterType.Batter:
                    return (!setInfo.selPlayer.isPitcher && equipData.isBatter);
                    case TeamManage.Equip.EquipFilterType.BatterGuard:
                    return (!setInfo.selPlayer.isPitcher && equipData.isBatter && (equipData.enum_EquipType == EquipType.ElbowGuard || EquipType.AnkleGuard == equipData.enum_EquipType));
                }
                // For single-part filters, the item's side must fit the player's role before the
                // exact type comparison counts.
                bool isEquipTypeFiltering = (setInfo.selPlayer.isPitcher && equipData.isPitcher || !setInfo.selPlayer.isPitcher && equipData.isBatter);
                return (isEquipTypeFiltering && Equip.Utility.GetEquipTypeByFilterType(setInfo.equipFilterType) == equipData.enum_EquipType);
            }

            return false;
        }

        /// <summary>
        /// Reads the pitcher, batter and type fields straight from the EquipBase instead of looking
        /// up table data. A null item, or one whose isEQData is false, fails every filter.
        /// </summary>
        public static bool IsFilter(EquipFilterType filter, EquipBase _eqBase)
        {
            if (_eqBase != null && _eqBase.isEQData == true)
            {
                switch (filter)
                {
                    case TeamManage.Equip.EquipFilterType.All:
                    return true;
                    case TeamManage.Equip.EquipFilterType.Pitcher:
                    return (_eqBase.isPitcher);
                    case TeamManage.Equip.EquipFilterType.Batter:
                    return (_eqBase.isBatter);
                }

                if (filter == TeamManage.Equip.EquipFilterType.BatterGuard)
                {
                    return _eqBase.enum_EquipType == EquipType.ElbowGuard || EquipType.AnkleGuard == _eqBase.enum_EquipType;
                }

                var equipType = Equip.Utility.GetEquipTypeByFilterType(filter);
                return equipType == _eqBase.enum_EquipType;
            }
            return false;
        }

        /// <summary>
        /// Converts the type to its filter first, so ElbowGuard, AnkleGuard and BatterGuard all
        /// test as the BatterGuard filter and accept either guard.
        /// </summary>
        public static bool IsFilter(EquipType filter, EquipBase _eqBase)
        {
            var upgradeFilterType = Equip.Utility.GetFilterTypeByEquipType(filter);
            return IsFilter(upgradeFilterType, _eqBase);
        }

        /// <summary>
        /// True only if every material item is owned in at least the needed stack count. A missing
        /// item is false. With no table row the list is null, and the result is false.
        /// </summary>
        public static bool IsPossibleTranscend(int equipGrade, int equipType)
        {
            var itemIDs = GetUpgradeMaterialItems(equipGrade, equipType);
            if (itemIDs == null)
                return false;
            foreach (var item in itemIDs)
            {
                var itemData = Singleton<ItemManager>.Inst.GetItemByItemID(item.itemID);
                if (itemData == null)
                    return false;
                // Example: a row that needs 3 of an item when only 2 are stacked fails here, and
                // the loop stops at the first shortfall.
                if (item.itemCount > itemData.nStackCount)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the lstTranscends list of the grade row for this grade and type, or null when
        /// the table has no such row; IsPossibleTranscend relies on that null.
        /// </summary>
        public static List<EquipPartsTranscendData> GetUpgradeMaterialItems(int equipGrade, int equipType)
        {
            var eqPartsGradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (eqPartsGradeData == null) return null;

            return eqPartsGradeData.lstTranscends;
        }

        public static int GetUpgradeProbStringID(int equipGrade, int equipType)
        {
            var eqPartsGradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (eqPartsGradeData == null) return 0;

            // The probability is scaled so that 100000000 means 100 percent, and it becomes a
            // whole percentage by truncation. For example, 50000000 gives 50 and 12345678 gives
            // 12, and that number is then the key into ManageEnchantPerStringTBL.
            var prob = (int)((eqPartsGradeData.probability / 100000000.0f) * 100.0f);
            // A negative percentage skips the lookup; both that case and a missing string row
            // return 0.
            ManageEnchantPerStringData emEnchantStrData = (0 <= prob) ? ManageEnchantPerStringTBL.GetData(prob) :null;
            if (emEnchantStrData == null) return 0;

            return emEnchantStrData.stringID;
        }

        /// <summary>
        /// Finds the equipment that an upgrade of this one produces. With a positive
        /// transcendItemID, that ID is the answer. Otherwise it takes the first EquipListTBL entry
        /// of the same equipment type, one grade higher, with the same first added stat type. A
        /// result of 0 means no next entry was found or the current ID has no row.
        /// </summary>
        public static int GetUpgradeNextEquipID(int currEquipUID)
        {
            var eqData = EquipListTBL.GetData(currEquipUID);
            if (eqData == null) return 0;

            var nextEquipID = 0;
            if (eqData.transcendItemID <= 0)
            {
                // Only addStat[0] is compared, so the next item is chosen by the first added
                // stat's type alone.
                var data = EquipListTBL.GetDataList(eqData.equipType, eqData.grade + 1, (int)eqData.addStat[0].statType);
                if (0 < data.Count)
                {
                    nextEquipID = data[0].uniqueID;
                }
            }
            else
            {
                nextEquipID = eqData.transcendItemID;
            }

            return nextEquipID;
        }

        /// <summary>
        /// Fills in the upgrade price. It returns false only when there is no grade row; with a row
        /// it returns true even if both prices are negative, leaving cost type 0 and value 0.
        /// </summary>
        public static bool GetUpgradeCostInfo(int equipGrade, int equipType, out int costType, out long costValue)
        {
            costType = 0;
            costValue = 0;

            var eqPartsGradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (eqPartsGradeData == null) return false;

            // The needCostGold price wins whenever it is non-negative, so a row with 0 there and
            // 500 in needCostCash reports cost type 101 with value 0. needCostCash, with type 102,
            // is used only when needCostGold is negative.
            if (0 <= eqPartsGradeData.needCostGold)
            {
                costType = 101;
                costValue = eqPartsGradeData.needCostGold;
            }
            else if (0 <= eqPartsGradeData.needCostCash)
            {
                costType = 102;
                costValue = eqPartsGradeData.needCostCash;
            }
            return true;
        }

        /// <summary>
        /// Works like GetUpgradeCostInfo but for the restore price. The value starts at -1 and is
        /// set only when restoreCost is non-negative and restoreCostType is positive, and the
        /// table's cost type goes through ConvertByCostType to an item category.
        /// </summary>
        public static bool GetUpgradeRestoreCostInfo(int equipGrade, int equipType, out int costType, out long costValue)
        {
            costType = 0;
            costValue = -1;

            var eqPartsGradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (eqPartsGradeData == null) return false;

            if (0 <= eqPartsGradeData.restoreCost && 0 < eqPartsGradeData.restoreCostType)
            {
                costType = (int)ConvertByCostType(eqPartsGradeData.restoreCostType);
                costValue = eqPartsGradeData.restoreCost;
            }
            
            return true;
        }

        /// <summary>
        /// Table codes 1, 2 and 3 map to GameMoney, Cash and Mileage; any other code also falls
        /// back to GameMoney.
        /// </summary>
        private static ITEM_EFFECT_CATEGORY ConvertByCostType(int costType)
        {
            switch (costType)
            {
                case 1:
                return ITEM_EFFECT_CATEGORY.GameMoney;
                case 2:
                return ITEM_EFFECT_CATEGORY.Cash;
                case 3:
                return ITEM_EFFECT_CATEGORY.Mileage;
            }
            return ITEM_EFFECT_CATEGORY.GameMoney;
        }

        /// <summary>
        /// Reads the singleton on every access instead of caching it.
        /// </summary>
        static private EquipManager equipMgr
        {
            get { return Singleton<EquipManager>.Inst; }
        }

        static public EquipEventInfo GetEquipEventInfo(EquipEventType evType)
        {
            return equipMgr.GetEquipEventInfo(evType);
        }

        /// <summary>
        /// Scans every PlayerEquip item row in order and returns the first whose itemEffectValue
        /// equals the equipment ID, or null when none matches.
        /// </summary>
        public static ItemTBLData GetItemTBLDataByEquipID(int equipID)
        {
            List<ItemTBLData> list = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.PlayerEquip);
            if (0 < list.Count)
            {
                foreach (ItemTBLData itemData in list)
                {
                    if (itemData.itemEffectValue == equipID)
                    {
                        return itemData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Assigns the equipment grade atlas only when the sprite has no atlas or its atlas has no
        /// texture, then sets the sprite name. The same sprite is returned for chaining, and a null
        /// sprite passes through untouched.
        /// </summary>
        public static UISprite SetEquipGrade(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                if (null == ui.atlas || null == ui.atlas.texture)
                {
                    ui.atlas = GetEquipGradeAtlas();
                }
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        public static UIAtlas GetEquipGradeAtlas()
        {
            // Loads the A_EQUIP object from the UIAtlas assets on each call, and returns null when
            // the object or its UIAtlas component cannot be obtained.
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_EQUIP");
            return (null != go) ? go.GetComponent<UIAtlas>() : null;
        }
    }
}
