/*
 * Shows one row of the grade reward list: a grade's emblem, its sub-icon, its gold reward and its
 * reward items. The owner calls Init, which prepares each item slot once with 42-size item art.
 * The owner then calls Apply with a grade row, which puts gold in slot 0 and reward item n in slot
 * n+1.
 */
using UnityEngine;
using UnitEnum;
using Manage;
using Utility = Manage.Utility;
using Unit;

//==================================================================//
//==================================================================//
//==================================================================//
[RequireComponent(typeof(UIDragScrollView))]
public class TurnVersusGradeInfoRewardItem : UIBase
{
    [SerializeField] private UISprite sprite_grade;
    [SerializeField] private UISprite sprite_grade2;
    [SerializeField] private GameObject[] ItemSlot;

    [SerializeField]    private Unit.ItemUnitUX[]           uxItemUnits; 
    //==================================================================//
    public override void       Init()
    {
        base.Init();
        InitItem(); 
    }
    //==================================================================//
    public override void       Clear()
    {
        base.Clear(); 
    }
    //==================================================================//
    public void Apply(TurnVersusActivePointGrade data)
    {
        if (!Utility.SetGradeEmblemAtlas(sprite_grade, data.MainGradeIcon, UnitEnum.IconSize.IconSize_64))
            UIUtil.SetActive(sprite_grade, false);

        sprite_grade2.spriteName = data.SubGradeIcon;
        SetItemGold(data);
        SetItemReward(data);

    }
    //==================================================================//
    private void InitItem()
    {
        for ( int n = 0; n < uxItemUnits.Length; ++n )
        {
            // Slots that already hold an item unit are left alone, so calling Init again on the
            // same row does not prepare them twice.
            if ( null == uxItemUnits[n].gcItemUnit)
            {
                uxItemUnits[n].Init(new UIResc( AppResc.uiItemUnit42R ), Singleton<ItemToolTip>.Inst);
                uxItemUnits[n].goItemRoot.SetActive(false);
            }
        }   
    }
    //==================================================================//
    private void SetItemGold(TurnVersusActivePointGrade data)
    {
        int ItemID = Manage.App.Utility.GetDefaultGoldItemID();
        uxItemUnits[0].Apply(new ItemUnit(ItemID, data.RewardGold), true, false);
    }
    //==================================================================//
    private void SetItemReward(TurnVersusActivePointGrade data)
    {
        // Every entry is applied, including ids of zero or below. uxItemUnits therefore needs one
        // more slot than RewardItem has entries, and RewardItemValue must be at least as long as
        // RewardItem.
        for (int n = 0; n < data.RewardItem.Length; ++n)
        {
            ItemUnit unit = new ItemUnit(data.RewardItem[n], data.RewardItemValue[n]); 
            uxItemUnits[n+1].Apply(unit, true, false);
        }
    }
}
