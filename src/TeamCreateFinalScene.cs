/*
 * Drives the last step of team creation. Enter shows the summary UI and wires its callbacks. Back
 * returns to the nation step in MLB builds or to the player step otherwise. Create sends the team
 * creation request with the manager's choices.
 */
using UnityEngine;
using System;
public class TeamCreateFinalScene : TeamCreateSubScene
{
    TeamCreateFinalSceneUI ui;

    public TeamCreateFinalScene(TeamCreateScene root) : base(root, Type.Final)
    {

    }

    public override void Enter()
    {
        base.Enter();

        ui = sceneUI.ActiveUI(Type.Final) as TeamCreateFinalSceneUI;
        ui.onback = OnBack;
        ui.oncreate = OnCreate;
        ui.Apply();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Final);

        base.Exit();
    }

    public void OnBack()
    {
        if (Config.isMLB)
        {
            scene.StateChange(TeamCreateSubScene.Type.TeamNation);
        }
        else
        {
            scene.StateChange(TeamCreateSubScene.Type.PlayerSelect);
        }
    }

    public void OnCreate()
    {
        // The last argument is 0 while the in-game tutorial is incomplete and 1 once it is
        // complete.
        sceneProtocol.OnSend_R_TEAM_CREATE2(TeamCreateManager.Inst.teamName, TeamCreateManager.Inst.teamNo,
            TeamCreateManager.Inst.nation, TeamCreateManager.Inst.BatterPlayer, TeamCreateManager.Inst.PitcherPlayer,
            ((TutorialManager.Inst.IsComplete(TutorialInfoTBL.TYPE.InGame) == false) ? 0 : 1));
    }
}
