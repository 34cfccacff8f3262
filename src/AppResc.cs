/*
 * Hands screens their shared prefabs by Resources path. Each property runs Load on every read and
 * nothing is held here between reads, so every read costs a Resources.Load call and a null check.
 * The prefab_ constants are only path strings for callers to load themselves.
 */
using UnityEngine;

/// <summary>
/// The shared UI prefabs that many screens build from: item icons and item units of each size,
/// the player cards, the guide mark, the item tool tip (loaded from Resources when first asked
/// for), and the paths of the screens' common sub-UIs.
/// </summary>
public static class AppResc
{
    /// <summary>
    /// Returns the UIBase on the loaded prefab asset itself, not an instance in the scene. A
    /// missing path logs an error and gives null. A prefab found without a UIBase component also
    /// gives null, with nothing logged.
    /// </summary>
    static UIBase Load(string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (null == prefab)
        {
            Debug.LogErrorFormat("[UI] resource load is failed! : {0}", path);
            return null;
        }
        return prefab.GetComponent<UIBase>();
    }

    // item icons
    public static UIBase uiItemIcon42 { get { return Load("Common/Item/ItemIcon42"); } }
    public static UIBase uiItemIcon64 { get { return Load("Common/Item/ItemIcon64"); } }
    public static UIBase uiItemIcon128 { get { return Load("Common/Item/ItemIcon128"); } }
    public static UIBase uiItemIconCMK64 { get { return Load("Common/Item/ItemIconCMK64"); } }
    public static UIBase uiItemIconCMK128 { get { return Load("Common/Item/ItemIconCMK128"); } }

    // item units
    public static UIBase uiItemUnit42R { get { return Load("Common/Item/ItemUnit42R"); } }
    public static UIBase uiItemUnit64R { get { return Load("Common/Item/ItemUnit64R"); } }
    public static UIBase uiItemUnit64EQ { get { return Load("Common/Item/ItemUnit64EQ"); } }
    public static UIBase uiItemUnit128E { get { return Load("Common/Item/ItemUnit128E"); } }
    public static UIBase uiItemUnit128EQ { get { return Load("Common/Item/ItemUnit128EQ"); } }
    public static UIBase uiItemUnit128P { get { return Load("Common/Item/ItemUnit128P"); } }
    public static UIBase uiItemUnit128LabelEmpty { get { return Load("Common/Item/ItemUnit128LabelEmpty"); } }
    public static UIBase uiItemToolTip { get { return Load("Common/Item/ItemToolTipUI"); } }

    // player cards
    public static UIBase smallCardPrefab { get { return Load("PlayerCard/SmallCard"); } }
    public static UIBase frontCardItem { get { return Load("PlayerCard/FrontCard"); } }
    public static UIBase backCardItem { get { return Load("PlayerCard/BackCard"); } }

    public static UIBase guideMark { get { return Load("Common/GuideMark"); } }
    /// <summary>
    /// Unlike the getters above, this does not go through Load: each read builds a new UIResc from
    /// the path.
    /// </summary>
    public static UIResc fxAllStarIntro { get { return new UIResc("Effect/FxAllStarIntro"); } }

    // the screens' common sub-UIs
    public const string prefab_TeamSelectUI = "TeamCreate/TeamSelectSceneUI_KBO";
    public const string prefab_GameModeSelect = "GameMode/GameModeSelectUI";
    public const string prefab_MissionSelect = "Mission/MissionLobbySelectUI";
    public const string prefab_PRLobbySelect = "PlayerRecruit/PlayerRecruitLobbySelectUI";
    public const string prefab_TMLobbySelect = "TeamManage/TeamManageLobbySelectUI";
    public const string prefab_TradeOption = "TeamManage/PlayerTradePopupUI";
    public const string prefab_PSTournament = "Season/SeasonPostSeasonTournamentUI";
    public const string prefab_TeamRank = "Season/SeasonTeamRankUI";
    public const string prefab_PennantRaceRank = "Season/SeasonPennantRaceProgressRankUI";
    public const string prefab_PostSeasonRank = "Season/SeasonPostSeasonProgressRankUI";
}
