/*
 * Keeps the friend tabs as states keyed by FriendSubScene.Type on top of TStateManager, exposing
 * the active one as a FriendSubScene to FriendScene and its protocol handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendSceneMananger : TStateManager<FriendSubScene.Type>
{
    public FriendScene scene { get; set; }
    public FriendSceneUI sceneUI { get { return scene.sceneUI; } }
    public FriendSubScene currentScene { get { return currentObject as FriendSubScene; } }

    public bool Initialize(FriendScene obj)
    {
        scene = obj;
        // A null scene returns false before any state is registered.
        if(null == scene) return false;

        Initialize();

        Add(FriendSubScene.Type.List, new FriendListScene(scene));
        Add(FriendSubScene.Type.Invite, new FriendInviteScene(scene));
        Add(FriendSubScene.Type.relation, new FriendRelationScene(scene));

        return true;
    }

    public void Destroy()
    {
        if(null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        // With no current state, it tears down the base manager and clears scene. A later Destroy
        // then skips base.Destroy because scene is null.
        if(currentScene == null)
        {
            base.Destroy();
            scene = null;
            return false;
        }
        return currentScene.OnBack();
    }
}
