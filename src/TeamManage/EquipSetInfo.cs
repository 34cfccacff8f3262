/*
 * Holds the current equipment sort and filter choice. Outside this class the properties are
 * read-only and change only through SetSortType and SetFilterType.
 */
using UnityEngine;

namespace TeamManage
{
    public class EquipSetInfo
    {
        public TeamManage.Equip.EquipSortType sortType { get; private set; }
        public TeamManage.Equip.EquipFilterType filterType { get; private set; }

        /// <summary>
        /// A new instance starts sorted by High, with every equipment type shown (All).
        /// </summary>
        public EquipSetInfo()    
        {
            // 세팅 기본 정보. for equipment
            sortType = TeamManage.Equip.EquipSortType.High;
            filterType = TeamManage.Equip.EquipFilterType.All;
        }

        public void SetFilterType(TeamManage.Equip.EquipFilterType type)
        {
            filterType = type;
        }

        public void SetSortType(TeamManage.Equip.EquipSortType type)
        {
            sortType = type;
        }
    }
}
