using UnityEngine;

//===================================================================
// <summary>
// 소환 서브 씬 클래스
// </summary>
//===================================================================
public class PlayerRecruitSubScene : IState, TSceneManager<PlayerRecruitSubScene.Type>.IScene
{
    #region -types
    /// <summary>
    /// The values are cast to int for AppScene and DirectChargeEventBoxUI, and OnMove receives them
    /// as ints, so reordering changes what those ints mean.
    /// </summary>
    public enum Type
    {
        Lobby,       //로비
        Auction,    //경매
        Scout,      //스카우트
        PlayerPiece,   //카드파편
    };
    #endregion
    #region -variables

    /// <summary>
    /// 메인 씬
    /// </summary>
    public PlayerRecruitScene scene { get; private set; }

    /// <summary>
    /// ui
    /// </summary>
    public PlayerRecruitSceneUI sceneUI { get { return scene.sceneUI; } }

    /// <summary>
    /// 씬 매니저
    /// </summary>
    public PlayerRecruitSceneManager sceneMgr { get { return scene.sceneMgr; } }

    /// <summary>
    /// 프로토콜 매니저
    /// </summary>
    public PlayerRecruitSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    /// <summary>
    /// 경매 매니저
    /// </summary>
    public AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

    /// <summary>
    /// 스카우트 매니저
    /// </summary>
    public ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

    /// <summary>
    /// 플레이어 파편 매니저
    /// </summary>
    public PlayerPieceManager playerPieceMgr {  get { return Singleton<PlayerPieceManager>.Inst; } }

	public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    /// <summary>
    /// 루트 씬 여부 (예:최상위 씬 - 로비)
    /// </summary>
    public bool isRootScene { get; private set; }

    /// <summary>
    /// 백 씬 여부 (예:상하위 관계 - 로비,설정)
    /// </summary>
    public bool isBackScene { get; private set; }

    /// <summary>
    /// 씬 타입
    /// </summary>
    public PlayerRecruitSubScene.Type sceneType { get; private set; }
    #endregion

    #region -constructors
    public PlayerRecruitSubScene(PlayerRecruitScene root, PlayerRecruitSubScene.Type type, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }
    #endregion

    #region -Interface (override)
    /// <summary>
    /// 씬 시작
    /// </summary>
    public virtual void Enter()
    {
        //subScene
        Debug.Log(string.Format("[PLAYER RECRUIT] sub.scene.{0} enter!", sceneType.ToString()));

        // Entering records this view's type in AppScene. PlayerRecruitScene.Initialize reads it
        // back as the starting view.
        AppScene.Change((int)sceneType);

        DirectChargeEventBoxUI.Open(SceneType.PlayerRecruitScene, (int)sceneType);

    }

    /// <summary>
    /// 씬 종료
    /// </summary>
    public virtual void Exit()
    {
        //subScene
        Debug.Log(string.Format("[PLAYER RECRUIT] sub.scene.{0} exit!", sceneType.ToString()));
    }

    /// <summary>
    /// 씬 갱신
    /// </summary>
    public virtual void Execute()
    {

    }

    /// <summary>
    /// The default does not handle back, so the manager falls back to its own return history.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
    #endregion
}
