/*
 * Switches the game between play modes by holding one active Module and forwarding state enter,
 * update and exit calls to it. Change records a pending mode type, and OnChange builds the
 * matching module, destroys the old one and initializes the new one; with force set, both steps
 * run at once and the new module enters the current game state. Creating a module also sets the
 * Unity quality level, so switching modes changes rendering quality as a side effect. While no
 * module is active, the forwarding calls do nothing.
 */
using System;
using UnityEngine;

namespace Match
{
/// <summary>
/// Base for play modes; each virtual member has a default that subclasses override, and
/// GetModuleType returns PlayModuleType.Max unless overridden.
/// </summary>
public class Module
{
	public Module() { }

	public virtual bool Initialize() { return false; }
    public virtual void Destroy() { }
    
    public virtual PlayModuleType GetModuleType() { return PlayModuleType.Max; }

    /// <summary>
    /// The default time scale of 1.0 keeps normal speed for every state.
    /// </summary>
    public virtual float CalcTimeScale(StateType state) { return 1.0f; }
	public virtual void OnEnter(StateType state) { }
	public virtual void OnUpdate(StateType state) { }
	public virtual void OnExit(StateType state) { }
}

/// <summary>
/// Owns the current play module and the pending module type that the next OnChange switches to.
/// </summary>
public class GameModule
{
    public Module curModule { get; private set; }

    public GameModule() { }

    /// <summary>
    /// Set by SetNextModule or Change and read by OnChange.
    /// </summary>
    public PlayModuleType nextModuleType { get; private set; }
    public void SetNextModule(PlayModuleType type) { nextModuleType = type; }

    /// <summary>
    /// Without force only the pending type is recorded and OnChange must be called later to swap;
    /// the result is true in both cases.
    /// </summary>
    public bool Change(PlayModuleType type, bool force = false)
    {
        nextModuleType = type;

        // A forced change swaps now and calls OnEnter on the new module with the current game
        // state, so it starts as if that state had just been entered.
        if (force)
        {
            OnChange();
            Enter(Instance.gameMgr.GetGameState());
        }

        return true;
    }

    /// <summary>
    /// Swaps to the pending module type, doing nothing if the current module already has that type.
    /// </summary>
    public void OnChange()
    {
        if (curModule != null)
        {
            if (curModule.GetModuleType() == nextModuleType)
                return;
        }

        // The new module is built before the old one is destroyed, so an unknown type leaves the
        // current module running.
        Module _update = Create(nextModuleType);
        if (_update == null)
            return;

        // The old module's Destroy runs before the new module's Initialize.
        if (curModule != null)
            curModule.Destroy();

        curModule = _update;
        curModule.Initialize();
    }

    private Module Create(PlayModuleType type)
    {
        // Quality level 1 is used only when real-time shadow drawing is on; otherwise 0.
        int level = GameSetting.IsRealTimeShadowDrawing ? 1 : 0;

        switch (type)
        {
        case PlayModuleType.Single:
            QualitySettings.SetQualityLevel(level, true);
            return new SinglePlayModule();
        // The AI variants of each mode always use quality level 0, whatever the shadow setting;
        // the second argument asks Unity to apply expensive changes as well.
        case PlayModuleType.SingleAI:
            QualitySettings.SetQualityLevel(0, true);
            return new SingleAIPlayModule();
        case PlayModuleType.SingleView:
            QualitySettings.SetQualityLevel(level, true);
            return new SingleViewPlayModule();

        case PlayModuleType.Network:
            QualitySettings.SetQualityLevel(level, true);
            return new NetPlayModule();
        case PlayModuleType.NetworkAI:
            QualitySettings.SetQualityLevel(0, true);
            return new NetAIPlayModule();
        case PlayModuleType.NetworkView:
            QualitySettings.SetQualityLevel(level, true);
            return new NetViewPlayModule();

        case PlayModuleType.Tutorial:
            QualitySettings.SetQualityLevel(level, true);
            return new TutorialModule();

        case PlayModuleType.HomerunDerby:
            QualitySettings.SetQualityLevel(level, true);
            return new HomerunDerbyModule();
        case PlayModuleType.HomerunMode:
            QualitySettings.SetQualityLevel(level, true);
            return new HomerunModeModule();
        case PlayModuleType.TurnVersus:
            QualitySettings.SetQualityLevel(level, true);
            return new TurnVersusPlayModule();
        case PlayModuleType.ClubOccupy:
            QualitySettings.SetQualityLevel(level, true);
            return new ClubOccupyPlayModule();
        case PlayModuleType.ClubOccupyAI:
            QualitySettings.SetQualityLevel(0, true);
            return new ClubOccupyAIModule();
        case PlayModuleType.ClubOccupyView:
            QualitySettings.SetQualityLevel(level, true);
            return new ClubOccupyViewModule();
        // An unsupported type logs an error and returns null, which OnChange treats as no change.
        default:
            Debug.LogError("Failed GameModule Create : " + type);
            break;
        }

        return null;
    }
    
    /// <summary>
    /// Enter, Update and Exit forward to the current module and are no-ops while none exists.
    /// </summary>
    public void Enter(StateType state)
    {
        if (curModule != null)
            curModule.OnEnter(state);
    }

    public void Update(StateType state)
    {
        if (curModule != null)
            curModule.OnUpdate(state);
    }

    public void Exit(StateType state)
    {
        if (curModule != null)
            curModule.OnExit(state);
    }
}
}
