/*
 * Shows a popup with the player's current grade, taken from the grade point held by
 * TurnVersusManager, and the rewards for that grade. Open activates the box through MainUI and
 * then calls Apply. Apply looks up the grade row for the current point, fills the emblem, name and
 * item slots, and shows either the grade panel or the reward list, depending on the toggle. Init
 * must run before Apply, because it prepares every item slot and hides it. Apply then puts gold in
 * slot 0 and reward item n in slot n+1.
 */
using UnityEngine;
using UnitEnum;
using Manage;
using Utility = Manage.Utility;
using Unit;

//==================================================================//
//==================================================================//
//==================================================================//
public class TurnVersusGradeInfoBoxUI : UIBase
{
    [SerializeField] private UILabel[] label;
    [SerializeField] private UIToggle toggle_grade;

    [SerializeField] private TurnVersusGradeInfo grade;

    [SerializeField] private TurnVersusRewardInfo reward;

    [SerializeField] private UISprite sprite_grade;
    [SerializeField] private UISprite sprite_grade2;
    [SerializeField] private UILabel labe_grade;

    [SerializeField]    private Unit.ItemUnitUX[]           uxItemUnits; 
    //==================================================================//
    public static TurnVersusGradeInfoBoxUI Open()
    {
        // When MainUI cannot activate the box this is null; the check below then skips Apply and
        // the caller receives null.
        TurnVersusGradeInfoBoxUI ui = MainUI.ActiveUI<TurnVersusGradeInfoBoxUI>( UI.TurnVersusGradeInfoBoxUI, new UIResc("TurnVersus/TurnVersusGradeInfoBoxUI"), /*block*/true, /*activePopup*/false );
        
        if ( ui != null )
        {
            ui.Apply(); 
        }
        return ui;
    }
    //==================================================================//
    public void Start()
    {
        UIUtil.SetLabel(label[0], 915015);
        UIUtil.SetLabel(label[1], 915016);
        UIUtil.SetLabel(label[2], 915017);
        UIUtil.SetLabel(label[3], 915018);
    }
    //==================================================================//
    public override void Init()
    {
        base.Init();
        InitItem(); 
    }
    //==================================================================//
    public override void Clear()
    {
        base.Clear(); 
    }
    //==================================================================//
    public override bool       Shuts() {
        AppSound.PlayUISound( UIEffectSound.Cancel ); 
        OnClose(); 
        return true;
    }
    //==================================================================//
    public void Apply()
    {
        // The toggle's current state picks the panel, and each handler hides the other panel, so
        // only one of grade and reward is shown.
        if(toggle_grade.value) OnToggle_Grade();
        else OnToggle_Reward();

        // The row is found from the current grade point, the same lookup the main screen uses, so
        // the popup matches the grade shown there.
        TurnVersusActivePointGrade data = TurnVersusActivePointGradeTBL.GetDataByPoint(Singleton<TurnVersusManager>.Inst.gradePoint);

        SetItemGold(data);
        SetItemReward(data);
        // When the emblem atlas cannot be set, the emblem sprite is hidden; the sub-icon and the
        // name below are still set.
        if (!Utility.SetGradeEmblemAtlas(sprite_grade, data.MainGradeIcon, UnitEnum.IconSize.IconSize_64))
            UIUtil.SetActive(sprite_grade, false);

        sprite_grade2.spriteName = data.SubGradeIcon;
        UIUtil.SetLabel(labe_grade, data.GradeName);
    }
    //==================================================================//
    private void InitItem()
    {
        for ( int n = 0; n < uxItemUnits.Length; ++n )
        {
            uxItemUnits[n].Init(new UIResc( AppResc.uiItemUnit64R ), Singleton<ItemToolTip>.Inst);
            // Slots start hidden; only the slots the reward setters fill are given items.
            uxItemUnits[n].goItemRoot.SetActive(false);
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
        for (int n = 0; n < data.RewardItem.Length; ++n)
        {
            // Reward ids of zero or below mark unused entries and are skipped, so that slot keeps
            // what it had. RewardItemValue must have at least as many entries as RewardItem, and
            // uxItemUnits at least one more, since slot 0 holds gold.
            if (0 < data.RewardItem[n])
            {
                ItemUnit unit = new ItemUnit(data.RewardItem[n], data.RewardItemValue[n]); 
                uxItemUnits[n+1].Apply(unit, true, false);
            }
        }
    }
    //==================================================================//
    public void OnClose()
    {
        SetActive(false); 
    }
    //==================================================================//
    public void OnToggle_Grade()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );

        grade.Apply(Singleton<TurnVersusManager>.Inst.gradePoint);
        reward.gameObject.SetActive(false);
    }
    //==================================================================//
    public void OnToggle_Reward()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );

        reward.Apply();
        grade.gameObject.SetActive(false);
    }
}
