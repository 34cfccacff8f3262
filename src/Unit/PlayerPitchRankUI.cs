/*
 * Drives a set of PlayerPitchRank rows from one player, passing each row the shared language and
 * the stat flags taken from statOption.
 */
using UnityEngine;
using Unit.UnitSub;

namespace Unit
{
    public class PlayerPitchRankUI : UIBase
    {
        public UnitEnum.Language enum_Language;

        public PlayerPitchRank[] pitchRanks;

        public StatOptions statOption;

        public void Apply(Match.Player matchPlayer)
        {
            // A null player leaves every row as it was.
            if (matchPlayer == null)
                return;
            foreach (PlayerPitchRank pitchRank in pitchRanks)
            {
                // Without a statOption no flags can be built, so the loop runs but no row is
                // updated; Get() is called once per row.
                if (this.statOption != null)
                {
                    pitchRank.Apply(matchPlayer, this.statOption.Get(), this.enum_Language);
                }
            }
        }

        public void Apply(PlayerBase player)
        {
            if (player == null)
                return;
            foreach (PlayerPitchRank pitchRank in pitchRanks)
            {
                if (this.statOption != null)
                {
                    pitchRank.Apply(player, this.statOption.Get(), this.enum_Language);
                }
            }
        }
        
        public void SetType(UnitEnum.Language language)
        {
            this.enum_Language = language;
        }

        public void SetType(int index, PitchType pitchType)
        {
            if (this.pitchRanks == null || this.pitchRanks.Length <= 0)
            {
                return;
            }
            // An empty or null array, or an index at or beyond its length, leaves every row
            // unchanged.
            if (index < this.pitchRanks.Length)
            {
                this.pitchRanks[index].SetType(pitchType);
            }
        }
    }
}
