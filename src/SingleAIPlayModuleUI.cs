/*
 * Sets up the SingleAI screen, where GameLoadScene gives both teams to the AI. Initialize
 * activates the Simul play UI with no player controls, then the stadium display and time UI.
 */
using UnityEngine;
using Match;

public class SingleAIPlayModuleUI : ModuleUI
{
    public SingleAIPlayModuleUI() { sceneUI = null; }
    public SingleAIPlayModuleUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

    public GamePlaySceneUI sceneUI { get; protected set; }

    public override PlayModuleType GetModuleType() { return PlayModuleType.SingleAI; }
    public override bool Initialize() {
        sceneUI.ActiveGamePlayUI();
        sceneUI.ActiveSimulPlayUI();
        sceneUI.SetActiveAll(false);
    	sceneUI.ActiveStadiumDisplayUI();
        sceneUI.ActiveStadiumTimeUI();
        return(true);
    }
    public override void Destroy() {
        sceneUI.gameStateUI.Clear();
        sceneUI.SetActiveAll(false);
    }

    public override void OnEnter(StateType state) { sceneUI.OnEnter(state); }
    public override void OnUpdate(StateType state) { sceneUI.OnUpdate(state); }
    /// <summary>
    /// After the scene UI has handled the exit, leaving the Wait state also closes the message box.
    /// </summary>
    public override void OnExit(StateType state) { sceneUI.OnExit(state);
        if (StateType.Wait == state) MessageBoxUI.Close();
    }
    public override void OnModuleChanged(PlayModuleType module) { }
}
