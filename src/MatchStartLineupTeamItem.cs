/*
 * Apply takes a player and a record and leaves the item unchanged.
 */
using UnityEngine;
using Match;
using Unit;

public class MatchStartLineupTeamItem : UIBase
{
    public void Apply(Player player, IRecord rec)
    {
    }
}
