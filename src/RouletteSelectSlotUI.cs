/*
 * Shows one roulette type as a selectable slot: title and color, first prize item, ticket cost,
 * premium effect, event banner and, for the gold type only, free spin state with a live countdown.
 * Apply stores the data, then fills every group from it and from RouletteManager. The rouletteType
 * property and every setter therefore need Apply to have run with non-null data. The two public
 * click methods play a sound and forward the type to callbacks that RouletteSelectUI assigns after
 * Apply.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class RouletteSelectSlotUI : UIBase
{
    [SerializeField]
    private UISprite sprite_MainTitleBG;
    [SerializeField]
    private UILabel label_MainTitle;
    [SerializeField]
    private Unit.StringUIs unit_Strings;

    [SerializeField]
    private Unit.ItemUnitUI itemUI;

    [SerializeField]
    private GuideMarkUI uiGuideMark;
    [SerializeField]
    private GameObject goPremiumEffect;

    [SerializeField]
    private GameObject goEventGroup;
    [SerializeField]
    private GameObject goFreeGroup;
    [SerializeField]
    private GameObject goFreeUseGroup;
    [SerializeField]
    private GameObject goNonFreeUseGroup;
    [SerializeField]
    private UILabel label_FreeRemainTime;
    [SerializeField]
    private UISprite sprite_ConsumeItemIcon;
    [SerializeField]
    private UILabel label_ConsumeItemValue;

    public Action<Roulette.eType> onClickRouletteItem;
    public Action<Roulette.eType> onClickRouletteItemView;

    private Roulette.RouletteData rouletteData;
    private Roulette.eType rouletteType { get { return rouletteData.type; } }
    private RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        // Label 0 gets a default text here; SetEventInfo overwrites it while the event group is
        // shown.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 936103);   // 보너스획득 적용중
        Unit.StringUIs.SetLabel(unit_Strings, 1, 936104);   // 이벤트 종료까지 남은 시간
        Unit.StringUIs.SetLabel(unit_Strings, 2, 936108);   // 무료 이용시간
        Unit.StringUIs.SetLabel(unit_Strings, 3, 936107);   // 룰렛변경
    }
    public override void Clear()
    {
        rouletteData = null;
    }


    /// <summary>
    /// A null argument leaves the previous data and display unchanged.
    /// </summary>
    public void Apply(Roulette.RouletteData data)
    {
        if (null == data)
        {
            return;
        }

        rouletteData = data;
        
        SetMainTitle();
        SetEffectPremium();
        SetMainItemGroup();
        SetConsumeItemGroup();
        SetEventInfo();
        SetFreeInfo();
    }

    private void SetMainTitle()
    {
        if(null != uiGuideMark)
        {
            uiGuideMark.ApplyGuideNo((int)rouletteType);
        }

        // Only GOLD and CASH set the title; any other type keeps the current color and text.
        switch (rouletteType)
        {
            case Roulette.eType.GOLD:
            {
                UIUtil.SetColor(sprite_MainTitleBG, CustomColor.Color_10);
                UIUtil.SetLabel(label_MainTitle, 936101, null); // 일반 룰렛 슬롯
                break;
            }
            case Roulette.eType.CASH:
            {
                UIUtil.SetColor(sprite_MainTitleBG, CustomColor.Color_21);
                UIUtil.SetLabel(label_MainTitle, 936102, null); // 프리미엄 룰렛 슬롯
                break;
            }
        }
    }

    /// <summary>
    /// Only the first item of the roulette is displayed; an empty array or a null first entry
    /// leaves itemUI untouched.
    /// </summary>
    private void SetMainItemGroup()
    {
        if(rouletteData.items.Length == 0)
        {
            return;
        }

        ItemUnitEx itemUnit = rouletteData.items[0];

        if(null == itemUnit)
        {
            return;
        }

        if (null != itemUI)
        {
            itemUI.SetToolTip(null);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            itemUI.Apply(new ItemUnit(itemUnit.itemID, itemUnit.itemCount));
        }
    }
    private void SetConsumeItemGroup()
    {
        UIUtil.SetLabel(label_ConsumeItemValue, Roulette.App.Utility.GetTicketCount(rouletteType), null);
        UIUtil.SetSprite(sprite_ConsumeItemIcon, Roulette.App.Utility.GetTicketIcon(rouletteType));
    }

    private void SetEffectPremium()
    {
        UIUtil.SetActive(goPremiumEffect, Roulette.eType.CASH == rouletteType);
    }
    /// <summary>
    /// The event group follows isEventValue. When it shows, an eventValue of 1 gives the plain
    /// event text, and any other value fills a format string with GetRouletteEventRate for this
    /// roulette type.
    /// </summary>
    private void SetEventInfo()
    {
        UIUtil.SetActive(goEventGroup, rouletteMgr.isEventValue);

        if (true == goEventGroup.activeSelf)
        {
            // 이벤트 문구 
            if(1 == rouletteMgr.eventValue)
            {
                Unit.StringUIs.SetLabel(unit_Strings, 0, Manage.Utility.GetString(936137)); // 일반 이벤트
            }
            else
            {
                Unit.StringUIs.SetLabel(unit_Strings, 0, Manage.Utility.GetStringFormat(936138, rouletteMgr.GetRouletteEventRate(rouletteType))); // %d배 이벤트
            }
        }
    }
    /// <summary>
    /// Free spins apply only to GOLD. With spins left, the use group shows. With none, the other
    /// group shows and a countdown of rouletteMgr.remainTime starts.
    /// </summary>
    private void SetFreeInfo()
    {
        if(Roulette.eType.GOLD != rouletteType)
        {
            UIUtil.SetActive(goFreeGroup, false);
        }
        else
        {
            UIUtil.SetActive(goFreeGroup, true);

            if(0 < rouletteMgr.freeRouletteCount)
            {
                UIUtil.SetActive(goFreeUseGroup, true);
                UIUtil.SetActive(goNonFreeUseGroup, false);
            }
            else
            {
                UIUtil.SetActive(goFreeUseGroup, false);
                UIUtil.SetActive(goNonFreeUseGroup, true);

                // The coroutine is started by name, so renaming Refresh_FreeRemainTime breaks this
                // call without a compile error.
                StartCoroutine("Refresh_FreeRemainTime");
            }
        }
    }
    /// <summary>
    /// Rewrites the label once per second from rouletteMgr.remainTime. It stops only after writing
    /// a value whose totalSeconds is zero or less, so the label ends on that final time rather than
    /// one second earlier.
    /// </summary>
    private IEnumerator Refresh_FreeRemainTime()
    {
        while(true)
        {
            string remainTime = Manage.Utility.GetStringFormat(936106, rouletteMgr.remainTime.hours, rouletteMgr.remainTime.minutes, rouletteMgr.remainTime.seconds); // {0}시간{1}분{2}초
            UIUtil.SetLabel(label_FreeRemainTime, remainTime, null);

            if(rouletteMgr.remainTime.totalSeconds <= 0)
            {
                break;
            }
            
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// The click sound plays even when no callback is set.
    /// </summary>
    public void OnClickRouletteItem()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickRouletteItem)
        {
            onClickRouletteItem(rouletteType);
        }
    }
    public void OnClickRouletteItemView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickRouletteItemView)
        {
            onClickRouletteItemView(rouletteType);
        }
    }
}
