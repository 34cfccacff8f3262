/*
 * Sets up the Network screen. Initialize activates the action UI, the batter, runner, pitcher and
 * defender controls and the versus UI, calls SetActiveAll(false), then activates the stadium
 * display and time UI. The state hooks forward each game state to the scene UI.
 */
using UnityEngine;
using Match;

public class NetPlayModuleUI : ModuleUI
{
    public NetPlayModuleUI() { sceneUI = null; }
    public NetPlayModuleUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

    public GamePlaySceneUI sceneUI { get; protected set; }

    public override PlayModuleType GetModuleType() { return PlayModuleType.Network; }
    public override bool Initialize()
    {
        sceneUI.ActiveGamePlayUI();
        sceneUI.ActiveActionPlayUI();
        sceneUI.ActiveBatterControl();
        sceneUI.ActiveRunnerControl();
        sceneUI.ActivePitcherControl();
        sceneUI.ActiveDefenderControl();
        sceneUI.ActiveVersusPlayUI();
        sceneUI.SetActiveAll(false);
    	sceneUI.ActiveStadiumDisplayUI();
        sceneUI.ActiveStadiumTimeUI();
        return (true);
    }
    /// <summary>
    /// Teardown clears the game state UI and passes false to SetActiveAll. OnModuleChanged ignores
    /// module switches.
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
