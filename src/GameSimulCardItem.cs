/*
 * Fills one player card in the simulation view: a position and slot header, a small card prefab,
 * and batting or pitching records with only the matching panel shown. The card prefab is created
 * once under the card root and then reused. The three-argument Apply takes the position and slot
 * from changePlayer, while the card and the records still show player.
 */
using SmallCardItem = Card.SmallCardItem;
using UnityEngine;
using Unit;
using Match;

public class GameSimulCardItem : UIBase
{
    [SerializeField]
    private PlayerBaseUI unit_PlayerBase;

    [SerializeField]
    private PlayerRecordUI unit_BatterRec;

    [SerializeField]
    private PlayerRecordUI unit_BatterRec_Hit;

    [SerializeField]
    private PlayerRecordUI unit_PitcherRec;

    [SerializeField]
    private GameObject object_CardRoot;

    public SmallCardItem cardItem { get; private set; }

    public void Apply(Player player, bool bPitcher)
    {
        if (unit_PlayerBase != null)
        {
            PlayerPosition pos = (bPitcher) ? player.pitcherPos : player.batterPos;
            // A batter who is a pitcher by base data shows as P, whatever their batting position.
            if (bPitcher == false && player.playerBase.isPitcher == true)
                pos = PlayerPosition.P;
            // A position of Max has no position label, so the header shows a localized string
            // followed by slotIndex minus 8; for example, slot 10 shows 2.
            if (pos == PlayerPosition.Max)
                unit_PlayerBase.SetPlayerPosition(string.Format("{0} {1}", Manage.Utility.GetString(910076), player.slotIndex - 8));
            else unit_PlayerBase.SetPlayerPosition(pos, !bPitcher);
            unit_PlayerBase.SetPlayerSlotIndex(player.slotIndex, bPitcher);
        }
            
        // The prefab is instantiated only on the first call, and later calls reuse the same card.
        if (cardItem == null)
            cardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, AppResc.smallCardPrefab, false);
        if(cardItem != null)
        {
            cardItem.Apply(player);
            cardItem.SetConditionActive(true);
        }            

        ApplyRecord(player, bPitcher);
    }

    public void Apply(Player player, Player changePlayer, bool bPitcher)
    {
        if (unit_PlayerBase != null)
        {
            PlayerPosition pos = (bPitcher) ? changePlayer.pitcherPos : changePlayer.batterPos;
            // This pitcher check reads the player shown on the card, not changePlayer.
            if (bPitcher == false && player.playerBase.isPitcher == true)
                pos = PlayerPosition.P;
            if (pos == PlayerPosition.Max)
                unit_PlayerBase.SetPlayerPosition(string.Format("{0} {1}", Manage.Utility.GetString(910076), changePlayer.slotIndex - 8));
            else unit_PlayerBase.SetPlayerPosition(pos, !bPitcher);
            unit_PlayerBase.SetPlayerSlotIndex(changePlayer.slotIndex, bPitcher);
        }

        if (cardItem == null)
            cardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, AppResc.smallCardPrefab, false);
        if(cardItem != null)
        {
            cardItem.Apply(player);
            cardItem.SetConditionActive(true);
        }            

        ApplyRecord(player, bPitcher);
    }

    private void ApplyRecord(Player player, bool bPitcher)
    {
        // The batting panels show only for batters and the pitching panel only for pitchers, but
        // each panel still receives data while hidden.
        if(null != unit_BatterRec)
        {
            unit_BatterRec.SetActive(!bPitcher);
            unit_BatterRec.Apply(Manage.Utility.GetRecord(player));
        }

        if (null != unit_BatterRec_Hit)
        {
            unit_BatterRec_Hit.SetActive(!bPitcher);
            unit_BatterRec_Hit.Apply(player.batterRec);
        }

        if(null != unit_PitcherRec)
        {
            unit_PitcherRec.SetActive(bPitcher);
            unit_PitcherRec.Apply(Manage.Utility.GetRecord(player));
        }
    }
}
