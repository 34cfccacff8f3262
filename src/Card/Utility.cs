/*
 * A static facade for drawing player cards in the UI: atlases, sprite and texture setup, text
 * labels, and resource names for backgrounds, borders, enchant marks and icons. Most calls go
 * straight to the CardAdjust instance held by the singleton, so swapping that one object through
 * SetAdjustClass changes the result of every forwarding method. A few methods work directly: they
 * pick shared effect objects from Resc by size, or read fields of emblem and kind data tables.
 * String lookups that find no data or no matching card kind fall back to "-".
 */
using UnityEngine;

namespace Card
{
    public class Utility : Singleton<Utility>
    {
        /// <summary>
        /// Starts as a default CardAdjust, so the forwarding methods work before SetAdjustClass is
        /// called. All static forwarders read this field through Inst on every call, so any
        /// replacement takes effect for later calls only.
        /// </summary>
        public CardAdjust cardAdjust = new CardAdjust();

        public Utility()
        {
        }

        /// <summary>
        /// Replaces the adjust object held by the singleton. Calls made before this keep whatever
        /// results they already produced, so it should run before cards are built if its atlases or
        /// names differ from the default.
        /// </summary>
        public static void SetAdjustClass(CardAdjust adjust)
        {
            Utility.Inst.cardAdjust = adjust;
        }

        //////////////////////////////////////////////////////////////////////
        /// 카드관련 클래스
        public static UIAtlas GetPlayerCardIconAtlas()
        {
            return Inst.cardAdjust.GetPlayerCardIconAtlas();
        }

        public static UIAtlas GetPlayerCardBGAtlas()
        {
            return Inst.cardAdjust.GetPlayerCardBGAtlas();
        }

        public static UIAtlas GetPlayerCardBackBGAtlas()
        {
            return Inst.cardAdjust.GetPlayerCardBackBGAtlas();
        }

        public static void AllSetPlayerCardIconAtlas(GameObject root)
        {
            Inst.cardAdjust.AllSetPlayerCardIconAtlas(root);
        }

		/// <summary>
		/// A null ui is skipped and returned as null. An atlas is only assigned when the sprite has
		/// none or its atlas has no texture, so an atlas the caller set on purpose is kept. The
		/// same ui is returned so calls can be chained.
		/// </summary>
		public static UISprite SetCardIcon(UISprite ui, string name, bool refreshPixel = true)
		{
			if (null != ui)
			{
				if (null == ui.atlas || null == ui.atlas.texture)
					ui.atlas = Utility.GetPlayerCardIconAtlas();

				UIUtil.SetSprite(ui, name, refreshPixel);
			}

			return ui;
		}

		/// <summary>
		/// Same flow as SetCardIcon, but a missing atlas falls back to the card background atlas,
		/// so the sprite name must exist in that atlas.
		/// </summary>
		public static UISprite SetCardBG(UISprite ui, string name, bool refreshPixel = true)
		{
			if (null != ui)
			{
				if (null == ui.atlas || null == ui.atlas.texture)
					ui.atlas = Utility.GetPlayerCardBGAtlas();

				UIUtil.SetSprite(ui, name, refreshPixel);
			}

			return ui;
		}

		/// <summary>
		/// Same flow as SetCardIcon, using the card back atlas when the sprite's atlas or its
		/// texture is missing.
		/// </summary>
		public static UISprite SetCardBackBG(UISprite ui, string name, bool refreshPixel = true)
		{
			if (null != ui)
			{
				if (null == ui.atlas || null == ui.atlas.texture)
					ui.atlas = Utility.GetPlayerCardBackBGAtlas();

				UIUtil.SetSprite(ui, name, refreshPixel);
			}

			return ui;
		}

        /// <summary>
        /// Two overloads let callers pass either a loaded PlayerBase or only a player UID; both
        /// leave the loading and assignment to the adjust object.
        /// </summary>
        public static UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size size, PlayerBase pb)
        {
            return Inst.cardAdjust.SetPlayerPhoto(ui, size, pb);
        }

        public static UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size size, int playerUID)
        {
            return Inst.cardAdjust.SetPlayerPhoto(ui, size, playerUID);
        }

        /// <summary>
        /// Reads player.playerData before delegating, so player must not be null.
        /// </summary>
        public static string GetPlayerYearAndName(PlayerBase player)
        {
            return Utility.GetPlayerYearAndName(player.playerData);
        }

        public static string GetPlayerYearAndName(PlayerData player)
        {
            return Inst.cardAdjust.GetPlayerYearAndName(player);
        }

        public static string GetYearText(PlayerData player)
        {
            return Inst.cardAdjust.GetYearText(player);
        }

        public static string GetYearIcon( PlayerData player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            return Inst.cardAdjust.GetYearIcon(player, sizeType);
        }

        public static string GetLevelText(PlayerBase player)
        {
            return Inst.cardAdjust.GetLevelText(player);
        }

        public static string GetOverallText(PlayerBase player)
        {
            return Inst.cardAdjust.GetOverallText(player);
        }

        public static Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb)
        {
            return Inst.cardAdjust.GetCardTexture(size, pb);
        }

        ///////////////////////////
        /// Emblem BG
        ///////////////////////////
        public static string GetFrontBG(PlayerBase player, bool bSmall = true)
        {
            return Inst.cardAdjust.GetFrontBG(player, bSmall);
        }

        public static string GetBackBG(PlayerBase player)
        {
            return Inst.cardAdjust.GetBackBG(player);
        }

        /// <summary>
        /// Chooses between the shared small and large card effect objects held by Resc. The result
        /// is null when that object has not been set.
        /// </summary>
        public static UIBase GetEffectCardBG(bool bSmall = false)
        {
            if (bSmall)
            {
                return (null == Resc.uiEffectCardBG_S) ? null : Resc.uiEffectCardBG_S;
            }
            else
            {
                return (null == Resc.uiEffectCardBG_L) ? null : Resc.uiEffectCardBG_L;
            }
        }

        public static string GetBorderBG(PlayerBase player, bool isSmall = true)
        {
            return Inst.cardAdjust.GetBorderBG(player, isSmall);
        }

        public static string GetResorcePath_EffectEnchantBg(UnitEnum.CardKind kindType)
        {
            return Inst.cardAdjust.GetResorcePath_EffectEnchantBg(kindType);
        }

        public static string GetResorcePath_EffectEnchantBorder(UnitEnum.CardKind kindType)
        {
            return Inst.cardAdjust.GetResorcePath_EffectEnchantBorder(kindType);
        }

        public static string GetResorcePath_EffectCardBG(PlayerDefineKindData kindData, UnitEnum.CardKind kindType)
        {
            return Inst.cardAdjust.GetResorcePath_EffectCardBG(kindData, kindType);
        }

        ///////////////////////////
        /// 인챈트
        ///////////////////////////
        public static string GetEnchantBG(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            return Inst.cardAdjust.GetEnchantBG(player, sizeType);
        }

        public static string GetEnchantBG(int enchant, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool bRental = false)
        {
            return Inst.cardAdjust.GetEnchantBG(enchant, sizeType, bRental);
        }

        /// <summary>
        /// Small maps to the small enchant effect. Medium and Large share the large enchant mark,
        /// so both sizes show the same object. Any other size value returns null.
        /// </summary>
        public static UIBase GetEffectEnchantBG(UnitEnum.Size sizeType)
        {
            switch (sizeType)
            {
                case UnitEnum.Size.Small:
                    return (null == Resc.uiEffectEnchantBG_S) ? null : Resc.uiEffectEnchantBG_S;
                case UnitEnum.Size.Medium:
                case UnitEnum.Size.Large:
                    return (null == Resc.uiEffectEnchantMark_L) ? null : Resc.uiEffectEnchantMark_L;
                default:
                    break;
            }

            return null;
        }

        public static string GetEnchantBorderName(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            return Inst.cardAdjust.GetEnchantBorderName(player, sizeType);
        }

        public static string GetEnchantBorderName(int enchant, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool bRental = false)
        {
            return Inst.cardAdjust.GetEnchantBorderName(enchant, sizeType, bRental);
        }

        /// <summary>
        /// Uses the same size mapping as GetEffectEnchantBG: Small gets the small border, Medium
        /// and Large share the large border, and other values return null.
        /// </summary>
        public static UIBase GetEffectEnchantBorder(UnitEnum.Size sizeType)
        {
            switch (sizeType)
            {
                case UnitEnum.Size.Small:
                    return (null == Resc.uiEffectEnchantBorder_S) ? null : Resc.uiEffectEnchantBorder_S;
                case UnitEnum.Size.Medium:
                case UnitEnum.Size.Large:
                    return (null == Resc.uiEffectEnchantBorder_L) ? null : Resc.uiEffectEnchantBorder_L;
                default:
                    break;
            }

            return null;
        }

        public static string GetEnchantText(PlayerBase player)
        {
            return Inst.cardAdjust.GetEnchantText(player);
        }

        public static string GetEnchantText(int enchant)
        {
            return Inst.cardAdjust.GetEnchantText(enchant);
        }

        ///////////////////////////
        /// 기타 아이콘
        ///////////////////////////
        public static string GetTrainingIconName(PlayerBase player, bool bSmall = true)
        {
            return Inst.cardAdjust.GetTrainingIconName(player, bSmall);
        }

        public static string GetTrainingIconName(bool bTraining, bool bSmall = true)
        {
            return Inst.cardAdjust.GetTrainingIconName(bTraining, bSmall);
        }

        /////////////////////////////////
        /// 잠금 아이콘
        /////////////////////////////////
        public static string GetLockIconName(PlayerBase player, bool bSmall = true)
        {
            return Inst.cardAdjust.GetLockIconName(player, bSmall);
        }

        public static string GetLockIconName(bool bLock, bool bSmall = true)
        {
            return Inst.cardAdjust.GetLockIconName(bLock, bSmall);
        }

        public static string GetHandText(PlayerBase player)
        {
            return Inst.cardAdjust.GetHandText(player);
        }

        /* 타순 */
        public static string GetBattingOrder(bool isPitcher, int slotIndex)
        {
            return Inst.cardAdjust.GetBattingOrder(isPitcher, slotIndex);
        }

        public static string GetConditionIcon(ConditionState type)
        {
            return Inst.cardAdjust.GetConditionIcon(type);
        }

        public static string GetMonthlyNo(int monthly)
        {
            return Inst.cardAdjust.GetMonthlyNo(monthly);
        }

        /// <summary>
        /// Looks up emblem data by the sub kind. When no entry exists the card is treated as not
        /// having a live overall, instead of throwing.
        /// </summary>
        public static bool IsLiveOverall(int subKind)
        {
            PlayerDefineEmblemData data = PlayerDefineEmblemTBL.GetData(subKind);
            if (null == data)
                return false;

            return data.isLiveOverall;
        }

        /// <summary>
        /// Front and back cards share emblemIcon, while small cards use emblemIcon_Small. Null
        /// data, or a kind outside these three, returns "-".
        /// </summary>
        public static string GetThemeEmblem(UnitEnum.CardKind kindType, PlayerDefineEmblemData data)
        {
            if (null != data)
            {
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                        return data.emblemIcon;
                    case UnitEnum.CardKind.BackCard:
                        return data.emblemIcon;
                    case UnitEnum.CardKind.SmallCard:
                        return data.emblemIcon_Small;
                }
            }

            return "-";
        }

        /// <summary>
        /// Each card kind has its own decoration field. Null kind data, or any other kind value,
        /// falls through to "-".
        /// </summary>
        public static string GetCardKindDeco(UnitEnum.CardKind kindType, PlayerDefineKindData kindData)
        {
            if (null != kindData)
            {
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                        return kindData.frontKindDeco;
                    case UnitEnum.CardKind.BackCard:
                        return kindData.backKindDeco;
                    case UnitEnum.CardKind.SmallCard:
                        return kindData.smallKindDeco;
                }
            }

            return "-";
        }

        /// <summary>
        /// Front and back cards both use the large bottom bar, and small cards use the small one. A
        /// null kindData or any other kind returns "-".
        /// </summary>
        public static string GetCardKindBar(UnitEnum.CardKind kindType, PlayerDefineKindData kindData)
        {
            if (null != kindData)
            {
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                        return kindData.szLargeBottomBar;
                    case UnitEnum.CardKind.BackCard:
                        return kindData.szLargeBottomBar;
                    case UnitEnum.CardKind.SmallCard:
                        return kindData.szSmallBottomBar;
                }
            }

            return "-";
        }

        /// <summary>
        /// Unlike the other data lookups here, data is not checked for null, so callers must pass a
        /// loaded emblem entry. Only the sign of liveOverall matters: 3 gives overallUp, -2 gives
        /// overallDown and 0 gives overallEquals.
        /// </summary>
        public static string GetLiveOverallIcon( int liveOverall, PlayerDefineEmblemData data)
        {
            if (0 < liveOverall)
            {
                return data.overallUp;
            }
            else if (liveOverall < 0)
            {
                return data.overallDown;
            }

            return data.overallEquals;
        }
    }
}
