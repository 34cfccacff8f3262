/*
 * Base state for each friend tab. It stores the owning FriendScene and its Type, and Enter reports
 * that Type to AppScene.Change as an int. Exit, Execute and OnBack are empty defaults, with OnBack
 * returning false, for the List, Invite and relation subclasses to override.
 */
using UnityEngine;

public class FriendSubScene : IState
{
    public enum Type
    {
        List,
        Invite,
        relation,
        Max
    }

    public FriendScene scene { get; private set; }
    public FriendSceneUI sceneUI { get { return scene.sceneUI; } }
    public FriendSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public Type sceneType { get; private set; }

    public FriendSubScene(FriendScene root, Type eType)
    {
        scene = root;
        sceneType = eType;
    }

    public virtual void Enter()
    {
        AppScene.Change((int)sceneType);
    }

    public virtual void Exit()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual bool OnBack()
    {
        return false;
    }
}
