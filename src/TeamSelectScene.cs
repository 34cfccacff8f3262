/*
 * Team-choice step: entering wires the panel's selection callback and calls init on the tutorial
 * manager. A picked team is stored in TeamCreateManager. It then leads straight to the name step,
 * or, while the in-game tutorial is incomplete, to an Ok/Cancel prompt.
 */
using UnityEngine;

public class TeamSelectScene : TeamCreateSubScene {
	public TeamSelectScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamSelect) { }

	TeamSelectUI ui;

	public override void Enter() {
		base.Enter();

		ui = sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamSelect) as TeamSelectUI;
		ui.TeamSelectAction = OnTeamSelectAction;
		Singleton<TutorialManager>.Inst.init();
	}

	public override void Exit() {
		sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamSelect);
		base.Exit();
	}

	void OnTeamSelectAction(int teamNumber) {
		Singleton<TeamCreateManager>.Inst.teamNo = teamNumber;
		// Until the in-game tutorial is complete, the picked team may play it first; its end
		// returns to the name step (TutorialManager.End).
		if (false == Singleton<TutorialManager>.Inst.IsComplete(TutorialInfoTBL.TYPE.InGame)) {
			// Ok starts the tutorial match; cancel goes on to the name step.
			MessageBoxUI.Open(MsgType.OkCancel, id => OnTeamCreateAction(teamNumber, MsgID.Ok == id), NotiType.Notification, 0, 992005);
			return;
		}
		scene.StateChange(TeamCreateSubScene.Type.TeamName);
	}

	void OnTeamCreateAction(int teamNumber, bool bTutorial) {
		if (bTutorial) {
			Singleton<TutorialManager>.Inst.Start(TutorialInfoTBL.TYPE.InGame);

			TeamGroupData data = TeamGroupTBL.GetData(Singleton<TeamCreateManager>.Inst.teamNo);

			// The tutorial match uses the stored team and that team's teamIsWithDH flag from the
			// group table.
			TutorialLoader.Start(Singleton<TutorialManager>.Inst.matchDataMgr, Singleton<TeamCreateManager>.Inst.teamNo, data.teamIsWithDH);
		}
		else {
			scene.StateChange(TeamCreateSubScene.Type.TeamName);
		}

	}
}
