/*
 * Container for the season main screen's sub-UIs: the tab bar and the info, record and mission
 * pages, each held in a slot indexed by the UI enum. Each page method hides every slot, shows the
 * tab bar again and then activates its own page, so only one page is visible beside the tabs.
 * Events from the info page come back through private relays to the public delegates that
 * SeasonMainScene sets in Enter. Each relay does nothing when its delegate is unset.
 */
using System;
using System.Collections.Generic;
using Manage;

using UnityEngine;

public class SeasonMainSceneUI : UIManager
{
    /// <summary>
    /// Values are slot indexes for the base UI manager; Max sizes the slot array in Init.
    /// </summary>
    public enum UI : int
    {
        MainTab = 0,
        SeasonInfo,

        // 3-3. 메인 UI 추가
        SeasonRecord,
        SeasonMission,

        Max,
    }

    // ..vars
    public dgOnUIEvent          onMatchStart = null;
    public dgOnUIEvent          onSeasonExit = null;
    public dgOnUIEvent          onSeasonProgressInfo = null;
    public dgOnChangePlayRoster onRosterChange = null;

    // 모바일 작업2차
    public Action<List<int>, int> onRecoveryStamina = null;
    public Action<List<int>, int> onRecoveryCondition = null;
    // ..end

    // ..member functions
    public override void Init()
    {
        // Slots must exist before the base Init runs.
        NewBases((int)UI.Max);
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ActiveMainTab(SeasonMainScene scene, SeasonMainScene.Page page)
    {
        // The tab bar's page changes go straight to the scene's OnChangePage, and the given page's
        // toggle is selected.
        var ui = Active<SeasonMainTabUI>((int)UI.MainTab, new UIResc("Season/SeasonMainTabUI"), null, false, true);
        if (null != ui)
        {
            ui.onChangePage = scene.OnChangePage;
            ui.ActivePage(page);
        }
    }

    public void ActiveMainInfoPage(SeasonMainScene scene, SeasonMainScene.Mode mode)
    {
        // Hiding everything and then re-showing the tab bar leaves just one page visible.
        this.SetActiveAll(false);
        this.SetActive(true, (int)UI.MainTab);

        var ui = Active<SeasonMainInfoUI>((int)UI.SeasonInfo, new UIResc("Season/SeasonMainInfoUI"), null, false, true);
        if (null != ui)
        {
            // Data is applied before the callbacks are wired; the page's events all route through
            // this class's relays.
            ui.Apply(scene.seasonMgr, mode);

            ui.onMatchStart = this.OnMatchStart;
            ui.onSeasonExit = this.OnSeasonExit;
            ui.onRosterChange = this.OnClickRosterChange;

            ui.onSeasonProgressInfo = this.OnSeasonProgressInfo;

            ui.onRecoveryCondition = this.OnRecoveryCondition;
            ui.onRecoveryStamina = this.OnRecoveryStamina;
        }
    }

    public void ActiveMainRecordPage(SeasonMainScene scene)
    {
        this.SetActiveAll(false);
        this.SetActive(true, (int)UI.MainTab);

        var ui = Active<SeasonMainRecordUI>((int)UI.SeasonRecord, new UIResc("Season/SeasonMainRecordUI"), null, false, true);
        if (null != ui)
        {
            ui.Apply(scene.seasonMgr);
            // The record page always opens on its team record tab.
            ui.OnClickChangeTab((int)SeasonMainRecordUI.TabType.TeamRecord);
        }
    }

    public void ActiveMainMissionPage(SeasonMainScene scene)
    {
        this.SetActiveAll(false);
        this.SetActive(true, (int)UI.MainTab);

        var ui = Active<SeasonMainMissionUI>((int)UI.SeasonMission, new UIResc("Season/SeasonMainMissionUI"), null, false, true);
        if (null != ui)
        {
            // Without valid mission data the page is shown unfilled and the list is requested from
            // the server; the scene's RefreshSeasonMissionUI comes back through this method to
            // fill it.
            if (scene.seasonMgr.missionMgr.isValid)
            {
                ui.Apply(scene.seasonMgr);
                ui.OnClickChangeTab((int)SeasonMainMissionUI.Type.Season);
            }
            else
            {
                scene.sceneProtocol.OnSend_R_SEASON_MISSION_LIST();
            }
        }
    }

    // ..[FUNC] main-ui
    public void RefreshMainInfo(SeasonManager sMgr)
    {
        // Uses the same slot and resource as the info page, then reloads its data from the season
        // manager.
        var mainInfoUI = Active<SeasonMainInfoUI>((int)UI.SeasonInfo, new UIResc("Season/SeasonMainInfoUI"), null, false, true);
        if (mainInfoUI != null)
        {
            mainInfoUI.Refresh(sMgr);
        }
    }

    /// <summary>
    /// Relay for the info page's start button; the scene sets the target per mode.
    /// </summary>
    public void OnMatchStart()
    {
        if (null != onMatchStart)
        {
            onMatchStart();
        }
    }

    public void OnSeasonExit()
    {
        if (null != onSeasonExit)
        {
            onSeasonExit();
        }
    }

    public void OnSeasonProgressInfo()
    {
        if (null != onSeasonProgressInfo)
        {
            onSeasonProgressInfo();
        }
    }

    public void OnClickRosterChange(int roster) // [33673]
    {
        if (null != onRosterChange)
        {
            onRosterChange(roster);
        }
    }

    // 모바일 작업2차
    private void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (null != onRecoveryCondition)
        {
            onRecoveryCondition(uIDs, _uID);
        }
    }

    private void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (null != onRecoveryStamina)
        {
            onRecoveryStamina(uIDs, _uID);
        }
    }
    
    // ..end

    // ..end
}
