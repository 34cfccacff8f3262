/*
 * Sets up the homerun derby screen. Initialize activates the derby play UI, the batter control,
 * and the stadium display and time UI. The state hooks forward each game state to the scene UI.
 */
using UnityEngine;
using Match;

	public class HomerunDerbyModuleUI : ModuleUI
	{
	    /// <summary>
	    /// This constructor leaves sceneUI null, so every other member needs the GamePlaySceneUI
	    /// constructor to have been used.
	    /// </summary>
	    public HomerunDerbyModuleUI () { 
	        sceneUI = null; 
	    }
	    public HomerunDerbyModuleUI (GamePlaySceneUI sUI) { 
	        sceneUI = sUI;
	    }
	
	    public GamePlaySceneUI sceneUI { get; protected set; }
	
	    public override PlayModuleType GetModuleType() { 
	        return PlayModuleType.HomerunDerby;
	    }
	    public override bool Initialize() {
	        sceneUI.ActiveGamePlayUI();
	        sceneUI.ActiveHRDerbyPlayUI();
			sceneUI.ActiveBatterControl();
	        sceneUI.SetActiveAll(false );
			sceneUI.ActiveStadiumDisplayUI();
	        sceneUI.ActiveStadiumTimeUI();
	        return (true);
		}
	    /// <summary>
	    /// Teardown clears the game state UI and passes false to SetActiveAll.
	    /// </summary>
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
