/*
 * Friend scene sub-state for the invite screen. Enter runs the base setup and then activates and
 * keeps the invite UI. Exit deactivates that UI before the base teardown.
 */
using UnityEngine;

/// <summary>
/// 친구 초대 화면 
/// </summary>
public class FriendInviteScene : FriendSubScene
{
    private FriendInviteSceneUI ui;

    public FriendInviteScene(FriendScene root) : base(root, FriendSubScene.Type.Invite)
    {
        
    }

    public override void Enter()
    {
        base.Enter();

        // The cast yields null if the activated UI is not a FriendInviteSceneUI.
        ui = ( sceneUI.ActiveUI(FriendSubScene.Type.Invite) ) as FriendInviteSceneUI;
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(FriendSubScene.Type.Invite);

        base.Exit();
    }

}
