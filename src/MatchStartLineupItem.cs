/*
 * Displays one starting-lineup player row. Apply fills the base info, position, slot index and
 * overall from the batter or pitcher lineup fields chosen by isBatter. It also tints the row with
 * the given team's colour, passes rec to the record widget whenever that widget exists, and clears
 * the selection highlight.
 */
using UnityEngine;
using Match;
using Unit;

// 선발 라인업 아이템
public class MatchStartLineupItem : UIBase
{
    [SerializeField] PlayerBaseUI unit_PlayerBase;
    [SerializeField] PlayerRecordUI unit_PlayerRecord;
    [SerializeField] UISprite sprite_SelectBG;

    public Player player { get; private set; }

    public void Apply(int teamID, Player player, IRecord rec, bool isBatter)
    {
        this.player = player;
        // A null player clears the stored reference but leaves the row's widgets as they were.
        if (player == null)
            return;
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(player.playerBase);
            unit_PlayerBase.SetPlayerPosition(isBatter ? player.lineupData.batter_pos : player.lineupData.pitcher_pos, true);
            unit_PlayerBase.SetPlayerSlotIndex(isBatter ? player.lineupData.batter_idx : player.lineupData.pitcher_idx, !isBatter);
            unit_PlayerBase.SetTeamColorFromTeamID(teamID, 1.0f);
            unit_PlayerBase.SetPlayerOverall(player.realOverall);
        }
        if (unit_PlayerRecord != null)
        {
            unit_PlayerRecord.Apply(rec);
        }
        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
        SetSelected(false);
    }

    public void SetSelected(bool bSelect)
    {
        if (sprite_SelectBG != null)
        {
            UIUtil.SetActive(sprite_SelectBG, bSelect);
        }
    }
}
