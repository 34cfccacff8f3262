/*
 * Match-start sub-scene that shows the match-start UI with a five-second countdown and, once the
 * countdown runs out, sends the buff item packet once per Enter. Enter resets the timer and the
 * sent flag, Execute ticks each frame, and Exit hides the UI.
 */
using UnityEngine;

public class VersusMatchStartScene : VersusSubScene
{
    public VersusMatchStartScene(VersusScene root) : base(root, Type.MatchStart)
    {
    }

    #region Memeber Variables
    public VersusMatchStartSceneUI matchSceneUI { get; private set; }
    public float currStartTime { get; private set; }
    bool isPacketSend = false;
    #endregion

    #region Override Methods
    public override void Enter()
    {
        base.Enter();
        isPacketSend = false;
        currStartTime = 5f;

        matchSceneUI = sceneUI.ActiveMatchStartUI();
        if(matchSceneUI != null)
        {
            matchSceneUI.Apply();
            matchSceneUI.RefreshTime(currStartTime);
        }
    }

    public override void Execute()
    {
        base.Execute();

        // The countdown only advances while the match status is Init or Buff; in any other status
        // it pauses.
        if(versusMgr.matchStatus == Match.MatchStatus.Init || versusMgr.matchStatus == Match.MatchStatus.Buff)
        {
            if(isPacketSend)
            {
                return;
            }

            currStartTime -= Time.deltaTime;
            matchSceneUI.RefreshTime(currStartTime);
            if(currStartTime <= 0.0f)
            {
                sceneProtocol.OnSend_N_MATCH_BUFFITEM();
                // Setting the flag freezes the countdown, so the packet is not sent again on later
                // frames.
                isPacketSend = true;
            }
        }
    }

    public override void Exit()
    {
        matchSceneUI = null;
        sceneUI.InactiveMatchStartUI();
        base.Exit();
    }
    #endregion

    #region Event Methods
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        // Back does not leave this scene; it only plays a cancel sound and shows a message.
        MessageUI.Active(912031, 1f, true);

        return true;
    }
    #endregion
}
