/*
 * Sets up the NetworkView screen. Initialize activates the action UI, the defender and runner
 * controls and the versus UI, but no batter or pitcher control. It then activates the stadium
 * display and time UI after SetActiveAll(false).
 */
using UnityEngine;
using Match;

public class NetViewPlayModuleUI : ModuleUI
{
    public NetViewPlayModuleUI() { sceneUI = null; }
    public NetViewPlayModuleUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

    public GamePlaySceneUI sceneUI { get; protected set; }

    public override PlayModuleType GetModuleType() { return PlayModuleType.NetworkView; }
    public override bool Initialize()
    {
        sceneUI.ActiveGamePlayUI();  // HUD
        sceneUI.ActiveActionPlayUI();  // PlayerControl
        sceneUI.ActiveDefenderControl();  // PlayerControl
        sceneUI.ActiveRunnerControl();  // PlayerControl
        sceneUI.ActiveVersusPlayUI();
        sceneUI.SetActiveAll(false);
    	sceneUI.ActiveStadiumDisplayUI();
        sceneUI.ActiveStadiumTimeUI();
        return (true);
    }
    /// <summary>
    /// Teardown clears the game state UI and passes false to SetActiveAll. The state hooks only
    /// forward to the scene UI.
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
