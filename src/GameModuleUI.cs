/*
 * Manages the user-interface half of a play mode: one active ModuleUI, created through a delegate
 * that maps a mode type to a UI object. Change replaces the UI only on first creation or when
 * forced, initializes the new one, reports the module type to it and, when forced, enters the
 * current game state. Enter, Update and Exit forward state transitions to whichever UI is active.
 */
using UnityEngine;

namespace Match
{
/// <summary>
/// Every member is abstract, so each mode's UI must supply its own lifecycle and state handling.
/// </summary>
public abstract class ModuleUI
{
    public abstract PlayModuleType GetModuleType();

    public abstract bool Initialize();
    public abstract void Destroy();

    public abstract void OnEnter(StateType state);
    public abstract void OnUpdate(StateType state);
    public abstract void OnExit(StateType state);

    public abstract void OnModuleChanged(PlayModuleType module);
}

public class GameModuleUI
{
    /// <summary>
    /// Factory used by Create; while it is null no UI can be created.
    /// </summary>
    public dgOnGetModuleUI onGetModuleUI { get; set; }

    public ModuleUI curModuleUI { get; private set; }

    public GameModuleUI() { }

    /// <summary>
    /// With a UI present, a call for the same type returns false, and a call for a different type
    /// returns false unless force is set; the first call, with no UI yet, always tries to create
    /// one.
    /// </summary>
    public bool Change(PlayModuleType type, bool force = false)
    {
        if (curModuleUI != null)
        {
            if (curModuleUI.GetModuleType() == type)
                return false;

            if (!force)
                return false;
        }

        // The old UI's Destroy runs before the replacement is requested from the factory.
        if (curModuleUI != null)
        {
            curModuleUI.Destroy();
            curModuleUI = null;
        }

        curModuleUI = Create(type);
        // True is returned only when the factory returned a UI whose Initialize succeeded; that UI
        // is then told its own module type.
        if (curModuleUI != null && curModuleUI.Initialize())
        {
            curModuleUI.OnModuleChanged(curModuleUI.GetModuleType());

            // Only a forced change enters the current game state immediately.
            if (force)
                Enter(Instance.gameMgr.GetGameState());

            return true;
        }

        return false;
    }

    /// <summary>
    /// Delegates creation to onGetModuleUI and returns null when no factory is set.
    /// </summary>
    private ModuleUI Create(PlayModuleType type)
    {
        if (onGetModuleUI == null)
            return null;

        return onGetModuleUI(type);
    }
    
    public void Enter(StateType state)
    {
        if (curModuleUI != null)
            curModuleUI.OnEnter(state);
    }

    public void Update(StateType state)
    {
        if (curModuleUI != null)
            curModuleUI.OnUpdate(state);
    }

    public void Exit(StateType state)
    {
        if (curModuleUI != null)
            curModuleUI.OnExit(state);
    }
}
}
