/*
 * Root of the team-creation flow. On start it registers with AppScene and builds the scene UI, the
 * step state manager and the network protocol handler, then enters the step stored in AppScene.
 * Steps switch through StateChange, and OnDestroy tears down the protocol, manager and UI.
 */
using System;
using UnityEngine;

/// <summary>
/// Team Create Scene.
/// </summary>
public class TeamCreateScene : MonoBehaviour, IScene {
	public TeamCreateSceneProtocol sceneProtocol { get; private set; }
	public TeamCreateSceneUI sceneUI { get; private set; }
	public TeamCreateSceneManager sceneMgr { get; private set; }

	#region MonoBehaviour Functions

	void Start() {
		AppSound.PlayRandomBGM();
		Singleton<TutorialManager>.Inst.bCreate = true;

		AppScene.Push(this);
		Initialize();
	}

	void OnDestroy() {
		if (sceneProtocol != null) {
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		if (sceneMgr != null) {
			sceneMgr.Destroy();
			sceneMgr = null;
		}

		if (sceneUI != null) {
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	// Update is called once per frame
	void Update() {
		if (sceneMgr != null)
			sceneMgr.Update();
	}

	#endregion
	#region Private Functions

	bool Initialize() {
		// The UI is created first because the steps read sceneUI when the first state is entered
		// below.
		sceneUI = MainUI.ActiveUI<TeamCreateSceneUI>(UI.TeamCreateScene, new UIResc("TeamCreate/TeamCreateSceneUI"));
		MainTopUI.Active(false);

		sceneMgr = new TeamCreateSceneManager();
		if (!sceneMgr.Initialize(this)) {
		}

		sceneProtocol = new TeamCreateSceneProtocol();
		sceneProtocol.Initialize(this);
		// The stored sub-scene number is cast to a step type and entered only after the protocol
		// has registered its receive handler.
		this.sceneMgr.ChangeState((TeamCreateSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);

		return true;
	}
	#endregion
	#region IScene Functions

	/// <summary>
	/// Back always offers to exit the game here, whichever step is showing.
	/// </summary>
	public bool OnBack() {
		AppMaster.ShowGameExit();
		return true;
	}

	public bool OnMove(int subScene) {
		return true;
	}

	public void StateChange(TeamCreateSubScene.Type type) {
		this.sceneMgr.ChangeState(type);
	}
	#endregion
}
