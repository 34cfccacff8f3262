/*
 * Sets up the homerun mode screen. Initialize activates the homerun mode play UI, the batter
 * control, and the stadium homerun and time UI. The state hooks forward each game state to the
 * scene UI.
 */
using UnityEngine;
using Match;

	public class HomerunModeModuleUI : ModuleUI
	{
	    public HomerunModeModuleUI () { 
	        sceneUI = null; 
	    }
	    public HomerunModeModuleUI (GamePlaySceneUI sUI) { 
	        sceneUI = sUI;
	    }
	
	    public GamePlaySceneUI sceneUI { get; protected set; }
	
	    public override PlayModuleType GetModuleType() { 
	        return PlayModuleType.HomerunMode;
	    }
	    /// <summary>
	    /// Unlike the derby setup, this activates the stadium homerun UI instead of the stadium
	    /// display UI.
	    /// </summary>
	    public override bool Initialize() {
	        sceneUI.ActiveGamePlayUI();
	        sceneUI.ActiveHRModePlayUI();
			sceneUI.ActiveBatterControl();
	        sceneUI.SetActiveAll(false );
			sceneUI.ActiveStadiumHRUI();
			sceneUI.ActiveStadiumTimeUI();
	        return (true);
		}
	    public override void Destroy() {
	        sceneUI.gameStateUI.Clear();
	        sceneUI.SetActiveAll(false );
	    }
	
	    public override void OnEnter(StateType state) {
	        sceneUI.OnEnter(state);
		}
	    public override void OnUpdate(StateType state) {
	        sceneUI.OnUpdate(state);
		}
	    public override void OnExit(StateType state) {
	        sceneUI.OnExit(state);
	    }
	    public override void OnModuleChanged(PlayModuleType module) { }
	}
