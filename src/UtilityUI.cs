/*
 * Collects static UI helpers for alternating slot backgrounds, enchant tier lookup, grid clearing,
 * texture loading by asset type, record lookup by game mode and localized labels. Each method
 * works on its own arguments plus the language setting and string tables.
 */
using UnityEngine;


public class UtilityUI {
    #region Const
    public const int nMaxRecharter = 30;
    public const int nMaxOverall = 150;
    #endregion //Const.

    #region Property Method

    public static UserBase userBase {
        get { return Singleton<UserBase>.Inst; }
    }

    #endregion //Property Method

    #region Method
    // listIndex 짝수 열일 경우 SLT_001 return
    public static string GetSlotBG( int listIndex ) {
        // Even rows give "SLT_001" and odd rows give "SLT_002". A negative odd index also gets the
        // odd name, since its remainder is -1.
        if( listIndex % 2 == 0 )
            return string.Format("SLT_{0:D3}", 1);
        else
            return string.Format("SLT_{0:D3}", 2);
    }

    /// <summary>
    /// Tiers by enchant level: up to 1 is Type1, 2 to 3 is Type2, 4 to 6 is Type3, 7 to 9 is Type4,
    /// and 10 is Type5. Anything above 10 gives None, and 8 maps to Type4.
    /// </summary>
    public static eEnchantType GetEnchantStateType( int enchant ) {
        if( enchant <= 1 )
            return eEnchantType.Type1;
        else if( 1 < enchant && enchant <= 3 )
            return eEnchantType.Type2;
        else if( 3 < enchant && enchant <= 6 )
            return eEnchantType.Type3;
        else if( 6 < enchant && enchant <= 9 )
            return eEnchantType.Type4;
        else if( 9 < enchant && enchant <= 10 )
            return eEnchantType.Type5;

        return eEnchantType.None;
    }

    public static void ClearGridList( UIGrid grid ) {
        if( grid.transform.childCount == 0 ) {
            return;
        }

        // Walks backwards so that destroying a child does not shift the indexes still to visit.
        // DestroyImmediate removes each child at once, so Reposition runs on the emptied grid.
        for( int i = grid.transform.childCount - 1; i >= 0; i-- ) {
            Transform child = grid.GetChild(i);

            if( child != null ) {
                GameObject.DestroyImmediate( child.gameObject ); //Pool쓰면 삭제할 필요X
            }

            grid.repositionNow = true;
        }

        grid.Reposition();
    }

    public static Texture2D GetTextureByType( ASSET_TYPE eType, string strIconName ) {
        string strPath = null;

        // An unlisted asset type leaves the path null, and that null is passed to AssetLoader as
        // is.
        switch( eType ) {
            case ASSET_TYPE.Texture_Icon:
                strPath = string.Format("Texture/Icon/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Banner:
                strPath = string.Format("Texture/Banner/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Logo:
                strPath = string.Format("Texture/Emblem/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Guide:
                strPath = string.Format("Texture/Guide/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_StaffRoll:
                strPath = string.Format("Texture/StaffRoll/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Emoticon:
                strPath = string.Format("Texture/Emoticon/{0}", strIconName);
                break;
        }

        return AssetLoader.LoadAsset<Texture2D>(strPath);
    }

    public static IRecord GetRecordByMode(Match.GameMode gameMode, int teamID, PlayerBase playerBase) {
        // Season mode reads the stored season record for the team. The other listed modes wrap the
        // player in a new RealRecord, and unlisted modes get null.
        switch (gameMode) {
            case Match.GameMode.Season:
                return Season.Utility.GetPlayerRecord(teamID, playerBase.uniqueID);
            case Match.GameMode.Versus:
            case Match.GameMode.TurnVersus:
            case Match.GameMode.Tutorial:
            case Match.GameMode.HomerunMode:
            case Match.GameMode.Editor:
                return new RealRecord(playerBase);
        }

        return null;
    }

    public static string GetRecordTypeName(int playerYear) {
        // Zero or negative years use a fixed label; positive years are formatted through
        // GetPlayerSubYear.
        if ( playerYear <= 0 )     // 전시즌
            return Manage.Utility.GetString(910165);

        return Manage.Utility.GetStringFormat(910164, Manage.Utility.GetPlayerSubYear(playerYear));
    }

    public static string GetCurrentLanguageString(string[] str) {
        // The language enum value indexes the array directly, so every array needs an entry for
        // each language value.
        return str[(int)GameSetting.Language];
    }

    #endregion //Method
}
