/*
 * Maps player-card data to the atlases, textures, asset names and display strings that the card UI
 * shows. Most getters look up a row in PlayerDefineKindTBL, PlayerDefineEnchantTBL, PlayerTBL or
 * ContentsColorTBL. When the row is missing they fall back to a placeholder such as "-" or "--",
 * and rental cards skip the enchant table in favour of fixed names. Many overloads that take a
 * PlayerBase read one field and forward it to a value-based overload, so callers can pass either a
 * card or raw values. The class holds no fields, the atlas and texture getters load through
 * AssetLoader on every call, and every method is virtual so a subclass can substitute other
 * assets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Card
{
    /// <summary>
    /// 카드UI 관련 PathTable + TblManager Data + IO
    /// </summary>
    public class CardAdjust
    {
        public CardAdjust()
        {
        }

        /// <summary>
        /// 선수 카드 상단 Atlas 
        /// </summary>
        public virtual UIAtlas GetPlayerCardIconAtlas()
        {
            // Loads the atlas prefab from the UIPlayerCard bundle on each call, with no caching;
            // the atlas itself is the UIAtlas component on the loaded GameObject.
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardIcon");
            // The null guard returns null when the prefab failed to load, instead of calling
            // GetComponent on a missing object.
            return ((null == go) ? null : go.GetComponent<UIAtlas>());
        }

        /// <summary>
        /// 선수 카드 배경 Atlas
        /// </summary>
        public virtual UIAtlas GetPlayerCardBGAtlas()
        {
            // Same load-then-GetComponent pattern as the icon atlas, returning null when the
            // background prefab is not found.
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardBG");
            return ((null == go) ? null : go.GetComponent<UIAtlas>());
        }

        /// <summary>
        /// 선수 카드 후면 Atlas 
        /// </summary>
        public virtual UIAtlas GetPlayerCardBackBGAtlas()
        {
            // Same pattern again for the card-back atlas; a missing prefab gives null.
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardBackBG");
            return ((null == go) ? null : go.GetComponent<UIAtlas>());
        }
			

        /// <summary>
        /// 카드 상단 아이콘, 선수 이미지... 에 공백 Atlas 넣기
        /// </summary>
        public virtual void AllSetPlayerCardIconAtlas(GameObject root)
        {
            // The list starts empty and is filled with every UISprite under root, so a root with
            // no sprites makes the loop below do nothing.
            List<UISprite> lstUISprite = new List<UISprite>();
            GameObjectUtil.FindChildInComponents(root.transform, lstUISprite);

            foreach (UISprite ui in lstUISprite)
            {
                if ((null != ui))
                {
                    // Only sprites with no atlas, or whose atlas has no texture, are given the
                    // icon atlas; sprites already bound to a usable atlas keep theirs. The atlas
                    // getter runs once per such sprite, and it assigns null if the prefab cannot
                    // be loaded.
                    if ((null == ui.atlas) || (null == ui.atlas.texture))
                    {
                        ui.atlas = GetPlayerCardIconAtlas();
                    }
                }
            }
        }


        #region Photo
        /// <summary>
        ///  선수 사진 Texture 지정
        /// </summary>
        public virtual UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size cardSize, PlayerBase pBase)
        {
            // A null UITexture is handed back untouched, and pBase is only read when ui exists, so
            // the return value can be chained either way.
            if (null != ui)
            {
                ui.mainTexture = GetCardTexture(cardSize, pBase);
            }
            return ui;
        }

        /// <summary>
        /// 선수 사진 Texture 지정
        /// </summary>
        public virtual UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size cardSize, int playerUID)
        {
            if (null != ui)
            {
                // Builds a PlayerBase from the UID only to choose its texture; when the factory
                // returns null, the existing texture stays in place.
                PlayerBase pb = PlayerFactory.BuildNewCard(playerUID);
                if (null != pb)
                {
                    SetPlayerPhoto(ui, cardSize, pb);
                }
            }
            return ui;
        }
        #endregion


        #region Name
        public virtual string GetPlayerYearAndName(PlayerData player)
        {
            if (null == player)
            {
                // A null player shows "-" instead of a year and name.
                return "-";
            }

            // An empty name is logged as an error and shown as "-" rather than as a year with
            // nothing after it.
            if (true == string.IsNullOrEmpty(player.name))
            {
                Debug.LogError(string.Format("GetPlayerNameText Error : {0}, {1}", player.year, player.name));
                return "-";
            }

            // Puts the year string from Manage.Utility.GetPlayerSubYear in front of the name,
            // separated by one space.
            return string.Format("{0} {1}", Manage.Utility.GetPlayerSubYear(player.year), player.name);
        }

        public virtual UIColor GetPlayerNameOutLineColor(PlayerBase player, bool bFront)
        {
            // White is the result when the card kind has no table row. Otherwise bFront chooses
            // between the front and back label's effColorID, which ContentsColorTBL resolves to a
            // colour.
            UIColor outlinecolor = (UIColor)Color.white;
            PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if(null != data)
            {
                if(bFront)
                    return ContentsColorTBL.GetUIColor(data.frontLabel.effColorID);
                else
                    return ContentsColorTBL.GetUIColor(data.backLabel.effColorID);
            }

            return outlinecolor;
            
        }
        #endregion


        #region Year
        /// <summary>
        /// 선수 연도(3자리로) 텍스트 리턴
        /// </summary>
        public virtual string GetYearText(PlayerData player)
        {
            // A null player or a year of zero or below gives an empty string, unlike the name
            // getter's "-".
            if ((null != player) && (0 < player.year))
            {
                return string.Format("{0}", Manage.Utility.GetPlayerSubYear(player.year));
            }
            return string.Empty;
        }

        /// <summary>
        /// 선수 연도 아이콘 텍스쳐 파일명
        /// </summary>
        public virtual string GetYearIcon(PlayerData player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            string iconName = "-";
            // Looks up the kind row by player.kind. Small selects szYearIconSmall and any other
            // size selects szYearIconLarge; with no row the result stays "-".
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.kind);
            if (null != kindData)
            {
                if (sizeType == UnitEnum.Size.Small)
                {
                    iconName = kindData.szYearIconSmall;
                }
                else
                {
                    iconName = kindData.szYearIconLarge;
                }
            }

            return iconName;
        }
        #endregion

        #region Level
        /// <summary>
        /// 선수 레벨 텍스트 리턴
        /// </summary>
        public virtual string GetLevelText(PlayerBase player)
        {
            // Joins "LV" with the level, e.g. level 12 gives "LV12"; a null player gives "-".
            return (null != player) ? "LV" + player.playerLevel : "-"; 
        }
        #endregion

        #region Overall
        /// <summary>
        ///선수 오버롤 텍스트 리턴
        /// </summary>
        public virtual string GetOverallText(PlayerBase player)
        {
            // The overall value is printed with default formatting; a null player gives "-".
            return (null != player) ? player.overall.ToString() : "-";
        }
        #endregion Overall

        #region Card Texture
        /// <summary>
        /// 선수 사진 Texture 리턴(사진이 없으면 실루엣 이미지)
        /// </summary>
        public virtual Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb)
        {
            // Works in three steps: choose a silhouette from the hand, try the PlayerTBL photo
            // name (or the silhouette when that name is empty), then retry with the silhouette if
            // the first load returned null. A card with a missing photo file therefore still shows
            // a placeholder.
            Texture2D texture = null;
            string photoPath = ResourcePathConfig.g_PathPlayerPhotoTexture;
            string silhouette = string.Empty;

            if (pb.IsPitcher())
            {
                // The three R_ values share one silhouette and the three L_ values share another,
                // so delivery style does not change the image.
                switch (pb.pitcherHand)
                {
                    case PlayerPitcherHand.R_Over:
                    case PlayerPitcherHand.R_Side:
                    case PlayerPitcherHand.R_Under:
                        silhouette = "Common/SILHOUETTE_002";
                        break;
                    case PlayerPitcherHand.L_Over:
                    case PlayerPitcherHand.L_Side:
                    case PlayerPitcherHand.L_Under:
                        silhouette = "Common/SILHOUETTE_005";
                        break;
                }
            }
            else
            {
                // RTRH and LTRH share one silhouette; RTLH, LTLH, RTBH and LTBH share the other.
                switch (pb.batterHand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH:
                        silhouette = "Common/SILHOUETTE_001";
                        break;
                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH:
                    case PlayerHand.RTBH:
                    case PlayerHand.LTBH:
                        silhouette = "Common/SILHOUETTE_004";
                        break;
                }
            }

            // The photo name comes from the table row for pb.playerID. With no row, the first load
            // is skipped and only the silhouette load below runs.
            PlayerData data = PlayerTBL.GetData(pb.playerID);
            if (null != data)
            {
                string fileName = string.IsNullOrEmpty(data.playerPhoto) ? silhouette : data.playerPhoto;
                texture = AssetLoader.LoadAsset<Texture2D>(System.IO.Path.Combine(photoPath, fileName));
            }

            // This fallback covers both a missing table row and a photo asset that failed to load.
            if (null == texture)
            {
                texture = AssetLoader.LoadAsset<Texture2D>(System.IO.Path.Combine(photoPath, silhouette));
            }

            return texture;
        }
        #endregion

        #region Background
        /// <summary>
        /// 선수 카드 전면 배경 파일명
        /// </summary>
        public virtual string GetFrontBG(PlayerBase player, bool bSmall = true)
        {
            // bSmall defaults to true and selects smallBG; false selects frontBG. A missing kind
            // row returns "-".
            string bgName = "-";
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kindData)
            {
                if (bSmall)
                {
                    bgName = kindData.smallBG;
                }
                else
                {
                    bgName = kindData.frontBG;
                }
            }

            return bgName;
        }

        /// <summary>
        /// 선수 카드 후면 배경 파일명
        /// </summary>
        public virtual string GetBackBG(PlayerBase player)
        {
            // Only one back background exists per kind, so no size choice is made; a missing row
            // returns "-".
            string bgName = "-";
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kindData)
            {
                bgName = kindData.backBG;
            }

            return bgName;
        }

        /// <summary>
        /// 선수 카드 테두리 파일명
        /// </summary>
        public virtual string GetBorderBG(PlayerBase info, bool isSmall = true)
        {
            // Builds the name from the enchant level padded to three digits, e.g. enchant 3 gives
            // "STROK_003", which becomes "STROK_003_S" when isSmall is true.
            string borderName = string.Format("STROK_{0:D3}", info.playerEnchant);
            // Rental cards replace the numbered name before the size suffix is added, so a small
            // rental card still ends in "_S".
            if (info.isRentalCard)
            {
                borderName = "STROK_006";
            }
            if (isSmall)
            {
                borderName += "_S";
            }

            return borderName;
        }
        #endregion

        #region Effect Path
        /// <summary>
        /// 인챈트 마크 이펙트 리소스 경로
        /// </summary>
        public virtual string GetResorcePath_EffectEnchantBg(UnitEnum.CardKind kindType)
        {
            // Front and back cards share the full-size path, small cards get the _s variant, and
            // any other CardKind value returns an empty string.
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    return "UIPlayerCard/CardEffect/Eff_EnchantMarkItem";
                case UnitEnum.CardKind.SmallCard:
                    return "UIPlayerCard/CardEffect/Eff_EnchantMarkItem_s";
            }

            return string.Empty;
        }

        /// <summary>
        /// 인챈트 테두리 이펙트 리소스 경로
        /// </summary>
        public virtual string GetResorcePath_EffectEnchantBorder(UnitEnum.CardKind kindType)
        {
            // Same mapping as the enchant mark: front and back use the full-size border, small
            // uses _s, and anything else returns empty.
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    return "UIPlayerCard/CardEffect/Eff_EnchanBorderItem_KBO";
                case UnitEnum.CardKind.SmallCard:
                    return "UIPlayerCard/CardEffect/Eff_EnchanBorderItem_KBO_s";
            }

            return string.Empty;
        }

        /// <summary>
        /// 카드 배경 이펙트 리소스 경로
        /// </summary>
        public virtual string GetResorcePath_EffectCardBG(PlayerDefineKindData kindData, UnitEnum.CardKind kindType)
        {
            // kindData is read only for the front, back and small kinds; other kinds return empty
            // without touching it.
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    return kindData.frontEffectPrefab;
                case UnitEnum.CardKind.SmallCard:
                    return kindData.smallEffectPrefab;
            }

            return string.Empty;
        }
        #endregion

        #region Enchant
        /// <summary>
        /// 선수 인챈트 텍스트 리턴
        /// </summary>
        public virtual string GetEnchantText(PlayerBase player)
        {
            // Forwards the card's enchant level to the integer overload.
            return GetEnchantText(player.playerEnchant);
        }

        public virtual string GetEnchantText(int enchant)
        {
            // Wraps the value in NGUI colour markup, e.g. enchant 5 becomes "[ffffff]+5[-]": white
            // "+5", then the colour is reset.
            return string.Format("[ffffff]+{0}[-]", enchant);
        }
        #endregion

        #region Border
        /// <summary>
        /// 선수 인챈트 외곽선 테두리 파일명
        /// </summary>
        public virtual string GetEnchantBorderName(PlayerBase player, UnitEnum.Size sizeType)
        {
            if (player == null)
            {
                // A null player returns "-", which differs from the "--" that the integer overload
                // uses for a missing row.
                return "-";
            }
            else
            {
                return GetEnchantBorderName(player.playerEnchant, sizeType, player.isRentalCard);
            }
        }
        public virtual string GetEnchantBorderName(int enchant, UnitEnum.Size sizeType, bool bRental = false)
        {
            // "--" remains when the enchant level has no table row. Rental cards skip the table
            // entirely and use a fixed name for each size.
            string result = "--";

            if (bRental)
            {
                // Small uses the _S rental name and every other size uses _L.
                if (sizeType == UnitEnum.Size.Small)
                {
                    result = "STROK_006_S";
                }
                else
                {
                    result = "STROK_006_L";
                }
            }
            else
            {
                // For non-rental cards, the enchant level is the key into PlayerDefineEnchantTBL,
                // and its S or L border field is returned.
                PlayerDefineEnchantData enchantData = PlayerDefineEnchantTBL.GetData(enchant);
                if (enchantData != null)
                {
                    if (sizeType == UnitEnum.Size.Small)
                    {
                        result = enchantData.enchantBorder_S;
                    }
                    else
                    {
                        result = enchantData.enchantBorder_L;
                    }
                }
            }

            return result;
        }
        #endregion

        #region Texture
        /// <summary>
        ///  선수 인챈트 아이콘 파일명
        /// </summary>
        public virtual string GetEnchantBG(PlayerBase player, UnitEnum.Size sizeType)
        {
            // Reads the enchant level and the rental flag from the card and forwards them to the
            // integer overload.
            return GetEnchantBG(player.playerEnchant, sizeType, player.isRentalCard);
        }
        public virtual string GetEnchantBG(int enchant, UnitEnum.Size sizeType, bool bRental = false)
        {
            // Same structure as the border lookup: "--" for a missing row, and fixed names for
            // rental cards.
            string result = "--";

            if (bRental)
            {
                if (sizeType == UnitEnum.Size.Small)
                {
                    result = "MARK_006_S";
                }
                else
                {
                    // The large rental mark has no size suffix, unlike the large rental border
                    // name.
                    result = "MARK_006";
                }
            }
            else
            {
                PlayerDefineEnchantData enchantData = PlayerDefineEnchantTBL.GetData(enchant);
                if (enchantData != null)
                {
                    if (sizeType == UnitEnum.Size.Small)
                    {
                        // Non-rental icons come from the enchant row's enchantIcon_S or
                        // enchantIcon_L field.
                        result = enchantData.enchantIcon_S;
                    }
                    else
                    {
                        result = enchantData.enchantIcon_L;
                    }
                }
            }

            return result;
        }
        #endregion Texture

        #region Training
        /// <summary>
        /// 선수 훈련 아이콘 파일명
        /// </summary>
        public virtual string GetTrainingIconName(PlayerBase player, bool bSmall = true)
        {
            if( null == player )
            {
                // A null player returns "-" before isTraining is read.
                return "-";
            }
            else
            {
                return GetTrainingIconName(player.isTraining, bSmall);
            }
        }

        public virtual string GetTrainingIconName(bool bTraining, bool bSmall = true)
        {
            // Each combination of the two flags gives its own name, e.g. training with bSmall
            // false gives "CARD_ICON_006".
            if (true == bTraining)
            {
                return (bSmall) ? "CARD_ICON_006_S" : "CARD_ICON_006";
            }
            else
            {
                return (bSmall) ? "CARD_ICON_008_S" : "CARD_ICON_008";
            }
        }
        #endregion

        #region Locking
        /// <summary>
        /// 선수 잠금 아이콘 파일명
        /// </summary>
        public virtual string GetLockIconName(PlayerBase player, bool bSmall = true)
        {
            // Forwards isLock to the flag overload, which chooses the icon name from the lock
            // state and size.
            return GetLockIconName(player.isLock, bSmall);
        }

        public virtual string GetLockIconName(bool bLock, bool bSmall = true)
        {
            // Locked and unlocked each have a small "_S" name and a full-size name.
            if (true == bLock)
            {
                return (bSmall) ? "CARD_ICON_005_S" : "CARD_ICON_005";
            }
            else
            {
                return (bSmall) ? "CARD_ICON_007_S" : "CARD_ICON_007";
            }
        }
        #endregion

        #region Hand
        /// <summary>
        /// 선수 투구/타격 종류 리턴
        /// </summary>
        public virtual string GetHandText(PlayerBase player)
        {
            // Pitchers take their side from pitcherHand and batters from batterHand.
            if (true == player.isPitcher)
            {
                switch (player.pitcherHand)
                {
                    case PlayerPitcherHand.R_Over:
                    case PlayerPitcherHand.R_Side:
                    case PlayerPitcherHand.R_Under:
                        return "R";
                    case PlayerPitcherHand.L_Over:
                    case PlayerPitcherHand.L_Side:
                    case PlayerPitcherHand.L_Under:
                        return "L";
                }
            }
            else
            {
                switch (player.batterHand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH:
                        return "R";

                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH:
                        return "L";

                    // The two BH values return "S", separate from the R and L sides.
                    case PlayerHand.RTBH:
                    case PlayerHand.LTBH:
                        return "S";
                }

            }

            // Any hand value not listed in the switches falls through to "-".
            return "-";
        }
        #endregion

        #region Batting Order
        /// <summary>
        /// 선수 타자 타순 리턴
        /// </summary>
        public virtual string GetBattingOrder(bool isPitcher, int slotIndex)
        {
            // Slot indexes are zero-based, so slot 0 prints "1"; pitchers always show "P" whatever
            // the slot.
            return (isPitcher) ? "P" : (slotIndex + 1).ToString();
        }
        #endregion

        #region Condition
        public virtual string GetConditionIcon(ConditionState type)
        {
            switch (type)
            {

                case ConditionState.Worst: return "CNDTN_005";
                case ConditionState.Bad: return "CNDTN_004";
                case ConditionState.Normal: return "CNDTN_003";
                case ConditionState.Good: return "CNDTN_002";
                case ConditionState.Best: return "CNDTN_001";
            }

            // Any ConditionState value not listed above returns an empty string.
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// 월간 선수 번호를 리턴한다
        /// </summary>
        public virtual string GetMonthlyNo(int monthly)
        {
            // Positive numbers are padded to two digits, e.g. 7 gives "07" and 12 stays "12"; zero
            // or below gives an empty string.
            if (0 < monthly)
            {
                return monthly.ToString("00");
            }
            return string.Empty;
        }
    }
}
