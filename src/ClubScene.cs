/*
 * Acts as the Unity entry point of the club scene. On Start it registers with AppScene, builds the
 * packet handler, the sub-scene manager and the main UI in that order, and then enters the
 * starting sub-scene. Update forwards each frame to the sub-scene manager, and OnDestroy tears the
 * parts down. AdjustScene moves to the sub-scene that matches ClubManager's scene state, and
 * RefreshUI redraws the active sub-scene. CreateInfo and SearchInfo are IInfo data objects handed
 * to dgOnAction handlers and cleared with Reset.
 */
using UnityEngine;

using System;
using Club;
using Match;
using Manage;
using Utility = Manage.Utility;


public class ClubScene : MonoBehaviour, IScene
{
    /// <summary>
    /// Contract for form data objects that can be cleared and reused.
    /// </summary>
    public interface IInfo
    {
        void Reset();
    }

    /// <summary>
    /// Callback type that hands one IInfo, such as create or search data, to its handler.
    /// </summary>
    public delegate void dgOnAction(IInfo info);

    /// <summary>
    /// 창단 정보
    /// </summary>
    public class  CreateInfo : IInfo
    {
        public string clubName;
        public string clubDesc;
        public int    emblemKey;
        public byte   joinMethod;

        public void Reset()
        {
            clubName = null;
            clubDesc = null;
            emblemKey = 0;
            joinMethod = 0;
        }
    }

    /// <summary>
    /// 검색 정보.
    /// </summary>
    public class SearchInfo : IInfo
    {
        /// <summary>
        /// Starts as an empty string rather than null, and Reset restores that.
        /// </summary>
        public string clubName = string.Empty;

        public byte   minLevel;
        public byte   maxLevel;
        public uint   minMember;
        public uint   maxMember;
        public long   minPoint;
        public long   maxPoint;
        public int    pageNO;

        public void Reset()
        {
            clubName = string.Empty;
            minLevel = 0;
            maxLevel = 0;
            minMember = 0;
            maxMember = 0;
            minPoint = 0;
            maxPoint = 0;
        }
    }

    /// <summary>
    /// 메인 UI.
    /// </summary>
    public ClubSceneUI sceneUI
    {
        get;
        private set;
    }

    /// <summary>
    /// 서브씬 매니저.
    /// </summary>
    public ClubSceneManager sceneMgr
    {
        get;
        private set;
    }
    
    /// <summary>
    /// 패킷 관리자.
    /// </summary>
    public ClubSceneProtocol sceneProtocol
    {
        get;
        private set;
    }

    /// <summary>
    /// 컨텐츠 매니저.
    /// </summary>
    public ClubManager clubMgr
    {
        get { return Singleton<ClubManager>.Inst;  }
    }

    // MonoBehaviour Functions //////////////////////////////////
    void Start()
    {
        // Pushed before Initialize, so the scene is already on AppScene's stack when the first
        // sub-scene's Enter calls AppScene.Change.
        AppScene.Push(this);
        
        Initialize();
    }

    void Update()
    {
        // Null until Initialize runs and again after Destroy, so frames outside that span are
        // skipped.
        if (sceneMgr != null)
        {
            sceneMgr.Update();
        }
    }

    void OnDestroy()
    {
        Destroy();
    }

    // IScene Functions /////////////////////////////////////////

    public bool OnBack()
    {
        // True when the sub-scene manager consumes the back press; false leaves it to the caller.
        if (sceneMgr.OnBack())
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Always accepts the move and ignores subScene.
    /// </summary>
    public bool OnMove(int subScene)
    {
        return true;
    }

    // Implements ///////////////////////////////////////////////
    
    bool Initialize()
    {
        MainTopUI.Active(true, -1);
        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(900940), null, -1);

        // 패킷 관리 초기화.
        sceneProtocol = new ClubSceneProtocol();
        sceneProtocol.Initialize(this);
        
        // 관리자 초기화.
        sceneMgr = new ClubSceneManager();
        sceneMgr.Initialize(this);

        // 메인 UI 활성.
        sceneUI = MainUI.ActiveUI<ClubSceneUI>(UI.ClubScene, new UIResc("Club/ClubSceneUI"), true, false);

        // 시작 서브씬 결정.
        ClubSubScene.Type subType = (ClubSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
        // A saved Main or Search is replaced according to membership: a member goes to Main,
        // anyone else goes to Search. For example, a saved Search for a user who has joined
        // becomes Main, while any other saved type, such as an occupy screen, is kept.
        switch(subType)
        {
        case ClubSubScene.Type.Main:
        case ClubSubScene.Type.Search:
            subType = clubMgr.isJoin ? ClubSubScene.Type.Main : ClubSubScene.Type.Search;
            break;
        }
        // Runs last, so the first sub-scene's Enter already finds sceneProtocol, sceneMgr and
        // sceneUI set on this scene.
        sceneMgr.Change(subType, true);
        
        return true;
    }

    /// <summary>
    /// Each part is nulled after teardown, so a repeated call skips it; MainUI.CleanUIs runs only
    /// if a scene UI exists.
    /// </summary>
    void Destroy()
    {
        MainTopUI.Active(false, -1);

        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    public void AdjustScene()
    {
        // Maps each state to the sub-scene of the same kind, with OccupySimul going to
        // OccupyMatchSimul; a state with no case leaves the current sub-scene unchanged.
        switch(clubMgr.sceneState)
        {
        case ClubSceneState.Main:
            sceneMgr.Change(ClubSubScene.Type.Main);
            break;
        case ClubSceneState.Search:
            sceneMgr.Change(ClubSubScene.Type.Search);
            break;
        case ClubSceneState.OccupyMain:
            sceneMgr.Change(ClubSubScene.Type.OccupyMain);
            break;
        case ClubSceneState.OccupyField:
            sceneMgr.Change(ClubSubScene.Type.OccupyField);
            break;
        case ClubSceneState.OccupyMatchStart:
            sceneMgr.Change(ClubSubScene.Type.OccupyMatchStart);
            break;
        case ClubSceneState.OccupySimul:
            sceneMgr.Change(ClubSubScene.Type.OccupyMatchSimul);
            break;
        case ClubSceneState.OccupyMatchResult:
            sceneMgr.Change(ClubSubScene.Type.OccupyMatchResult);
            break;
        }
    }//AdjustScene()..
    
    public void RefreshUI()
    {
        // Only Main, Search and OccupyMain are refreshed. Main and Search refresh their sub-scene
        // UI, OccupyMain refreshes the sub-scene itself, and any other sub-scene is left as it is.
        switch(sceneMgr.currentScene)
        {
        case ClubSubScene.Type.Main:
            {
                ClubMainScene subScene = sceneMgr.currentObject as ClubMainScene;
                subScene.subSceneUI.Refresh();
            }
            break;
        case ClubSubScene.Type.Search:
            {
                ClubSearchScene subScene = sceneMgr.currentObject as ClubSearchScene;
                subScene.subSceneUI.Refresh();
            }
            break;
        case ClubSubScene.Type.OccupyMain:
            {
                ClubOccupyMainScene subScene = sceneMgr.currentObject as ClubOccupyMainScene;
                subScene.Refresh();
            }
            break;
        }//switch()..
    }//RefreshUI()..
}
