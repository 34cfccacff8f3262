/*
 * Shows the selected player's base info and stats in two child panels and remembers that player,
 * so the detail button can open a full detail box for them.
 */
using UnityEngine;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class HomerunSelectPlayerInfoUI : UIBase
{
    //uiPlayerBase
    [SerializeField] private PlayerBaseUI uiPlayerBase;
    [SerializeField] PlayerStatUI         uiPlayerStat;

    //--------------------------------------------------------------------------------------------------------------------------------------
    PlayerBase currPlayerBase;
    //--------------------------------------------------------------------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(int uniqueID)
    {
        bool bActive = false;
        // IDs of 0 or below hide both panels, and a positive ID shows them.
        if (0 < uniqueID)
        {
            bActive = true;
        }

        uiPlayerBase.SetActive(bActive);
        uiPlayerStat.SetActive(bActive);

        PlayerBase player = Utility.FindPlayerCard(uniqueID);
        // If no card matches, the panels stay active with their previous content and
        // currPlayerBase keeps the previous player.
        if (player == null)
        {
            return;
        }

        Apply(player);
    }

    public void Apply(PlayerBase player)
    {
        if (player == null)
        {
            return;
        }
        if (uiPlayerBase != null)
        {
            uiPlayerBase.Apply(player);
        }

        if(uiPlayerStat != null)
        {
            uiPlayerStat.Apply(player);
        }

        // Set only after a non-null player has been applied, so OnClickPlayerDetail uses the last
        // player actually shown.
        currPlayerBase = player;
    }

    public void OnClickPlayerDetail()
    {
        if(currPlayerBase == null)
        {
            return;
        }
        AppSound.PlayUISound(UIEffectSound.Ok);

        // playerEnchant is cast to byte, so values above 255 wrap around.
        PlayerDetailBoxUI.Open(currPlayerBase.uniqueID, true, (byte)currPlayerBase.playerEnchant);
    }

}
