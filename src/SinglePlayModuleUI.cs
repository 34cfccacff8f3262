/*
 * Sets up the Single screen. Initialize activates the action UI and the batter, runner, pitcher
 * and defender controls, calls SetActiveAll(false), then activates the stadium display and time
 * UI. The state hooks forward each game state to the scene UI.
 */
using UnityEngine;
using Match;

public class SinglePlayModuleUI : ModuleUI
{
    /// <summary>
    /// The parameterless constructor leaves sceneUI null. ClubOccupyPlayModuleUI goes through the
    /// other constructor.
    /// </summary>
    public SinglePlayModuleUI() { sceneUI = null; }
    public SinglePlayModuleUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

    public GamePlaySceneUI sceneUI { get; protected set; }

    public override PlayModuleType GetModuleType() { return PlayModuleType.Single; }
    public override bool Initialize()
    {
        sceneUI.ActiveGamePlayUI();
        sceneUI.ActiveActionPlayUI();
        sceneUI.ActiveBatterControl();
        sceneUI.ActiveRunnerControl();
        sceneUI.ActivePitcherControl();
        sceneUI.ActiveDefenderControl();
        sceneUI.SetActiveAll(false);
        sceneUI.ActiveStadiumDisplayUI();
        sceneUI.ActiveStadiumTimeUI();
        return (true);
    }
    public override void Destroy()
    {
        sceneUI.gameStateUI.Clear();
        sceneUI.SetActiveAll(false);
    }

    public override void OnEnter(StateType state) { sceneUI.OnEnter(state); }
    public override void OnUpdate(StateType state) { sceneUI.OnUpdate(state); }
    public override void OnExit(StateType state) { sceneUI.OnExit(state); }
    public override void OnModuleChanged(PlayModuleType module) { }
}
