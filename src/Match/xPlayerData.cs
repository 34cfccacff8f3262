/*
 * Holds one player's match input and converts it into a PlayerBase. BuildPlayer creates the card
 * through PlayerFactory from the ID, enchant and exp, then copies lineup slots, condition,
 * stamina, the rental flag, the unique ID, training stats, the skill and the equipment. Positions
 * and lineup indices outside their enum ranges collapse to NONE or None.
 */
using Manage;
using UnityEngine;

namespace Match
{
    public class xPlayerData
    {
        public int uniqueID;    // 유니크아이디
        public int playerID;    // 선수ID
        public int enchant;     // 강화치
        public int condition;   // 컨디션상태
        public int batter_order;
        public int pitcher_order;
        public int exp;
        public int[] addStat;   // 훈련으로 강해진 능력치보정값 { 0:컨택, 1:파워, 2:스피드,... }
        public int skillID;     // 발동스킬아이디
        public int[] equipItemIDs; // 아이템 인벤토리 UniqueID 리스트
        /// <summary>
        /// Defaults to 1, which is also the highest value staminaScaling can produce.
        /// </summary>
        public float staminaRate = 1f;
        public bool isRental;

        /// <summary>
        /// The -1 defaults map to PlayerPosition.NONE and LineupIndex.None in BuildPlayer.
        /// </summary>
        public int batter_pos = -1;
        public int batter_idx = -1;
        public int pitcher_pos = -1;
        public int pitcher_idx = -1;

        /// <summary>
        /// Write-only and expressed in thousandths, clamped to 0 to 1: 750 gives 0.75, 1500 gives
        /// 1, and -5 gives 0.
        /// </summary>
        public int staminaScaling { set { staminaRate = Mathf.Clamp01((float)(value / 1000d)); } } // 스태미나 배율 (1000의 단위)

        /// <summary>
        /// Accepts 0 up to one below MAX; anything else, including the -1 default, becomes NONE.
        /// </summary>
        private PlayerPosition GetPlayerPosition(int pos) { return (-1 < pos && pos < (int)PlayerPosition.MAX) ? (PlayerPosition)pos : PlayerPosition.NONE; }
        private int GetPlayerLineup(int idx) { return (-1 < idx && idx < (int)LineupIndex.MaxCount)? idx : (int)LineupIndex.None; }

        /// <summary>
        /// Allocates a MAX-length array on first use. Types outside 0 to MAX-1 are ignored without
        /// any error.
        /// </summary>
        public void SetAddStat(int type, int value)
        {
            if (this.addStat == null)
            {
                this.addStat = new int[(int)PlayerAddStat.MAX];
            }

            if (0 <= type && type < (int)PlayerAddStat.MAX)
            {
                // The byte cast keeps only the low 8 bits: 300 is stored as 44, and -1 as 255.
                this.addStat[type] = (byte)value;
            }
        }

        public PlayerBase BuildPlayer()
        {
            PlayerBase player = PlayerFactory.BuildNewCard(this.playerID, this.enchant, this.exp);
            if (player != null)
            {
                player.pitcherPosition = this.GetPlayerPosition(this.pitcher_pos);
                player.pitcherIndex = this.GetPlayerLineup(this.pitcher_idx);
                player.batterPosition = this.GetPlayerPosition(this.batter_pos);
                player.batterIndex = this.GetPlayerLineup(this.batter_idx);
                player.condition = (ConditionState)this.condition;
                player.staminaRate = this.staminaRate;
                player.isRentalCard = isRental;
            }
            else
            {
                Debug.LogErrorFormat("[BUILD] game loader : player({0}) build failed!", this.playerID);
                return null;
            }

            // A uniqueID of 0 or below keeps whatever ID the factory gave the card.
            if (0 < this.uniqueID)
            {
                player.uniqueID = uniqueID;
            }
            
            // training addStats
            if (this.addStat != null)
            {
                // Reads MAX entries, which matches the length of an array that SetAddStat
                // allocated.
                for (int i = 0; i < (int)PlayerAddStat.MAX; ++i)
                {
                    player.trainingStatus.Set((PlayerAddStat)i, this.addStat[i]);
                }
            }

            // skillUID
            player.skillUID = this.skillID;            
            
            // equip items
            if (this.equipItemIDs != null)
            {
                // Only positive IDs are equipped, and the slots are packed: {0, 15, 0, 22} puts 15
                // in slot 0 and 22 in slot 1.
                int equipIndex = 0;
                for (int i = 0; i < this.equipItemIDs.Length; ++i)
                {
                    if (0 < this.equipItemIDs[i])
                    {
                        player.OnEquip(equipIndex++, this.equipItemIDs[i]);
                    }
                }                
            }
                        
            return player;
        }

    }
}
