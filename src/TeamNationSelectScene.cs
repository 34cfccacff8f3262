/*
 * Nation step: entering wires the panel's back and next callbacks before Apply builds the list.
 * Next refuses to continue while the stored nation is -1, and back returns to player selection.
 */
using UnityEngine;

public class TeamNationSelectScene : TeamCreateSubScene {
	public TeamNationSelectScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamNation) { }

	TeamNationSelectSceneUI	ui;

	public override void Enter() {
		base.Enter();
		
		ui = sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamNation) as TeamNationSelectSceneUI;
		ui.onback = OnBack;
		ui.onnext = OnNext;
		ui.Apply();
	}

	public override void Exit() {
		sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamNation);
		base.Exit();
	}

	public void OnBack() {
		scene.StateChange(TeamCreateSubScene.Type.PlayerSelect);
	}

	public void OnNext() {
		if(Singleton<TeamCreateManager>.Inst.nation == -1) {
			MessageUI.Active(920033, -1f, true);
			return;
		}		
		scene.StateChange(TeamCreateSubScene.Type.Final);
	}
}
