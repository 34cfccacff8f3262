/*
 * Base class for every season sub-scene state. It keeps the owning SeasonScene and its own Type,
 * and offers shortcuts to the scene's UI, manager and protocol and to the singleton managers.
 * Enter logs and tells AppScene the sub-scene number, and Exit only logs. Execute does nothing by
 * default, and OnBack returns false, so SeasonScene.OnBack reports the back press as not handled
 * unless a subclass overrides it.
 */
using UnityEngine;

public class SeasonSubScene : IState
{
    /// <summary>
    /// Enter passes these values to AppScene.Change as ints, so reordering them changes the numbers
    /// sent. New types belong at the end.
    /// </summary>
    public enum Type
    {
        SeasonCreate = 0,   //시즌 생성
        SeasonFinish,       //시즌 완료
        SeasonResult,       //시즌 결과
        SeasonMain,         //시즌 메인
        SeasonLoad,         //시즌 정보로드
        SeriesFinish,       //시리즈 완료
        MatchStart,         //경기시작
        MatchSimul,         //경기 quick mode
        MatchFinish,        //경기완료
        MatchResult,        //경기결과
        HRDerbyStart,       //홈런 더비시작
        HRDerbySimul,       //홈런 더비 quick mode
        HRDerbyFinish,      //홈런 더비완료
        HRDerbyResult,      //홈런 더비결과
        AllStarGame,        //올스타전
    }

    public SeasonSubScene(SeasonScene root, Type type)
    {
        scene = root;
        sceneType = type;
    }

    public SeasonScene scene { get; private set; }
    /// <summary>
    /// These accessors go through scene, so they return the scene's current references and become
    /// null once the scene destroys them.
    /// </summary>
    public SeasonSceneUI sceneUI { get { return scene.sceneUI; } }
    public SeasonSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public SeasonSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public SeasonManager seasonMgr { get { return scene.seasonMgr; } }
    public SeasonInfo seasonInfo { get { return seasonMgr.seasonInfo; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    public Type sceneType { get; private set; }

    public virtual void Enter()
    {
        Debug.Log(string.Format("[SEASON] sub.scene.{0} enter!", sceneType.ToString()));

        // For example, SeasonMain is passed as 3.
        AppScene.Change((int)sceneType);
    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("[SEASON] sub.scene.{0} exit!", sceneType.ToString()));
    }

    public virtual void Execute() { }

    public virtual bool OnBack()
    {
        return false;
    }
}
