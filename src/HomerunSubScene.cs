/*
 * Base state for the home run sub-scenes. It keeps the root HomerunScene and its own type, reaches
 * the root's UI, manager and protocol and the shared managers through that root, and supplies
 * default Enter, Exit, Execute and OnBack behaviour for subclasses to override.
 */
using System;
using UnityEngine;

/// <summary>
/// 홈런모드의 서브씬 최상위 클래스입니다.
/// </summary>
public class HomerunSubScene : IState
{
    /// <summary>
    /// Enter casts these values to int for AppScene.Change, so their order is part of what AppScene
    /// receives.
    /// </summary>
    public enum Type { HomerunMain, HomerunStart, HomerunResult, }

    public HomerunScene scene { get; private set; }
    public HomerunSceneUI sceneUI { get { return scene.sceneUI; } }
    public HomerunSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public HomerunSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public HomerunManager homerunMgr { get { return scene.homerunMgr; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    public HomerunSubScene.Type sceneType { get; private set; }


    public HomerunSubScene(HomerunScene root, HomerunSubScene.Type type)
    {
        this.scene = root;
        this.sceneType = type;
    }

    public virtual void Enter()
    {
        Debug.Log(string.Format("[HOMERUN] sub.scene.{0} enter!", this.sceneType.ToString()));
        // On each entry, AppScene is told which sub-scene is now shown, using the enum's int
        // value.
        AppScene.Change((int)this.sceneType);
    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("[HOMERUN] sub.scene.{0} exit!", this.sceneType.ToString()));
    }

    public virtual void Execute()
    {
    }

    public virtual bool OnBack()
    {
        // False means the back button was not handled here, so HomerunScene.OnBack also reports it
        // as unhandled.
        return false;
    }
}
