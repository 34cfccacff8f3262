/*
 * Fills one pitch-type row of a player card: a name label, a grade label and a tinted decoration
 * sprite, all driven by the serialized enum_Pitch. Each Apply overload runs name, grade and colour
 * in that order, for either a PlayerBase or a Match.Player. The PlayerBase path computes the pitch
 * average through GetPitchAverage with the caller's Bit32Flag. The Match.Player path reads the
 * average already stored in its playerStatus, so the two paths can show different grades for the
 * same pitch.
 */
using UnityEngine;

namespace Unit
{
    [System.Serializable]
    public class PlayerPitchRank
    {
        /// <summary>
        /// Which pitch this row shows; set in the Inspector or through SetType, and read by both
        /// Apply overloads.
        /// </summary>
        public PitchType enum_Pitch;

        [SerializeField]
        private UILabel label_Name;

        [SerializeField]
        private UILabel label_Rank;

        [SerializeField]
        private UISprite sprite_RankBG;

        [SerializeField]
        private UISprite sprite_RankDeco;

        public void Apply(PlayerBase player, Bit32Flag bit32, UnitEnum.Language language)
        {
            // The grade text and the sprite tint are both derived from the average for enum_Pitch
            // under the same bit32 flags, so label and colour stay consistent for one flag set.
            this.SetPitchName(player, language, this.enum_Pitch);
            this.SetPitchRank(player, this.enum_Pitch, bit32);
            this.SetPitch(player, this.enum_Pitch, bit32);
        }

        public void Apply(Match.Player player, Bit32Flag bit32, UnitEnum.Language language)
        {
            this.SetPitchName(player, language, this.enum_Pitch);
            this.SetPitchRank(player, this.enum_Pitch, bit32);
            this.SetPitch(player, this.enum_Pitch, bit32);
        }

        public void SetPitchName(PlayerBase player, UnitEnum.Language language, PitchType pitchType)
        {
            // Every language case sets the same English pitch-type name, so the language argument
            // does not change the output.
            switch (language)
            {
            case UnitEnum.Language.Korean:
                UIUtil.SetLabel(this.label_Name, Manage.Utility.GetPitchTypeEngString(player.GetPitchID(pitchType)), null);
                break;
            case UnitEnum.Language.Eng:
                UIUtil.SetLabel(this.label_Name, Manage.Utility.GetPitchTypeEngString(player.GetPitchID(pitchType)), null);
                break;
            default:
                UIUtil.SetLabel(this.label_Name, Manage.Utility.GetPitchTypeEngString(player.GetPitchID(pitchType)), null);
                break;
            }
        }

        public void SetPitchName(Match.Player player, UnitEnum.Language language, PitchType pitchType)
        {
            switch (language)
            {
            case UnitEnum.Language.Korean:
                UIUtil.SetLabel(this.label_Name, Manage.Utility.GetPitchTypeEngString(player.playerBase.GetPitchID(pitchType)), null);
                break;
            case UnitEnum.Language.Eng:
                UIUtil.SetLabel(this.label_Name, Manage.Utility.GetPitchTypeEngString(player.playerBase.GetPitchID(pitchType)), null);
                break;
            default:
                UIUtil.SetLabel(this.label_Name, Manage.Utility.GetPitchTypeEngString(player.playerBase.GetPitchID(pitchType)), null);
                break;
            }
        }

        public void SetPitchRank(PlayerBase player, PitchType pitchType, Bit32Flag flag)
        {
            UIUtil.SetLabel(this.label_Rank, Manage.Utility.GetGradeRating(player.GetPitchAverage(pitchType, flag)), null);
        }

        public void SetPitchRank(Match.Player player, PitchType pitchType, Bit32Flag flag)
        {
            // If playerStatus has no stat for this pitch, the rank label is left untouched and
            // keeps whatever text it showed before.
            PlayerPitchStat pitch = player.playerStatus.GetPitch(pitchType);
            if (pitch != null)
            {
                int average = pitch.average;
                UIUtil.SetLabel(this.label_Rank, Manage.Utility.GetGradeRating(average), null);
            }
        }

        public void SetPitch(PlayerBase player, PitchType pitchType, Bit32Flag flag)
        {
            // When the pitch colour table returns null for this average, the sprite keeps its
            // current colour and alpha.
            PlayerDefinePitchGradeData data = PlayerDefinePitchColorTBL.GetData(player.GetPitchAverage(pitchType, flag));
            if (data != null)
            {
                // The colour is resolved through the shared ContentsColorTBL by the table entry's
                // colorNo, and the entry's alpha is applied in a separate second call.
                UIUtil.SetColor(this.sprite_RankDeco, ContentsColorTBL.GetColor(data.colorNo));
                UIUtil.SetColor(this.sprite_RankDeco, data.alpha);
            }
        }

        public void SetPitch(Match.Player player, PitchType pitchType, Bit32Flag flag)
        {
            // Same tint as the PlayerBase overload, but keyed on the stored average; a missing
            // stat or a missing table entry leaves the sprite unchanged.
            PlayerPitchStat pitch = player.playerStatus.GetPitch(pitchType);
            if (pitch != null)
            {
                PlayerDefinePitchGradeData data = PlayerDefinePitchColorTBL.GetData(pitch.average);
                if (data != null)
                {
                    UIUtil.SetColor(this.sprite_RankDeco, ContentsColorTBL.GetColor(data.colorNo));
                    UIUtil.SetColor(this.sprite_RankDeco, data.alpha);
                }
            }
        }

        /// <summary>
        /// Resolves the table colour for a stat value and falls back to white when the pitch colour
        /// table has no entry.
        /// </summary>
        private Color GetRankColor(int pitchStat)
        {
            PlayerDefinePitchGradeData data = PlayerDefinePitchColorTBL.GetData(pitchStat);
            if (data != null)
            {
                return ContentsColorTBL.GetColor(data.colorNo);
            }
            return Color.white;
        }
        
        public void SetType(PitchType pitchType)
        {
            this.enum_Pitch = pitchType;
        }
    }
}
