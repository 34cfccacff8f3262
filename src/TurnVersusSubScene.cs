/*
 * Base state for turn-versus sub-scenes. It holds the owning scene, its type and the root and back
 * flags, and gives the manager default Enter, Exit, Execute and back behaviour for subclasses to
 * override.
 */
using System;

public class TurnVersusSubScene : IState, TSceneManager<TurnVersusSubScene.Type>.IScene
{
    public enum Type
    {
        Main = 0,
        MatchStart,
        MatchResult,
        /// <summary>
        /// Max only counts the real types and is not itself a sub-scene.
        /// </summary>
        Max,
    }
    //Scene---------------------------------------------------------------
    public TurnVersusScene scene { get; private set; }
    public TurnVersusSceneUI sceneUI { get { return scene.sceneUI; } }
    public TurnVersusSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }

    //-------------------------------------------------------------------
    public Type sceneType { get; private set; } //enum type 
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }
    //-------------------------------------------------------------------
    public TurnVersusSubScene(TurnVersusScene root, Type eType, bool bRootScene, bool bBackScene)
    {

        scene = root;
        sceneType = eType;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    //-------------------------------------------------------------------
    //State interface
    //-------------------------------------------------------------------
    public virtual void Enter()
    {
        // Entering tells AppScene which sub-scene is current, so overrides should call base.Enter.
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
        // Returns false by default, meaning the sub-scene does not handle the back press.
        return false;
    }
}
