/*
 * Options sub-scene for the environment settings. Enter activates and refreshes
 * OptionEnvironmentUI, and Exit deactivates it and drops the reference, so Refresh works only
 * between those two calls.
 */
using System;


public class OptionEnvironment : OptionSubScene
{
    OptionEnvironmentUI ui;

    public OptionEnvironment(OptionScene root, bool bRootScene, bool bBackScene) : base(root, Type.environment, bRootScene, bBackScene) { }


    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        ui = sceneUI.ActiveUI(sceneType) as OptionEnvironmentUI;
        ui.Refresh();
    }


    public override void Exit()
    {
        sceneUI.InActiveUI(sceneType);
        ui = null;

        base.Exit();
    }

    public void Refresh()
    {
        ui.Refresh();
    }
}
