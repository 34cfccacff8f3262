/// <summary>
/// Team-name step: entering shows the name panel for the chosen team and wires its back, next and
/// check callbacks. A valid name is sent to the server for checking, and the reply reaches the
/// panel through ReciveNameCheck.
/// </summary>
public class TeamNameSelectScene : TeamCreateSubScene {
	public TeamNameSelectScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamName) { }
		
	TeamNameSelectSceneUI	ui;

	public override void Enter() {
		base.Enter();

		ui = sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamName) as TeamNameSelectSceneUI;
		ui.Apply(Singleton<TeamCreateManager>.Inst.teamNo);

		ui.onback =				OnBack;
		ui.onNext =				OnNext;
		ui.onTeamNameCheck =	OnNameCheck;
	}

	public override void Exit() {		
		sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamName);
		base.Exit();
	}

	public void OnBack() {
		scene.StateChange(TeamCreateSubScene.Type.TeamSelect);
	}

	public void OnNext() {
		scene.StateChange(TeamCreateSubScene.Type.PlayerSelect);
	}

	public void OnNameCheck(string szName) {
		if (IsValidByTeamName(szName)) {
			sceneProtocol.OnSend_R_TEAMNAME_CHECK(szName);
			Singleton<TeamCreateManager>.Inst.teamName = szName;
		}
		else {
			MessageUI.Active(933062, 1.5f);
		}				
	}

	public void ReciveNameCheck(int szResult, bool bSuccess) {
		ui.ReceiveNameCheck(szResult, bSuccess);
	}

	bool IsValidByTeamName(string teamName) {		
		// A space or any symbol in the set makes the name invalid: "Blue Sox" fails on its space,
		// "BlueSox" passes, and an empty name passes.
		return !System.Text.RegularExpressions.Regex.IsMatch(teamName, @"[ \@#$%\^&\*\(\{\}\)\-\+\=\~\!]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);		
	}

}
