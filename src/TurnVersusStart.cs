/*
 * Sub-scene for the pre-match countdown. Enter shows TurnVersusStartUI with the timer at 5
 * seconds. Execute subtracts frame time each tick and refreshes the display, and starts the match
 * once the time reaches zero.
 */
using UnityEngine;

public class TurnVersusStart : TurnVersusSubScene
{
    TurnVersusStartUI ui;
    bool bGameStart;
    /// <summary>
    /// Set only at construction; Enter resets neither this nor bGameStart.
    /// </summary>
    float currStartTime = 5f;

    #region CONSTRUCTOR
    public TurnVersusStart(TurnVersusScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.MatchStart, bRootScene, bBackScene)
    {
    }
    #endregion

    #region INHERITED_PRIVATE_METHOD
    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        ui = sceneUI.ActiveUI(Type.MatchStart) as TurnVersusStartUI;
        ui.Apply();
        ui.RefreshTime(currStartTime);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050));
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.MatchStart);
        ui = null;

        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0.0f, 0.0f);

        // Back does not leave this scene: it plays the cancel sound, shows message 912031 for 1
        // second and consumes the input.
        MessageUI.Active(912031, 1.0f);

        return true;
    }

    public override void Execute()
    {
        currStartTime -= Time.deltaTime;
        ui.RefreshTime(currStartTime);

        // The time keeps falling below zero and is still shown; bGameStart makes OnMatchStart fire
        // only once.
        if (currStartTime <= 0f)
        {
            if (false == bGameStart)
            {
                bGameStart = true;

                scene.OnMatchStart();
            }
        }
    }
    #endregion
}
