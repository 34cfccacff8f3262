/*
 * Applies one player and one language to each PlayerPositionRank row it holds; SetType lets
 * callers change the language or a single row's position before Apply.
 */
using UnityEngine;

namespace Unit
{
    public class PlayerPositionRankUI : UIBase
    {
        public UnitEnum.Language enum_Language;

        public PlayerPositionRank[] positionRanks;

        public void Apply(PlayerBase player)
        {
            // A null player leaves all rows unchanged.
            if (player == null)
                return;
            foreach (PlayerPositionRank positionRank in positionRanks)
            {
                positionRank.Apply(player, this.enum_Language);
            }
        }

        public void SetType(UnitEnum.Language language)
        {
            this.enum_Language = language;
        }

        public void SetType(int index, PlayerPosition pos)
        {
            if (this.positionRanks == null || this.positionRanks.Length <= 0)
            {
                return;
            }
            // An index at or beyond the array length is ignored.
            if (index < this.positionRanks.Length)
            {
                this.positionRanks[index].SetType(pos);
            }
        }
    }
}
