/*
 * Declares plain data groups that Unity serializes, so the widget references and enum settings in
 * each can be assigned on a prefab in the Inspector. None of them has any behavior, and every
 * field is public so the unit UIs read and set them directly. Renaming a field drops the value
 * saved on prefabs, because Unity matches serialized data by field name.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
    // The parts of the shared unit UIs (player, team, user and club units): each group holds the
    // widgets a prefab sets for one piece of information, and the settings (size, language ...) with
    // which that prefab shows it. The unit UIs fill them in from their children or take them from
    // the prefab.

    [Serializable]
    public class PlayerName
    {
        public UILabel label_Name;
    }

    [Serializable]
    public class PlayerYear
    {
        public UnitEnum.Size enum_YearSize;
        public UILabel label_Year;
        public UISprite sprite_YearBG;
    }

    [Serializable]
    public class PlayerPosition
    {
        public UnitEnum.PositionType enum_PosType;
        public UnitEnum.Language enum_Language;
        public UILabel label_Position;
        public UILabel label_SlotIndex;
    }

    [Serializable]
    public class PlayerEnchant
    {
        public UnitEnum.Size enum_EnchantSize;
        public UILabel label_Enchant;
        public UISprite sprite_EnchantBG;
        public UISprite sprite_EnchantBorder;
        public UISprite sprite_Training;
    }

    [Serializable]
    public class PlayerCard
    {
        public UnitEnum.Size enum_PictureSize;
        public UILabel label_Overall;
        /// <summary>
        /// A UITexture rather than a UISprite, so the picture is drawn from a texture of its own
        /// instead of from an atlas; the team emblem and the club icon and background below are set
        /// up the same way.
        /// </summary>
        public UITexture texture_Picture;
        public UISprite sprite_Condition;
        public UILabel label_Hands;
        public UILabel label_Level;
        public UISprite sprite_SpecialMotion;
    }

    [Serializable]
    public class TeamBase
    {
        public UnitEnum.Language enum_Language;
        public UnitEnum.Length enum_TeamName;
        public UnitEnum.TeamSymbol enum_Symbol;
        public UnitEnum.TeamEmblem enum_Emblem;
        public UILabel label_TeamName;
        public UISprite sprite_TeamSymbol;
        public UITexture texture_TeamEmblem;
        /// <summary>
        /// Typed as UIWidget, the NGUI base class, so a label, a sprite or a texture can be
        /// assigned to any of these three fields.
        /// </summary>
        public UIWidget widget_TeamColor;
        public UIWidget widget_TeamSubColor;
        public UIWidget widget_TeamSymbolColor;
    }

    [Serializable]
    public class TeamDeck
    {
        public UILabel label_DeckName;
        public UISprite sprite_DeckRank;
    }

    [Serializable]
    public class TeamUniform
    {
        public UISprite sp_Uniformicon;
    }

    [Serializable]
    public class UserBase
    {
        public UILabel label_UserName;
        public UISprite sprite_Nation;
        public GameObject object_IsUserTeam;
    }

    [Serializable]
    public class ClubBase
    {
        public UILabel label_ClubName;
        public UILabel label_ClubLevel;
        public UILabel label_Exp;
        public UILabel label_AccExp;
        public UILabel label_ClubOverall;
        public UILabel label_ClubMemCount;
        public UILabel label_ClubMaxMemCount;
        public UILabel label_Ranking;
        public UISprite sprite_Nation;
    }

    [Serializable]
    public class ClubEmblem
    {
        public UITexture texture_Icon;
        public UITexture texture_BG;
        public UISprite sprite_Color;
        public UISprite sprite_Crown;
        /// <summary>
        /// A UIGrid lays out its child objects, unlike the single widgets around it, so this field
        /// holds a container rather than one display element.
        /// </summary>
        public UIGrid grid_Wins;
    }

    [Serializable]
    public class ClubDetail
    {
        public UILabel label_ClubDesc;
        public UILabel label_CreateTime;
    }

    [Serializable]
    public class ClubMember
    {
        public UILabel label_UserName;
        public UILabel label_WeekExp;
        public UILabel label_AuthName;
        public UILabel label_Overall;
        public UISprite sprite_Nation;
        public UISprite sprite_TeamSymbol;
        public UISprite sprite_AuthIcon;
    }
}
