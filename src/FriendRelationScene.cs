/*
 * Controller for the friend-relation screen. Enter activates its UI, wires the row actions and
 * refresh to server requests through sceneProtocol, and builds the list; Exit deactivates the UI.
 */
using System;

public class FriendRelationScene : FriendSubScene 
{
    private FriendRelationSceneUI ui;

    public FriendRelationScene(FriendScene root)
        : base(root, FriendSubScene.Type.relation)
    {

    }

    public override void Enter()
    {
        base.Enter();

        ui = (sceneUI.ActiveUI(FriendSubScene.Type.relation) as FriendRelationSceneUI);
        ui.onCancel = new Action<FriendData>(OnCancel);
		ui.onAccept = new Action<FriendData>(OnAccept);
		ui.onDelete = new Action<FriendData>(OnDelete);
        ui.onRequest = new Action<FriendData>(OnRequest);
        ui.onRefresh = new Action(OnRefresh);
        Apply();
    }

    /// <summary>
    /// Returns the type of the currently selected tab, as decided by the UI's toggles.
    /// </summary>
    public FriendRelationSceneUI.Type GetType()
    {
        return ui.GetType();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(FriendSubScene.Type.relation);
        base.Exit();
    }

    public void Apply()
    {
        // Apply does nothing until Enter has set ui.
        if (ui != null)
        {
            ui.Apply();
        }
    }

    private void OnCancel(FriendData data)
    {
        // Cancel, accept and deny identify the other user by division and index; a new request
        // uses only the name.
        sceneProtocol.OnSend_R_FRIEND_REQUEST_CANCEL(data.friendDivision, data.friendIndex);
    }

    private void OnAccept(FriendData data)
    {
        sceneProtocol.OnSend_R_FRIEND_CONFIRM(data.friendDivision, data.friendIndex);
    }

    private void OnDelete(FriendData data)
    {
        sceneProtocol.OnSend_R_FRIEND_REQUEST_DENY(data.friendDivision, data.friendIndex);
    }

    private void OnRequest(FriendData data)
    {
        sceneProtocol.OnSend_R_FRIEND_REQUEST(data.friendName);
    }

    private void OnRefresh()
    {
        sceneProtocol.OnSend_R_FRIEND_LIST();
    }
}
