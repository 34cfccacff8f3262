/*
 * Drives the player-selection step of team creation and links its UI to the shared
 * TeamCreateManager picks. Entering the step wires the UI's back and next callbacks, resets the
 * manager's picks and fills the cards. Next checks that both a pitcher and a batter are picked. It
 * then moves to the nation step in MLB builds, or straight to the final step otherwise.
 */
using UnityEngine;

public class PlayerSelectScene : TeamCreateSubScene
{
    PlayerSelectSceneUI ui;

    public PlayerSelectScene(TeamCreateScene root) : base(root, Type.PlayerSelect)
    {

    }

    public override void Enter()
    {
        base.Enter();

        ui = sceneUI.ActiveUI(TeamCreateSubScene.Type.PlayerSelect) as PlayerSelectSceneUI;
        ui.onback = OnBack;
        ui.onnext = OnNext;

        TeamCreateManager.Inst.ResetPlayer();

        // Runs after ResetPlayer. Cards are generated and shown only while no pitcher is picked.
        Apply();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(TeamCreateSubScene.Type.PlayerSelect);

        base.Exit();
    }

    public void Apply()
    {
        if (TeamCreateManager.Inst.PitcherPlayer == -1)
        {
            MessageUI.Active(920022);
            TeamCreateManager.Inst.CreateCard();
            ui.Apply(TeamCreateManager.Inst.BatterList, TeamCreateManager.Inst.PitcherList);
        }
    }

    public void OnBack()
    {
        scene.StateChange(TeamCreateSubScene.Type.TeamName);
    }

    public void OnNext()
    {
        if (TeamCreateManager.Inst.PitcherPlayer == -1)
        {
            MessageUI.Active(920022);
            return;
        }

        if (TeamCreateManager.Inst.BatterPlayer == -1)
        {
            MessageUI.Active(920024);
            return;
        }

        if (Config.isMLB)
        {
            scene.StateChange(TeamCreateSubScene.Type.TeamNation);
        }
        else
        {
            scene.StateChange(TeamCreateSubScene.Type.Final);
        }
    }
}
