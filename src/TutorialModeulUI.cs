/*
 * Activates the same UI pieces, in the same order, as SinglePlayModuleUI, and forwards each game
 * state to the scene UI.
 */
using UnityEngine;
using Match;

public class TutorialModeulUI : ModuleUI
{
    public TutorialModeulUI() { sceneUI = null; }
    public TutorialModeulUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

    public GamePlaySceneUI sceneUI { get; protected set; }

    /// <summary>
    /// This reports PlayModuleType.Single, the same type SinglePlayModuleUI reports, so checks on
    /// module type cannot tell the two apart.
    /// </summary>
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
    /// <summary>
    /// Teardown clears the game state UI and passes false to SetActiveAll. The parameterless
    /// constructor leaves sceneUI null, so this needs the GamePlaySceneUI constructor.
    /// </summary>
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
