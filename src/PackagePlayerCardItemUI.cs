/*
 * A single selectable card row in a package player list. Apply stores the player and fills the
 * portrait and price, and Refresh later replaces only the price. A click reports the stored
 * player's ID through onSelectCard, so the owning list can move the highlight.
 */
using UnityEngine;
using System;

public class PackagePlayerCardItemUI : UIDragScrollView
{
    public Action<int>  onSelectCard;

    [SerializeField] UILabel            label_Price;
    [SerializeField] UISprite           sprite_Bg;
    [SerializeField] Unit.PlayerBaseUI  playerBaseUI;

    PlayerBase  playerBase = null;
    int playerEnchant = 0;
    long price = 0;

    public PlayerBase PLAYER_BASE
    {
        get
        {
            return playerBase;
        }
    }

    /// <summary>
    /// Reads through playerBase, so a successful Apply must come first.
    /// </summary>
    public int PLAYER_ID
    {
        get
        {
            return playerBase.playerID;
        }
    }

    /// <summary>
    /// A null player is ignored, which leaves any earlier player and display as they were.
    /// Otherwise the selection highlight is always reset to off.
    /// </summary>
    public void Apply(PlayerBase player)
    {
        if(player == null)
            return;
        
        playerBase = player;

        SetDefaultUI();
        SetSelect(false);
        SetPlayerInfo(player);
        SetPlayerPrice(player.price);
    }

    public void Refresh(long price)
    {
        SetPlayerPrice(price);
    }

    void SetPlayerInfo(PlayerBase pBase)
    {
        playerBaseUI.Apply(pBase);
    }

    public void SetSelect(bool isActive)
    {
        UIUtil.SetActive(sprite_Bg, isActive);
    }

    private void SetPlayerPrice(long price)
    {
        UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price));
    }

    void SetDefaultUI()
    {

    }

    public void OnPlayerDetail(int id)
    {
    }

    public void OnClick_SelectPlayer()
    {
        if(onSelectCard != null)
        {
            onSelectCard(PLAYER_ID);
        }
    }

    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
