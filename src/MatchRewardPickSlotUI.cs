/*
 * Drives one reward pick slot. Init stores the slot's index and pick callback and shows the slot
 * closed with its effects off. Open reveals an item, Hide returns the slot to the closed look with
 * the begin effect on, and OnPicked reports the index back.
 */
using UnityEngine;
using System;


public class MatchRewardPickSlotUI : UIBase
{
    [SerializeField]
    private Unit.ItemUnitUX uxItemSlot;
    [SerializeField]
    private UITexture texture_Close;
    [SerializeField]
    private UISprite backSprite;
    [SerializeField]
    private GameObject eff_begin;
    [SerializeField]
    private GameObject eff_open;

    #region Property

    public int slotIndex { get; private set; }
    public Action<int> pickAction { get; private set; }
        
    #endregion

    public void Init( int index, Action<int> action )
    {
        slotIndex = index;
        pickAction = action;
        UIUtil.SetColor(backSprite, CustomColor.Color_06);
        UIUtil.SetActive(uxItemSlot.goItemRoot, false );
        UIUtil.SetTexture(texture_Close, UtilityUI.GetTextureByType(ASSET_TYPE.Texture_Icon, "OPEN"), false);
        // The item unit is initialised once here; Open only applies items to it.
        uxItemSlot.Init(new UIResc(AppResc.uiItemUnit128P), null);
        UIUtil.SetActive(eff_begin, false);
        UIUtil.SetActive(eff_open, false);
    }
    public void Open(ItemUnit item, bool isEffect)
    {
        // The highlight colour and the open effect appear only when isEffect is true; otherwise
        // the item is shown over the closed colour.
        UIUtil.SetColor(backSprite, isEffect ? CustomColor.Color_20 : CustomColor.Color_06);
        UIUtil.SetActive(uxItemSlot.goItemRoot, true);
        uxItemSlot.Apply(item, false, false);
        UIUtil.SetActive(eff_begin, false);
        UIUtil.SetActive(eff_open, isEffect);
    }
    public void Hide()
    {
        UIUtil.SetColor(backSprite, CustomColor.Color_06);
        UIUtil.SetActive(uxItemSlot.goItemRoot, false);
        UIUtil.SetTexture(texture_Close, UtilityUI.GetTextureByType(ASSET_TYPE.Texture_Icon, "OPEN"), false);
        UIUtil.SetActive(eff_begin, true);
        UIUtil.SetActive(eff_open, false);
    }

    /// <summary>
    /// Does nothing when Init was given no callback.
    /// </summary>
    public void OnPicked()
    {
        if( null != pickAction )
            pickAction( slotIndex );
    }
    
}
