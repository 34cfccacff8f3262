/*
 * Shows the season's action points and the rewards unlocked along them. Awake sets fixed texts and
 * initializes every reward item view and step slot. Apply then prints the point total, fills the
 * step track from the reward table row for the season level, and fills the per-action descriptions
 * from the action point table. Each step slot is placed along the slider background in proportion
 * to its point threshold, and a step already reached gets its own color. When no reward row exists
 * for the level, the reward views are emptied, the slots hidden, the slider zeroed and the notice
 * label shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Season.App;
using Unit;

/**
 * @brief Season 진행 - 행동점수보상정보UI
 */
public class SeasonActionPointInfoUI : MonoBehaviour
{
    private enum LABEL
    {
        title       = 0,
        current     = 1,
        info_1      = 2,
        info_2      = 3,
        info_3      = 4,
        aliment     = 5,
    }

	[SerializeField]   private UILabel[]                 label;
    [SerializeField]   private UILabel                   label_point;
    [SerializeField]   private ItemUnitUX[]              uxRewardItems;
    [SerializeField]   private UISlider                  slider_point;
    [SerializeField]   private UILabel                   label_zero_point;
    [SerializeField]   private RewardStepSlotUI[]        uxRewardStepSlots;
    [SerializeField]   private PointInfoSlotUI[]         uxActionPointInfo;   
    /// <summary>
    /// One marker on the progress track: a point threshold, its reward item, and a color showing
    /// whether the threshold is reached. Init must run before Apply so the item view has its
    /// resource and tooltip.
    /// </summary>
    [System.Serializable]
    public class RewardStepSlotUI
    {
        [SerializeField]   
        GameObject  slot_root;
        [SerializeField]   
        UILabel     label_point;
        [SerializeField]   
        UISprite    sprite_point;
        [SerializeField]
        private ItemUnitUX     uxRewardItem   = new ItemUnitUX();


        public void Init()
        {
            uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        }

        /// <summary>
        /// isGoal picks Color_20, otherwise Color_12, for both the point text and its sprite. Apply
        /// also re-shows a slot that Break has hidden.
        /// </summary>
        public void Apply(int aPoint, ItemUnit rewardItem, bool isGoal)
        {
            UIColor color = isGoal ? CustomColor.Color_20 : CustomColor.Color_12;

            UIUtil.SetActive(slot_root, true);

            // point
            UIUtil.SetLabel(label_point, Manage.Utility.GetMoneyText(aPoint), color);
            UIUtil.SetColor(sprite_point, color);

            // reward
            this.uxRewardItem.Apply(rewardItem);
        }

        public void Break()
        {
            UIUtil.SetActive(slot_root, false);
        }

        public void SetPosition(int stepPoint, int maxPoint, int initPos, int maxWidth)
        {
            int roundIndex = Season.Utility.GetSeasonHomerunDerbyRoundIndex();
            // The x offset is the threshold's share of the track width; for example, stepPoint 50
            // of maxPoint 200 on a 400-wide track gives 100, so the slot sits at initPos + 100 and
            // keeps its y.
            float addPos = maxWidth * (float)((float)stepPoint / maxPoint);
            slot_root.transform.localPosition = new Vector3(initPos + addPos, slot_root.transform.localPosition.y);
        }
    }


    /// <summary>
    /// Shows one action type and the points it grants; a row whose actionPoint is zero or negative
    /// is hidden.
    /// </summary>
    [System.Serializable]
    public class PointInfoSlotUI
    {
        [SerializeField]   
        GameObject  slot_root;
        [SerializeField]   
        UILabel     label_type;
        [SerializeField]   
        UILabel     label_value;

        public void Apply(SeasonActionPointData data)
        {
            if (0 < data.actionPoint)
            {
                UIUtil.SetActive(slot_root, true);
                UIUtil.SetLabel(label_type, data.actionStringID);
                UIUtil.SetLabel(label_value, data.actionPoint);
            }
            else
            {
                UIUtil.SetActive(slot_root, false);
            }
        }
    }

    //------------------------------------------------------------------------------------------
    //! @brief	Init
    void    Awake()
    {
        UIUtil.SetLabel(label[(int)LABEL.title], 911016/*행동점수*/);
        UIUtil.SetLabel(label[(int)LABEL.current], 911640/*보유*/);
        UIUtil.SetLabel(label[(int)LABEL.info_1], 915047/*상사직접관여X / 경기당 10회 제공*/);
        UIUtil.SetLabel(label[(int)LABEL.info_2], 915048/*경기 출전시에만 제공*/);
        UIUtil.SetLabel(label[(int)LABEL.info_3], 915049/*스토리 경기는 방어율로 점수 차감 없음*/);
        UIUtil.SetLabel(label[(int)LABEL.aliment], 911163/*판매 가능한 아이템이 없습니다.*/);
        // The zero-point label starts empty, in the reached-step color.
        UIUtil.SetLabel(label_zero_point, string.Empty, CustomColor.Color_20);

        for (int i = 0; i < uxRewardItems.Length; ++i)
            uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);

        for (int i = 0; i < uxRewardStepSlots.Length; ++i)
            uxRewardStepSlots[i].Init();
    }


    //------------------------------------------------------------------------------------------
    //! @brief 보상 정보를 세팅 합니다.
    public void     Apply(SeasonInfo sInfo)
    {
        UIUtil.SetLabel(label_point, Manage.Utility.GetMoneyText(sInfo.actionPoint));
        SetActionPointStep(sInfo.seasonLevel, sInfo.actionPoint);
        SetActionPointDesc();
    }

    //--------------------------------------------------
    private void    SetActionPointStep(int level, int userActionPiont)
    {
        // This empty ItemUnit is what every reward view shows when the level has no reward row.
        ItemUnit rewardItem = new ItemUnit();
        SeasonActionPointRewardData stepInfo = SeasonActionPointRewardTBL.GetData(level);
        if (null == stepInfo)
        {
            for (int i = 0; i < uxRewardItems.Length; ++i)
                uxRewardItems[i].Apply(rewardItem, true);

            for (int i = 0; i < uxRewardStepSlots.Length; ++i)
                uxRewardStepSlots[i].Break();
            slider_point.value = 0.0f;
            UIUtil.SetActive(label[(int)LABEL.aliment], true);
            return;
        }
        else
        {
            // Slot i takes step i of the level's reward row. A step counts as reached when its
            // threshold is at or below the user's points; for example, 40 points reaches a 40 step
            // but not a 50 step.
            for (int i = 0; i < uxRewardStepSlots.Length; ++i)
            {
                SeasonActionPointRewardData.Step stepData = stepInfo.GetRewardStep(i);
                uxRewardStepSlots[i].Apply(stepData.actionPoint, 
                        stepData.rewardItem, stepData.actionPoint > userActionPiont ? false : true);
                uxRewardStepSlots[i].SetPosition(
                        stepData.actionPoint, 
                        stepInfo.GetMaxActionPoint(), 
                        (int)slider_point.transform.localPosition.x,
                        slider_point.backgroundWidget.width);
            }
            
            // The reward views use the GetRewardStep overload that also takes the user's points,
            // and addCnt counts how many return a valid item; the notice label is shown only when
            // none do.
            int addCnt = 0;
            for (int i = 0; i < uxRewardItems.Length; ++i)
            {
                SeasonActionPointRewardData.Step rewardStep = stepInfo.GetRewardStep(i, userActionPiont);
                if (rewardStep.rewardItem.isValid)
                    addCnt++;
                uxRewardItems[i].Apply(rewardStep.rewardItem);
            }
            // Slider fill is the user's points over the row's maximum; for example, 30 of 120
            // gives 0.25.
            slider_point.value = (float)userActionPiont / stepInfo.GetMaxActionPoint();

            UIUtil.SetActive(label[(int)LABEL.aliment], 0 < addCnt ? false : true);
        }
    }

    //--------------------------------------------------
    private void    SetActionPointDesc()
    {
        // Description slots are filled in table order. Slots past the end of the list get a new
        // data object, which PointInfoSlotUI hides unless its actionPoint is positive.
        List<SeasonActionPointData> actionInfo = SeasonActionPointTBL.GetDataList();

        for (int i = 0; i < uxActionPointInfo.Length; ++i)
        {
            if (null != uxActionPointInfo[i])
            {
                if (i < actionInfo.Count)
                    uxActionPointInfo[i].Apply(actionInfo[i]);
                else
                    uxActionPointInfo[i].Apply(new SeasonActionPointData());
            }
        }
    }
}
