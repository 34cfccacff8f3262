/*
 * Holds selection state for the player-equipment screens. This covers the chosen player card,
 * player sort and filter settings kept in a PlayerSetInfo, equipment sort and filter, a step value
 * and three kinds of equipment selection. The setters keep the list selection (equipBase), the
 * player-mode item and the equipment-mode item mutually exclusive. Selecting the same item again
 * clears it, so each setter acts as a toggle. Derived getters return 0, false or null when nothing
 * is selected.
 */
using System;
using TeamManage;
using TeamManage.Equip;
using UnityEngine;

namespace PlayerEquipManage
{
    public class SetInfo
    {
        #region card info
        public class CardInfo
        {
            public PlayerBase player { get; private set; }
            /// <summary>
            /// 0 when no player is set, so isValid is false for an empty card and for any
            /// non-positive unique ID.
            /// </summary>
            public int uID { get { return null == player ? 0 : player.uniqueID; } }
            public bool isValid { get { return 0 < uID; } }
            /// <summary>
            /// True only when the player's equipment reports at least one set.
            /// </summary>
            public bool isSetEquip { get { return player == null ? false : 0 < player.equipment.GetSetCount(); } }

            public CardInfo()
            {
                Reset();
            }

            public void SetCard(PlayerBase _player)
            {
                player = null;
                player = _player;
            }

            public void Reset()
            {
                player = null;
            }
        }
        #endregion card info

        /// <summary>
        /// selCardInfo is only assigned here, so the card-based getters below always have a card to
        /// read.
        /// </summary>
        public SetInfo()
        {
            selCardInfo = new CardInfo();
            playerSetInfo = new TeamManage.PlayerSetInfo();
        }

        public CardInfo selCardInfo { get; private set; }
        /// <summary>
        /// These getters delegate to the card, so they give null, 0 and false until SetPlayer is
        /// called.
        /// </summary>
        public PlayerBase selPlayer { get { return selCardInfo.player; } }
        public int selPlayerUID { get { return selCardInfo.uID; } }
        public bool isSelPlayer { get { return selCardInfo.isValid; } }
        public bool isSetEquip { get { return selCardInfo.isSetEquip; } }

        public int showItemID { get; private set; }
        public bool isShowItem { get { return 0 < showItemID ? true : false; } }

        public TeamManage.PlayerSetInfo playerSetInfo;
        public RosterType rosterFilterType
        {
            get { return playerSetInfo.rosterType; }
        }

        public PlayerFilterType posFilterType
        {
            get { return playerSetInfo.filterType; }
        }

        public TeamManage.Equip.PlayerSortType playerSortType
        {
            get { return playerSetInfo.sortType; }
        }

        public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
        public EquipBase equipBase { get; private set; }
        public PlayerEquipData eqItemData { get { return null == equipBase ? null : equipBase.equipData; } }
        public int eqUniqueID { get { return null == equipBase ? 0 : equipBase.uniqueID; } }
        public int eqItemID { get { return null == equipBase ? 0 : equipBase.itemID; } }
        public bool isEQData
        {
            get { return null == equipBase ? false : equipBase.isEQData; }
        }
        public EquipBase playerModeEQBase { get; private set; }
        public int playerModeEQUID
        {
            get { return null == playerModeEQBase ? 0 : playerModeEQBase.uniqueID; }
        }
        public int playerModeEQItemID
        {
            get { return null == playerModeEQBase ? 0 : playerModeEQBase.itemID; }
        }

        /// <summary>
        /// Needs a non-null reference and the equipment's own isValid; a non-null but invalid
        /// reference counts as no selection.
        /// </summary>
        public bool isPlayerModeItem { get { return null != playerModeEQBase && playerModeEQBase.isValid; } }

        public EquipBase equipModeEQBase { get; private set; }
        public int equipModeEQUID
        {
            get { return null == equipModeEQBase ? 0 : equipModeEQBase.uniqueID; }
        }
        public int equipModeEQItemID
        {
            get { return null == equipModeEQBase ? 0 : equipModeEQBase.itemID; }
        }

        public bool isEquipModeItem { get { return null != equipModeEQBase && equipModeEQBase.isValid; } }

        public EquipSortType equipSortType { get; private set; }
        public EquipFilterType equipFilterType { get; private set; }

        public StepType stepType { get; private set; }

        /// <summary>
        /// Changing the player clears only the player-mode item; the equipment-mode item and the
        /// list selection stay.
        /// </summary>
        public void SetPlayer(PlayerBase player)
        {
            selCardInfo.SetCard(player);
            ResetPlayerModeEquip();
        }

        /// <summary>
        /// Also resets the player sort and filter settings through Initialize.
        /// </summary>
        public void ResetSelPlayer()
        {
            selCardInfo.Reset();
            playerSetInfo.Initialize();
            ResetPlayerModeEquip();
        }

        public void SetShowItem(int itemID)
        {
            showItemID = itemID;
        }

        public void SetSortType(TeamManage.Equip.PlayerSortType type)
        {
            playerSetInfo.SetSortType(type);
        }


        public void SetRosterFilterType(RosterType type)
        {
            playerSetInfo.SetRosterType(type);
        }


        public void SetPosFilterType(PlayerFilterType type)
        {
            playerSetInfo.SetFilterType(type);
        }
        public void SetEquipFilterType(EquipFilterType type)
        {
            equipFilterType = type;
        }
        public void SetEquipSortType(EquipSortType type)
        {
            equipSortType = type;
        }

        /// <summary>
        /// Clears the list selection only when it holds EQ data, and clears a valid player-mode
        /// item, then toggles. Asking for the current item ID clears it: selecting item 500 twice
        /// leaves no equipment-mode item. An itemID of 0 with nothing selected also matches (0 ==
        /// 0) and just clears.
        /// </summary>
        public void SetEquipModeItemID(int itemID)
        {
            if (isEQData)
            {
                ResetEquipListEquipID();
            }

            if (isPlayerModeItem)
            {
                ResetPlayerModeEquip();
            }

            if (equipModeEQItemID == itemID)
            {
                ResetEquipModeEquip();
                return;
            }

            // Looks up by item ID within the selected player's equipment, passing UID 0 when no
            // player is selected. A null result counts as no selection for isEquipModeItem.
            equipModeEQBase = equipMgr.FindPlayerEquipByItemID(itemID, selPlayerUID);
        }

        public void ResetEquipModeEquip()
        {
            equipModeEQBase = null;
        }

        /// <summary>
        /// Mirror of SetEquipModeItemID with the two modes swapped.
        /// </summary>
        public void SetPlayerModeItemID(int itemID)
        {
            if (isEQData)
            {
                ResetEquipListEquipID();
            }

            if (isEquipModeItem)
            {
                ResetEquipModeEquip();
            }

            if (playerModeEQItemID == itemID)
            {
                ResetPlayerModeEquip();
                return;
            }

            playerModeEQBase = equipMgr.FindPlayerEquipByItemID(itemID, selPlayerUID);
        }

        public void ResetPlayerModeEquip()
        {
            playerModeEQBase = null;
        }

        /// <summary>
        /// Clears both mode selections, then toggles the list selection. The same equipment (by
        /// Equals) clears it, any other replaces it, and null clears it too.
        /// </summary>
        public void SetSelectEquip(EquipBase _eqBase)
        {
            if (isEquipModeItem)
                ResetEquipModeEquip();

            if (isPlayerModeItem)
                ResetPlayerModeEquip();

            if (IsEqurlsByEQListData(_eqBase))
            {
                ResetEquipListEquipID();
            }
            else
            {
                equipBase = _eqBase;
            }
        }

        bool IsEqurlsByEQListData(EquipBase _eqBase)
        {
            return (null != equipBase && null != _eqBase && equipBase.Equals(_eqBase));
        }

        public void ResetEquipListEquipID()
        {
            equipBase = null;
        }

        public void SetStepType(StepType type)
        {
            stepType = type;
        }

    }    
}
