/*
 * Base state for one options sub-scene. It keeps the owning OptionScene and reaches that scene's
 * UI and protocol through it, so both are usable only after OptionScene has created them. Enter
 * reports the sub-scene to AppScene by its Type value as an int. Exit and Execute do nothing, and
 * OnBack returns true unless a subclass overrides it.
 */
using System;


// 하위 씬의 정보를 가지는 클래스.
public class OptionSubScene : IState, TSceneManager<OptionSubScene.Type>.IScene
{
    /// <summary>
    /// Values are cast to int for AppScene.Change and for UI lookups, so reordering the members
    /// changes those numbers.
    /// </summary>
    public enum Type
    {
        common,        //옵션 공통
        environment,   //환경설정
        tutorial,  //튜토리얼
        staffroll, // 스탭롤
        Max
    }


    public OptionScene scene { get; private set; }
    public OptionSceneUI sceneUI { get { return scene.sceneUI; } }
    public OptionSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }


    public OptionSubScene(OptionScene root, Type eType, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = eType;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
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
        return true;
    }
}
