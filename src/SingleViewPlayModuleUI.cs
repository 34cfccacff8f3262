/*
 * Sets up the SingleView screen. Initialize activates the action UI with only the defender and
 * runner controls, with no batter control, pitcher control or versus UI. It then activates the
 * stadium display and time UI after SetActiveAll(false).
 */
using UnityEngine;
using Match;

public class SingleViewPlayModuleUI : ModuleUI
{
    public SingleViewPlayModuleUI() { sceneUI = null; }
    public SingleViewPlayModuleUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

    public GamePlaySceneUI sceneUI { get; protected set; }

    public override PlayModuleType GetModuleType() { return PlayModuleType.SingleView; }
    public override bool Initialize()
    {
        sceneUI.ActiveGamePlayUI();  // HUD
        sceneUI.ActiveActionPlayUI();  // PlayerControl
        sceneUI.ActiveDefenderControl();  // PlayerControl
        sceneUI.ActiveRunnerControl();  // PlayerControl
        sceneUI.SetActiveAll(false);
        sceneUI.ActiveStadiumDisplayUI();
        sceneUI.ActiveStadiumTimeUI();
        return (true);
    }
    /// <summary>
    /// Teardown clears the game state UI and passes false to SetActiveAll. ClubOccupyViewModuleUI
    /// inherits all of this.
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
