/*
 * Supplies card display details as a Card.CardAdjust override: a short year label, a level label,
 * enchant border and background sprite names, and the player photo texture. The photo logic first
 * picks a generic silhouette by pitcher or batter hand. It then prefers the player's own photo
 * from PlayerTBL and falls back to the silhouette when that texture fails to load.
 */
using UnityEngine;



using System.IO;

public class MLBCardUtility : Card.CardAdjust {
    public override string GetYearText(PlayerData player) {
        if( null != player ) {
            if( 0 < player.year ) {
                // Only the last two digits are shown, after a leading backtick: 2017 becomes "`17"
                // and 2005 becomes "`05".
                int year = player.year % 100;
                return string.Format("`{0:D2}", year);
            }
        }

        return string.Empty;
    }

    public override string GetLevelText(PlayerBase player) {
        if( null != player ) {
            return string.Format("LV.{0}", player.playerLevel);
        }

        return "-";
    }

    public override Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb ) {
        Texture2D tex = null;

        string path = string.Empty;
        string photopath = string.Empty;

        path = ResourcePathConfig.g_PathPlayerPhotoTexture;

        // A hand value outside the listed cases leaves photopath empty, so the final fallback load
        // uses the bare photo directory.
        if( pb.IsPitcher() ) {
            switch( pb.pitcherHand ) {
                case PlayerPitcherHand.R_Over:
                case PlayerPitcherHand.R_Side:
                case PlayerPitcherHand.R_Under:
                    photopath = string.Format("Common/170124_PLAYER_004");
                    break;
                case PlayerPitcherHand.L_Over:
                case PlayerPitcherHand.L_Side:
                case PlayerPitcherHand.L_Under:
                    photopath = string.Format("Common/170124_PLAYER_002");
                    break;
            }
        } else {
            switch( pb.batterHand ) {
                case PlayerHand.RTLH:
                case PlayerHand.LTLH:
                case PlayerHand.RTBH:
                case PlayerHand.LTBH:
                    photopath = string.Format("Common/170124_PLAYER_001");
                    break;
                case PlayerHand.RTRH:
                case PlayerHand.LTRH:
                    photopath = string.Format("Common/170124_PLAYER_003");
                    break;
            }
        }


        PlayerData pd = PlayerTBL.GetData(pb.playerID);
        if( null != pd ) {
            // An empty playerPhoto in the table means the silhouette chosen above is used
            // directly.
            string texName = string.IsNullOrEmpty(pd.playerPhoto) ? photopath : pd.playerPhoto;
            string temp = Path.Combine(path, texName);
            tex = AssetLoader.LoadAsset<Texture2D>(temp);
        }

        // Covers both a missing table row and a named photo that fails to load.
        if( null == tex ) {
            string temp = Path.Combine(path, photopath);
            tex = AssetLoader.LoadAsset<Texture2D>(temp);
        }

        return tex;
    }


    public override string GetEnchantBorderName(int enchant, UnitEnum.Size sizeType, bool bRental = false) {
        // "--" is returned when the enchant level has no table row.
        string borderFile = "--";

        // Rental cards ignore the enchant level and use the fixed rental sprite for the given
        // size.
        if(bRental) {
            borderFile = (sizeType == UnitEnum.Size.Small) ? "STROK_006_S" : "STROK_006_L";
        } else {
            PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
            if (data != null)
                borderFile = (sizeType == UnitEnum.Size.Small) ? data.enchantBorder_S : data.enchantBorder_L;
        }

        return borderFile;
    }

    /// <summary>
    /// Mirrors GetEnchantBorderName, but reads the icon columns of the same enchant row.
    /// </summary>
    public override string GetEnchantBG(int enchant, UnitEnum.Size sizeType, bool bRental = false) {
        string bgFile = "--";
        if(bRental) {
            bgFile = (sizeType == UnitEnum.Size.Small) ? "MARK_006_S" : "MARK_006";
        } else {
            PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
            if (data != null)
                bgFile = (sizeType == UnitEnum.Size.Small) ? data.enchantIcon_S : data.enchantIcon_L;
        }

        return bgFile;
    }
}
