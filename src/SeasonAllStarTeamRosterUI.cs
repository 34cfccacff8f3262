using UnityEngine;
using System.Collections.Generic;
using Season;

/// <summary>
/// The all-star team's roster: one slot for each field position, filled from the team's players in
/// the match, with the user's own all-stars marked.
/// </summary>
public class SeasonAllStarTeamRosterUI : UIBase
{
    private List<SeasonAllStarPlayerItemUI> playerItems = new List<SeasonAllStarPlayerItemUI>();

    public override void Init()
    {
        base.Init();

        GameObjectUtil.FindChildInComponents<SeasonAllStarPlayerItemUI>(this.transform, playerItems);
        foreach (SeasonAllStarPlayerItemUI item in playerItems)
        {
            item.Init();
        }
    }

    public void Apply(AllStarTeam team, Match.TeamManager teamMgr)
    {
        Match.TeamInfo teamInfo = (null == team) ? null : teamMgr.GetTeam(team.teamID);
        List<PlayerBase> players = new List<PlayerBase>();
        if (null != teamInfo && null != teamInfo.players)
        {
            foreach (PlayerBase player in teamInfo.players)
            {
                if (null != player) players.Add(player);
            }
        }

        foreach (SeasonAllStarPlayerItemUI item in playerItems)
        {
            PlayerBase player = TakePlayer(players, item.playerPosition);
            if (null == player)
            {
                UIUtil.SetActive(item.gameObject, false);
                continue;
            }
            item.Apply(player, IsMyPlayer(team, player));
        }
    }

    // The player of the slot's position, or for a pitcher slot the next pitcher left.
    private PlayerBase TakePlayer(List<PlayerBase> players, PlayerPosition position)
    {
        PlayerBase player = players.Find(x => x.batterPosition == position);
        if (null == player && Manage.Utility.IsPitcherPosition(position))
        {
            player = players.Find(x => x.isPitcher);
        }

        if (null != player) players.Remove(player);
        return player;
    }

    // The user's all-stars are those whose card (uniqueID) is not the table player.
    private bool IsMyPlayer(AllStarTeam team, PlayerBase player)
    {
        return team.players.Exists(x => x.playerID == player.playerID && 0 < x.uniqueID && x.uniqueID != x.playerID);
    }
}
