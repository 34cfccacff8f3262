/*
 * A static holder for the match-wide managers. Initialize stores the data manager, creates the
 * game manager, protocol, optional simulator and resource loader, sets three rule tables to the
 * configured game level, and then initializes the game manager. Update and FixedUpdate pass
 * through to the game manager only while it exists and no load is pending. Destroy clears every
 * reference, so Loading needs Initialize to have run first.
 */
namespace Match
{
    public static class Instance
    {
        public static DataManager dataMgr { get; private set; }
        public static GameManager gameMgr { get; private set; }
        /// <summary>
        /// Before Initialize and after Destroy this reports GameMode.None, so isTutorial is false
        /// then.
        /// </summary>
        public static GameMode gameMode { get { return (dataMgr == null ? GameMode.None : dataMgr.gameMode); } }
        public static MatchProtocol matchProtocol { get; private set; }
        public static MatchSimulator matchSimulator { get; private set; }
        public static RescLoader rescLoader{ get; private set; }

        /// <summary>
        /// With no loader this is false, so it never blocks the frame updates by itself.
        /// </summary>
        public static bool isLoading { get { return (rescLoader != null && rescLoader.isDone == false); } }
        public static bool isTutorial { get { return gameMode == GameMode.Tutorial; } }

        // 초기화
        public static bool Initialize( DataManager data, RescLoader loader=null, bool simulator=false )
        {
            // 환경 데이터 초기화
            dataMgr = data;
            gameMgr = new GameManager();
            matchProtocol = new MatchProtocol();
            matchSimulator = simulator ? new MatchSimulator() : null;
            // A loader passed in is used as it is; otherwise a new one is created.
            rescLoader = (loader == null) ? new RescLoader() : loader;

            // 대전 설정 테이블을 초기화
            GameLevel level = data.setInfo.gameLevel;
            // The cast keeps the numeric value, so each table's level enum has to share
            // GameLevel's numbering.
            GameRuleTBL.SetLevel( (GameRuleLevel)level );
            GameConfigTBL.SetLevel( (GameConfigLevel)level );
            GlobalConstTBL.SetLevel( (GlobalConstLevel)level );

            // 게임 매니져를 초기화한다.
            if (!gameMgr.Initialize(data, simulator)) {
                // On failure the managers created above stay assigned; only the return value
                // reports the failure.
                return false;
            }

            // 초기화 성공
            return true;
        }

        // 로딩
        public static bool Loading()
        {
            // This throws if Initialize has not run or Destroy has already cleared rescLoader.
            if (!rescLoader.Loading())
            {
                return false;
            }

            // 로딩 성공
            return true;
        }

        // 마감
        public static void Destroy() 
        {
            // The null check means a second Destroy call just reassigns nulls.
            if (gameMgr != null) {
                gameMgr.Destroy();
            }
            gameMgr = null;
            dataMgr = null;
            matchProtocol = null;
            matchSimulator = null;
            rescLoader = null;
        }

        public static void Update()
        {
            // Frames are skipped while the loader is still working.
            if ( gameMgr != null && !isLoading ) {
                gameMgr.Update();
            }
        }

        public static void FixedUpdate()
        {
            if ( gameMgr != null && !isLoading ) {
                gameMgr.FixedUpdate();
            }
        }
    }
}
