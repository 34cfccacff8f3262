/*
 * Base state for a mail box sub-scene: it keeps its root scene and type and exposes the scene's UI
 * and protocol. Enter switches the app scene by type and opens a charge event box for that
 * sub-scene.
 */
using UnityEngine;
using Net;

public class MailBoxSubScene : IState
{
    public enum Type
    {
        Mail,
        Inventory,
        Exchange,
        /// <summary>
        /// MailBoxSceneManager registers no state for Max.
        /// </summary>
        Max
    }

    public MailBoxSubScene(MailBoxScene root, Type eType)
    {
        scene = root;
        sceneType = eType;
    }
    public MailBoxScene scene { get; private set; }
    public MailBoxSceneUI sceneUI { get { return scene.sceneUI; } }
    public MailBoxSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public Type sceneType { get; private set; }

    public virtual void Enter()
    {
        AppScene.Change((int)sceneType);
        DirectChargeEventBoxUI.Open(SceneType.MailBoxScene, (int)sceneType);
    }
    public virtual void Exit()
    {
    }
    public virtual void Execute()
    {
    }
    /// <summary>
    /// The default reply to a back press is false, and the manager returns this value from its own
    /// OnBack.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
}
