/*
 * Holds the per-match state that the rest of the match reads: the input settings (SetInfo), the
 * teams, the result, reward and mission data, and the play-mode flags. The constructor chooses a
 * module type from the game mode and creates the containers. Initialize clears them before a load,
 * ApplyGameLoader attaches a loader and copies its play type and quick flag, and AdjustPlayType
 * can then turn Play into Simul based on the start inning and which half-inning the user team
 * plays first. Several read-only properties forward to setInfo and teamMgr, so they always reflect
 * the current values there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Match
{
    /// <summary>
    /// 게임에 필요한 인터페이스 데이터 관리
    /// </summary>
    public class DataManager
    {
        public GameMode gameMode { get; private set; }      // 게임모드
        public GameLoader gameLoader { get; private set; }  // 게임 생성
        public PlayType playType { get; private set; }      // 게임 플레이 타입(play or skip)
        public bool playQuick { get; private set; }         // 게임 플레이 진행 속도(play or quick)
        public int playCount { get; private set; }          // 게임 플레이 횟수(BM only)
        public int playRoster { get; private set; }         // 게임 플레이 로스터(BM only)

        public PlayModuleType moduleType { get; private set; }  // 플레이 모듈 타입
        public DataManager(GameMode mode)
        {
            this.gameMode = mode;
            // GetDefaultModuleType switches on gameMode, so gameMode has to be assigned first.
            this.moduleType = this.GetDefaultModuleType();

            this.setInfo = new SetInfo();
            this.teamMgr = new TeamManager();
            this.gameResult = new GameResult();
            this.gameReward = new GameReward();
            this.gameMission = new GameMission(4);

            this.playType = PlayType.Play;
            this.playQuick = false;
            this.playCount = 0;
            // The roster starts at 1, while the play count starts at 0.
            this.playRoster = 1;
        }

        public SetInfo setInfo { get; private set; }    // 입력정보
        public TeamManager teamMgr { get; private set; }    // 팀 데이터
        public GameResult gameResult { get; private set; }  // 게임 결과 데이터
        public GameReward gameReward { get; private set; }  // 게임 보상 데이터
        public GameMission gameMission { get; private set; }    // 게임 미션 데이터
        
        public int gameNo { get { return this.setInfo.gameNo; } }
        public PlayStyle playStyle { get { return this.setInfo.playStyle; } }
        public int passInning { get { return this.setInfo.passInning; } }
        public bool isWithDH { get { return this.setInfo.isWithDH; } }
        public bool isAllStar { get { return this.setInfo.isAllStar; } }
        public int awayTeamID { get { return this.teamMgr.awayTeamID; } }
        public int homeTeamID { get { return this.teamMgr.homeTeamID; } }
        public TeamInfo userTeamInfo { get { return this.teamMgr.GetUserTeam(); } }

        /// <summary>
        /// Quick counts only in Simul; for example, playQuick true with playType Play gives false.
        /// </summary>
        public bool isQuickPlay { get { return this.playQuick && (this.playType == PlayType.Simul); } }
        /// <summary>
        /// Valid only after ApplyGameLoader has stored a loader. The constructor leaves gameLoader
        /// null, and Initialize and Destroy set it back to null, so reading this before then
        /// dereferences null.
        /// </summary>
        public bool isContinuGame { get { return this.gameLoader.isContinue; } }    // 로드 경기 여부
        public HRDerby hrDerby { get; private set; } // HR Derby

        public GameModeInfo gameModeInfo { get; private set; }  // 게임모드마다 필요한 데이터
        public bool isPanelty { get; set; } // 경기 중 벌점이 있는지

        /// <summary>
        /// Clears the match containers but leaves hrDerby, gameModeInfo, isPanelty, moduleType and
        /// the play flags as they are. Always returns true.
        /// </summary>
        public bool Initialize()
        {
            this.gameLoader = null;
            this.setInfo.Reset();
            this.gameResult.Clear();
            this.gameReward.Clear();            
            this.gameMission.Remove(-1);
            this.teamMgr.Initialize();
            
            return true;
        }

        /// <summary>
        /// Unlike Initialize, this also drops hrDerby and calls teamMgr.Destroy, but it does not
        /// reset setInfo.
        /// </summary>
        public void Destroy()
        {
            this.gameLoader = null;
            this.gameResult.Clear();
            this.gameReward.Clear();            
            this.gameMission.Remove(-1);
            this.teamMgr.Destroy();
            this.hrDerby = null;
        }

        /// <summary>
        /// A null loader changes nothing and returns false. Otherwise the loader's playType and
        /// playQuick overwrite the current values.
        /// </summary>
        public bool ApplyGameLoader(GameLoader gLoader)
        {
            if (gLoader != null)
            {
                this.gameLoader = gLoader;

                // game play info
                this.SetPlayType(gLoader.playType);
                this.SetPlayQuick(gLoader.playQuick);
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// 플레이 모드
        /// </summary>
        /// <param name="type"></param>
        public void SetPlayType(PlayType type)
        {
            this.playType = type;
        }

        /// <summary>
        /// 퀵 모드
        /// </summary>
        /// <param name="quick"></param>
        public void SetPlayQuick(bool quick)
        {
            this.playQuick = quick;
        }

        /// <summary>
        /// 경기 플레이 횟수(BM용도)
        /// </summary>
        /// <param name="count"></param>
        public void SetPlayCount(int count)
        {
            this.playCount = count;
        }

        /// <summary>
        /// 플레이 로스터
        /// </summary>
        /// <param name="roster"></param>
        public void SetPlayRoster(int roster)
        {
            this.playRoster = roster;
        }

        /// <summary>
        /// 수비 또는 공격 설정
        /// </summary>
        /// <param name="style"></param>
        public void SetPlayStyle(PlayStyle style)
        {
            this.setInfo.playStyle = style;
        }
        
        /// <summary>
        /// 넘기는 이닝
        /// </summary>
        /// <param name="inning"></param>
        public void SetPassInning(int inning)
        {
            // Keeps the value in 0 to 9: 12 becomes 9, and -1 becomes 0.
            this.setInfo.passInning = Mathf.Clamp(inning, 0, 9);
        }

        /// <summary>
        /// 경기 플레이 타입 최정화(스킵인지 평이인지)
        /// </summary>
        public void AdjustPlayType()
        {
            // Can only turn Play into Simul and never the reverse. For example, with gameInning 9,
            // startInning is max(10 - 9, 1) = 1, so passInning 3 gives 1 < 3 and the match is
            // simulated. passInning 0 never triggers this branch, because startInning is at least
            // 1. PlayStyle.All, the Reset default, matches neither case and keeps Play.
            var type = this.playType;

            if (this.playType == PlayType.Play)
            {
                // 초기 시작 이닝이 넘길 수 있는 이닝(pass) 보다 많다.
                if (this.setInfo.startInning < this.passInning)
                {
                    type = PlayType.Simul;
                }

                else
                {
                    switch (this.playStyle)
                    {
                        // 공격
                        case PlayStyle.Attack:
                            // Attack simulates when the user team fields first: home starting in
                            // the top half, or away starting in the bottom half.
                            if (this.teamMgr.IsUserTeam(this.homeTeamID) && this.setInfo.startInningType == InningType.Top)
                            {
                                type = PlayType.Simul;
                            }

                            if (this.teamMgr.IsUserTeam(this.awayTeamID) && this.setInfo.startInningType != InningType.Top)
                            {
                                type = PlayType.Simul;
                            }
                            break;

                        // 수비
                        case PlayStyle.Defense:
                            // Defense is the mirror case: simulate when the user team bats first,
                            // meaning home not starting in the top half or away starting in the
                            // top half.
                            if (this.teamMgr.IsUserTeam(this.homeTeamID) && this.setInfo.startInningType != InningType.Top)
                            {
                                type = PlayType.Simul;
                            }

                            if (this.teamMgr.IsUserTeam(this.awayTeamID) && this.setInfo.startInningType == InningType.Top)
                            {
                                type = PlayType.Simul;
                            }
                            
                            break;
                    }
                }
            }

            this.SetPlayType(type);
        }

        

        #region MODE STUFF

        /// <summary>
        /// Season and Editor share the Single module. Any mode not listed logs an error and returns
        /// Max.
        /// </summary>
        public PlayModuleType GetDefaultModuleType()
        {
            switch(this.gameMode)
            {
                case GameMode.Season:
                case GameMode.Editor:
                    return PlayModuleType.Single;

                case GameMode.Versus:
                    return PlayModuleType.Network;

                case GameMode.TurnVersus:
                    return PlayModuleType.TurnVersus;

                case GameMode.Tutorial:
                    return PlayModuleType.Tutorial;

                case GameMode.HomerunMode:
                    return PlayModuleType.HomerunMode;

                case GameMode.ClubOccupy:
                    return PlayModuleType.ClubOccupy;
            }
            Debug.LogErrorFormat("not exist gamemode : {0}", this.gameMode);
            return PlayModuleType.Max;
        }

        public void SetModuleType(PlayModuleType type)
        {
            this.moduleType = type;
        }
        
        /// <summary>
        /// Does nothing when no team is registered for that field type. Only the starter index is
        /// changed.
        /// </summary>
        public void SetStartPitcher(FieldType fieldType, int _idx)
        {
            var team = this.teamMgr.GetTeam(fieldType);
            if (team != null)
                team.starter = _idx;
        }

        public void ApplyGameMission(GameMission gameMission)
        {
            // Replaces the instance the constructor created, so later Initialize and Destroy calls
            // act on the object passed here.
            this.gameMission = gameMission;
        }

        public void ApplyGameModeInfo(GameModeInfo modeInfo)
        {
            this.gameModeInfo = modeInfo;
        }

        public void ApplyHRDerby(HRDerby hrDerby)
        {
            this.hrDerby = hrDerby;
        }

        /// <summary>
        /// Returns null when nothing is stored or the stored info is not a T.
        /// </summary>
        public T GetGameModeInfo<T>() where T : GameModeInfo
        {
            return this.gameModeInfo as T;
        }
#endregion
    }
}
