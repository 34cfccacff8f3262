/*
 * Parent info panel that finds three child groups by name in Init, initializes them and hides the
 * pennant and postseason groups. The common group's roster and recovery callbacks are routed to
 * this panel's public delegates. Apply refreshes the common group and then shows either the
 * postseason or the pennant group, depending on where the series type falls. Refresh touches only
 * the common group.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonProgressInfoUI : UIBase 
{
    // 로스터 변경 콜백
    public dgOnChangePlayRoster     onRosterChange;
    /// <summary>
    /// Set by the owner; receives a list of IDs and a single ID passed through from the common info
    /// group.
    /// </summary>
    public System.Action<List<int>, int> onRecoveryStamina;
    public System.Action<List<int>, int> onRecoveryCondition;

    private SeasonCommonInfoUI              uiCommonInfo = null;
    private SeasonPennantRaceInfoUI         uiPennantRaceInfo = null;
    private SeasonPostSeasonInfoUI          uiPostSeasonInfo = null;

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        uiCommonInfo = GameObjectUtil.FindChildComponentByName<SeasonCommonInfoUI>(transform, "SeasonCommonInfoGroup");
        if (uiCommonInfo != null)
        {
            uiCommonInfo.Init();
            // Wiring happens once in Init, but the forwarders read the public delegates at call
            // time, so they can be set or replaced after Init.
            uiCommonInfo.onRosterChange = OnClickRosterChange;
            uiCommonInfo.onRecoveryCondition = OnRecoveryCondition;
            uiCommonInfo.onRecoveryStamina = OnRecoveryStamina;
        }

        uiPennantRaceInfo = GameObjectUtil.FindChildComponentByName<SeasonPennantRaceInfoUI>(transform, "PennantRaceInfoGroup");
        if (uiPennantRaceInfo != null)
        {
            uiPennantRaceInfo.Init();
            uiPennantRaceInfo.SetActive(false);
        }

        uiPostSeasonInfo = GameObjectUtil.FindChildComponentByName<SeasonPostSeasonInfoUI>(transform, "PostSeasonInfoGroup");
        if (uiPostSeasonInfo != null)
        {
            uiPostSeasonInfo.Init();
            uiPostSeasonInfo.SetActive(false);
        }
    }
    
    /// <summary>
    /// 정리
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }
    
    /// <summary>
    /// 내용 갱신하기
    /// </summary>
    public void Apply(SeasonManager sMgr)
    {
        if (uiCommonInfo != null)
            uiCommonInfo.Apply();

        // 포스트 시즌 시리즈
        if ((int)SeasonSeries.PostSeason_Post <= (int)sMgr.seriesType &&
            (int)sMgr.seriesType <= (int)SeasonSeries.PostSeason_C)
        {
            if (uiPennantRaceInfo != null)
                uiPennantRaceInfo.SetActive(false);

            if (uiPostSeasonInfo != null)
            {
                // The group is activated before Apply so its content is filled while visible.
                uiPostSeasonInfo.SetActive(true);
                uiPostSeasonInfo.Apply(sMgr);
            }
        }
        else
        {
            if (uiPostSeasonInfo != null)
                uiPostSeasonInfo.SetActive(false);

            if (uiPennantRaceInfo != null)
            {
                uiPennantRaceInfo.SetActive(true);
                uiPennantRaceInfo.Apply(sMgr);
            }
        }
    }

    /// <summary>
    /// 내용 갱신하기
    /// </summary>
    public void Refresh(SeasonManager sMgr)
    {
        // Only the common group is refreshed here; the pennant and postseason groups change only
        // through Apply.
        if (uiCommonInfo != null)
            uiCommonInfo.Refresh();
    }

    //--------------------------------------------------
    // 로스터 변경 클릭 
    //--------------------------------------------------
    public void OnClickRosterChange(int roster)
    {
        // Clicks with no listener are ignored, and the forwarders below follow the same rule.
        if(null != onRosterChange)
        {
            onRosterChange(roster); 
        }
    }

    private void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (null != onRecoveryCondition)
            onRecoveryCondition(uIDs, _uID);
    }

    private void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (null != onRecoveryStamina)
            onRecoveryStamina(uIDs, _uID);
    }

}
