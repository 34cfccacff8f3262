/*
 * Displays one player row in a lineup list. Apply fills the base info, position, slot index and
 * overall, taking the batter or pitcher lineup fields according to isBatter. It adds a record only
 * when one is given and then clears the selection highlight.
 */
using UnityEngine;
using Match;
using Unit;

// 라인업 아이템
public class GameLineupItem : UIBase
{
    [SerializeField] PlayerBaseUI unit_PlayerBase;
    [SerializeField] PlayerRecordUI unit_PlayerRecord;
    [SerializeField] UISprite sprite_SelectBG;

    public Match.Player player { get; private set; }
    /// <summary>
    /// Selection is read from the highlight sprite's own active flag, so it reads false when no
    /// sprite is assigned.
    /// </summary>
    public bool isSelected { get { return sprite_SelectBG != null && sprite_SelectBG.gameObject.activeSelf; } }

    public void Apply(Player player, IRecord rec, bool isBatter = false)
    {
        this.player = player;
        // A null player is still stored, so player reads null afterwards, while the widgets keep
        // their previous contents.
        if (player == null)
            return;
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(player.playerBase);
            unit_PlayerBase.SetPlayerPosition(isBatter ? player.lineupData.batter_pos : player.lineupData.pitcher_pos, true);
            unit_PlayerBase.SetPlayerSlotIndex(isBatter ? player.lineupData.batter_idx : player.lineupData.pitcher_idx, !isBatter);
            unit_PlayerBase.SetPlayerOverall(player.realOverall);
        }
        if (rec != null && unit_PlayerRecord != null)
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
