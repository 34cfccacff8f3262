/*
 * Runs the info panel of the season main screen. Init finds the progress and state child panels by
 * name, initializes them and routes the progress panel's roster and recovery events back here.
 * Apply or Refresh then hand the season manager down to both panels. Button handlers play the
 * confirm sound and raise the matching public delegate; each delegate may be null. The
 * season-init, award-box and roster handlers read the stored manager, so Apply or Refresh must run
 * before any of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SeasonMainInfoUI : UIBase
{
    SeasonManager               seasonMgr = null;
    
    public dgOnUIEvent          onMatchStart = null;
    public dgOnUIEvent          onSeasonExit = null;
    public dgOnUIEvent          onSeasonProgressInfo = null;
    public dgOnChangePlayRoster onRosterChange = null;
    public Action<List<int>, int>  onRecoveryStamina = null;
    public Action<List<int>, int>  onRecoveryCondition = null;

    SeasonProgressInfoUI uiProgressInfo = null;
    SeasonStateInfoUI    uiStateInfo = null;

    [SerializeField]  UIButton btn_SeasonInit;

    public override void Init()
    {
        base.Init();

        // Either child may be missing; every later use checks for null, so the panel still works
        // with only one of them.
        uiProgressInfo = GameObjectUtil.FindChildComponentByName<SeasonProgressInfoUI>(transform, "SeasonProgressInfoGroup");
        if (uiProgressInfo != null)
        {
            uiProgressInfo.Init();
            // The progress panel's events go through this class's methods, where roster changes
            // are blocked during a match and recovery events are passed on unchanged.
            uiProgressInfo.onRosterChange = OnClickRosterChange;
            uiProgressInfo.onRecoveryCondition = OnRecoveryCondition;
            uiProgressInfo.onRecoveryStamina = OnRecoveryStamina;
        }

        uiStateInfo = GameObjectUtil.FindChildComponentByName<SeasonStateInfoUI>(transform, "SeasonStateInfoGroup");
        if (uiStateInfo != null)
        {
            uiStateInfo.Init();
        }

        UIUtil.SetButton(btn_SeasonInit, true, 911502);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SeasonManager sMgr, SeasonMainScene.Mode mode)
    {
        // Kept for the handlers below, which read seasonInfo from it; the field starts as null.
        seasonMgr = sMgr;

        if (uiProgressInfo != null)
        {
            uiProgressInfo.Apply(sMgr);
        }

        if (uiStateInfo != null)
        {
            uiStateInfo.Apply(sMgr, mode);
        }
    }

    public void Refresh(SeasonManager sMgr)
    {
        seasonMgr = sMgr;

        if (uiProgressInfo != null)
        {
            uiProgressInfo.Refresh(sMgr);
        }

        if (uiStateInfo != null)
        {
            uiStateInfo.Refresh(sMgr);
        }
    }

    public void OnMatchStart()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onMatchStart != null)
        {
            onMatchStart();
        }
    }

    public void OnSeasonInit()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Confirming the popup calls OnSeasonExit, so re-initializing the season ends in the same
        // onSeasonExit delegate as leaving it.
        SeasonInitUI seasonInit = SeasonInitUI.Open(seasonMgr.seasonInfo);
        seasonInit.onSeasonInit = OnSeasonExit;
    }
    
    public void OnSeasonExit()
    {
        if (onSeasonExit != null)
        {
            onSeasonExit();
        }
    }
    
    public void OnSeasonCancel()
    {
    }

    public void OnSeasonProgressInfo()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onSeasonProgressInfo != null)
        {
            onSeasonProgressInfo();
        }
    }

    public void OnSeasonAwardBox()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // While a match is in progress the award box stays closed, and message 911152 is shown
        // instead.
        if(seasonMgr.seasonInfo.isMatchPlaying)
        {
            MessageUI.Active(911152, -1f, true, false, null, true);
            return;
        }
        
        SeasonAwardBoxUI.Open();
    }

    public void OnClickRosterChange(int roster)
    {
        // Unlike the button handlers, this plays no sound. A roster change during a match shows
        // message 911152 and goes no further.
        if (seasonMgr.seasonInfo.isMatchPlaying)
        {
            MessageUI.Active(911152, -1f, true, false, null, true);
            return;
        }

        if (onRosterChange != null)
        {
            onRosterChange(roster);
        }
    }

    /// <summary>
    /// Passes the list of IDs and the single ID from the progress panel on unchanged.
    /// </summary>
    void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (onRecoveryCondition != null)
        {
            onRecoveryCondition(uIDs, _uID);
        }
    }

    void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (onRecoveryStamina != null)
        {
            onRecoveryStamina(uIDs, _uID);
        }
    }
}
