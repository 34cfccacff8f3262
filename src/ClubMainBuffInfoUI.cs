/*
 * Shows the club's buff slots, read from ClubManager, on the club main screen. Init sets the fixed
 * title once. Each Apply rebuilds one scroll item per buff slot and reloads the background
 * texture. The open button only calls the onOpenBuff delegate set by the owner.
 */
using System;
using UnityEngine;

public class ClubMainBuffInfoUI : UIBase
{
    [SerializeField]
    Unit.StringUIs      unit_Strings;
    [SerializeField]
    Unit.ScrollViewUI   unit_ScrollView;
    [SerializeField]
    UITexture           texture_BG;

    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    Club.Buffs buffs { get { return clubMgr.buffs; } }
    GameObjectPool goPool;   

    public System.Action    onOpenBuff; 
    public override void Init()
    {
        base.Init();

        ApplyString(); 
    }

    public void Apply()
    {
        ApplyBuffItems();
        ApplyBG(); 
    }

    void ApplyString()
    {
        Unit.StringUIs.SetLabel( unit_Strings, 0, 970107 );
    }

    void ApplyBuffItems()
    {
        if ( null == unit_ScrollView )
        {
            return ; 
        }

        unit_ScrollView.RemoveAll(); 
        // Items are numbered from 1, so slot index 0 shows as number 1.
        for ( int i = 0; i < buffs.buffSlot.Count; i++ )
        {
            ClubBuffItemUI item = unit_ScrollView.AddItem<ClubBuffItemUI>(); 
            if ( null != item )
            {
                item.Apply( buffs.buffSlot[i], i + 1); 
            }
        }

        unit_ScrollView.Reposition(); 
        unit_ScrollView.ResetPosition();
    }

    void ApplyBG()
    {
    // The background texture is loaded again on every Apply.
    Texture2D texture = AssetLoader.LoadAsset< Texture2D >( "Texture/Club/BackGround/C_BG_002" );  
        UIUtil.SetTexture( texture_BG, texture );
    }

    #region Event
    public void OnOpenBuffBox()
    {
        if ( null != onOpenBuff )
        {
            onOpenBuff(); 
        }
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound( UIEffectSound.Ok ); 
    }
    #endregion
}
