/*
 * Fills one position row of a player card with the position name, a grade label and a tinted
 * background sprite. Apply reads the player's stat for the serialized enum_PlayerPosition and
 * feeds that integer to both SetRank and SetRankBG, so the text grade and the colour are derived
 * from the same stat. The language only affects which name lookup is used.
 */
using UnityEngine;

namespace Unit
{
    [System.Serializable]
    public class PlayerPositionRank
    {
        public PlayerPosition enum_PlayerPosition;

        [SerializeField]
        private UILabel label_Position;

        [SerializeField]
        private UILabel label_Rank;

        [SerializeField]
        private UISprite sprite_RankBG;

        public void Apply(PlayerBase player, UnitEnum.Language language)
        {
            this.SetPosition(language, this.enum_PlayerPosition);
            this.SetRank(player.GetPositionStat(this.enum_PlayerPosition));
            this.SetRankBG(player.GetPositionStat(this.enum_PlayerPosition));
        }

        public void SetPosition(UnitEnum.Language language, PlayerPosition pos)
        {
            // Korean uses GetPositionName; Eng and any other language fall back to
            // GetPositionNameENG.
            switch (language)
            {
            case UnitEnum.Language.Korean:
                UIUtil.SetLabel(this.label_Position, Manage.Utility.GetPositionName(pos), null);
                break;
            case UnitEnum.Language.Eng:
                UIUtil.SetLabel(this.label_Position, Manage.Utility.GetPositionNameENG(pos), null);
                break;
            default:
                UIUtil.SetLabel(this.label_Position, Manage.Utility.GetPositionNameENG(pos), null);
                break;
            }
        }

        /// <summary>
        /// Looks the stat up for the position passed in rather than for enum_PlayerPosition.
        /// </summary>
        public void SetRank(PlayerBase player, PlayerPosition pos)
        {
            SetRank(player.GetPositionStat(pos));
        }

        public void SetRank(int posStat)
        {
            UIUtil.SetLabel(this.label_Rank, Manage.Utility.GetPositionGrade(posStat), null);
        }

        public void SetRankBG(int posStat)
        {
            PlayerDefinePositionGradeData data = PlayerDefinePositionColorTBL.GetData(posStat);
            // The background is recoloured only when the position colour table has an entry for
            // this stat and the sprite is assigned; otherwise it keeps its current look.
            if (data != null && null != this.sprite_RankBG)
            {
                UIUtil.SetColor(this.sprite_RankBG, ContentsColorTBL.GetColor(data.colorNo));
                UIUtil.SetColor(this.sprite_RankBG, data.alpha);
            }
        }

        /// <summary>
        /// Returns white when the position colour table has no entry for the value.
        /// </summary>
        private Color GetRankColor(int value)
        {
            PlayerDefinePositionGradeData data = PlayerDefinePositionColorTBL.GetData(value);
            if (data != null)
            {
                return ContentsColorTBL.GetColor(data.colorNo);
            }
            return Color.white;
        }
        
        public void SetType(PlayerPosition position)
        {
            this.enum_PlayerPosition = position;
        }
    }
}
