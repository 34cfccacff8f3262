/*
 * Serves as the base for club sub-scenes. It holds the owning ClubScene and a Type, and reaches
 * the UI, the manager, the protocol and the club data through that scene. Enter logs and reports
 * the type to AppScene as an int, and Exit only logs. Execute and OnBack do nothing by default, so
 * subclasses override them.
 */
using UnityEngine;

public class ClubSubScene : IState, TSceneManager<ClubSubScene.Type>.IScene
{
    /// <summary>
    /// The values double as the int sub-scene ids passed to AppScene.Change, so their order
    /// matters; Max comes after the seven real types.
    /// </summary>
    public enum Type
    {
        Main,
        Search,
        OccupyMain,
        OccupyField,
        OccupyMatchStart,
        OccupyMatchSimul,
        OccupyMatchResult,
        Max,
    }

    public ClubScene scene
    {
        get;
        private set;
    }

    public ClubSceneUI sceneUI
    {
        get { return scene.sceneUI; }
    }

    public ClubSceneManager sceneMgr
    {
        get { return scene.sceneMgr; }
    }

    public ClubSceneProtocol sceneProtocol
    {
        get { return scene.sceneProtocol; }
    }

    public ClubManager clubMgr
    {
        get { return Singleton<ClubManager>.Inst;  }
    }
    
    public Club.OccupyManager occupyMgr
    {
        get { return clubMgr.occupyMgr; }
    }

    public Type sceneType
    {
        get;
        private set;
    }

    public bool isRootScene
    {
        get;
        private set;
    }

    public bool isBackScene
    {
        get;
        private set;
    }

    /// <summary>
    /// By default a sub-scene is not a root scene and allows going back.
    /// </summary>
    public ClubSubScene(ClubScene root, Type type, bool bRootScene = false, bool bBackScene = true)
    {
        scene = root;
        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public virtual void Enter()
    {
        Debug.Log(string.Format("[CLUB] sub.scene.{0} enter!", sceneType.ToString()));
        // The enum is cast to its int value, so OccupyField, for example, is sent as 3.
        AppScene.Change((int)sceneType);
    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("[CLUB] sub.scene.{0} exit!", sceneType.ToString()));
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// False means the back press is not handled, so ClubSceneManager.OnBack falls back to Return.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
}
