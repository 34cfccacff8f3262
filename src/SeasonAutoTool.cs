using System.Collections.Generic;

/// <summary>
/// Starts the season's matches for the auto player, as the match start does for the user: in
/// quick play it spends the first quick ticket owned. Test runs (isTest) spend none.
/// </summary>
public static class SeasonAutoTool
{
    public static bool isTest = false;

    public static bool AutoPlaying(int count)
    {
        Season.AutoPlayer.Inst.Play(count);
        return Season.AutoPlayer.Inst.Next();
    }

    /// <summary>
    /// False when the season scene is not up, the user has no match this round, a player's contract
    /// has run out (the match start refuses that too) or no ticket is left.
    /// </summary>
    public static bool StartMatch()
    {
        SeasonScene scene = AppScene.scene as SeasonScene;
        if (null == scene || null == scene.seasonMgr.GetUserMatchPlay())
            return false;

        SeasonManager seasonMgr = scene.seasonMgr;
        Match.TeamInfo userTeamInfo = seasonMgr.matchDataMgr.userTeamInfo;
        if (null == userTeamInfo)
            return false;

        int countContractedAway;
        Manage.Utility.GetRecharterPlayerList(userTeamInfo, 5, out _, out countContractedAway);
        if (0 < countContractedAway)
            return false;

        int itemID = 0;
        if (false == isTest && seasonMgr.playQuick)
        {
            List<ItemData> itemList = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
            if (itemList.Count <= 0)
                return false;
            itemID = itemList[0].nUniqueID;
        }

        Match.DataManager dataMgr = seasonMgr.matchDataMgr;
        if (seasonMgr.isPennantRace)
        {
            scene.sceneProtocol.OnSend_R_SEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID,
                    seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, itemID);
        }
        else
        {
            scene.sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID,
                    seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, itemID);
        }
        return true;
    }
}
