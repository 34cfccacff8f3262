/*
 * Models a home-run derby tournament. HRDerby owns an HRDerbyInfo holding the status and current
 * round, an HRDerbyRounds collection of round matches, and an HRDerbyPlayers roster. Each
 * HRDerbyRound pairs two HRDerbyPlayerEx wrappers, which track one match's homers, distances,
 * points and combos on top of a lasting HRDerbyPlayer record. A round's OnResult compares homer
 * counts, and each wrapper's SetResult then adds its match stats to the player's record and stamps
 * winners with the round number. HRDerby's lookups find the user-controlled match for a round, and
 * AdjustAIPlayer swaps that match's AI batter into a GameManager home lineup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// Stores roundNumber only and derives roundIndex from it, so the two always differ by one.
    /// </summary>
    public class HRDerbyInfo
    {
        public HRDerbyInfo(int noMaxRound)
        {
            this.status = HRDerbyStatus.Waiting;
            this.noMaxRound = noMaxRound;
            // Sets roundNumber to 1. Before this line roundNumber is 0, giving an index of -1.
            this.roundIndex = 0;
            this.isDrawRound = false;
            this.homerunCount = 0;
            this.playTime = 0;
            this.concentrate = 0;
        }

        /**
        * 대회 라운드 횟수.
        */
        public int noMaxRound { get; private set; }         

        /**
        * 대회 상태.
        */
        public HRDerbyStatus status { get; private set; }   

        /**
        * 현재 라운드 번호.
        */
        public int roundNumber { get; private set; }

        /**
        * 현재 라운드 인덱스.
        */
        public int roundIndex
        { 
            // Example: a roundNumber of 3 reads as index 2. Writing index 0 stores roundNumber 1.
            get { return (this.roundNumber - 1); }
            private set { this.roundNumber = (value + 1); }
        }

        public bool isDrawRound { get; private set; }

        public int homerunCount { get; private set; }

        /**
        * 플레이 시간.
        * 
        * [중요]
        */
        public float playTime { get; set; }

        /**
        * 집중력.
        * 
        * 서로 다른 경기(게임)가 진행되기 때문에 integer로 처리.
        */
        public int concentrate { get; set; }

        /**
        * 경기 결과 인덱스. 
        */
        public int resultRound { get { return this.roundIndex; } }

        /**
        * 대회 대기 중 여부.
        */
        public bool isWaiting { get { return (this.status == HRDerbyStatus.Waiting); } }

        /**
        * 대회 진행 중 여부.
        */
        public bool isPlaying { get { return (this.status == HRDerbyStatus.Playing); } }

        /**
        * 대회 종료 여부.
        */
        public bool isEnding { get { return (this.status == HRDerbyStatus.Ending); } }

        /// <summary>
        /// The round argument is an index, so Reset(status, 2, false, 0) leaves roundNumber at 3.
        /// playTime, concentrate and noMaxRound are not touched.
        /// </summary>
        public void Reset(HRDerbyStatus status, int round, bool isDraw, int hrCount)
        {
            this.status = status;
            this.roundIndex = round;
            this.isDrawRound = isDraw;
            this.homerunCount = hrCount;
        }

        public void Reset(HRDerbyStatus status)
        {
            this.status = status;
        }
    }

    /// <summary>
    /// Ties the tournament state to its rounds and players. Round lookups read info.roundNumber, so
    /// they follow whatever HRDerbyInfo.Reset last set.
    /// </summary>
    public class HRDerby
    {
        /**
        * 생성자.
        */
        public HRDerby(int noMaxRound)
        {
            this.info = new HRDerbyInfo(noMaxRound);
            this.rounds = new HRDerbyRounds(noMaxRound);
            // The list capacity is 2 to the power of the round count, so 3 rounds reserve room for
            // 8 players. This is only a starting capacity, and the list can grow past it.
            this.players = new HRDerbyPlayers(1 << noMaxRound);
            this.hrInfo = new HRModeInfo();
        }

        /**
        * 정보.
        */
        public HRDerbyInfo info { get; private set; }

        /**
        * 라운드.
        */
        public HRDerbyRounds rounds { get; private set; }

        /**
        * 선수.
        */
        public HRDerbyPlayers players { get; private set; }

        public HRModeInfo hrInfo { get; private set; }

        /**
        * 대회 라운드 횟수.
        */
        public int noMaxRound { get { return this.info.noMaxRound; } }

        /**
        * 현재 라운드 번호.
        */
        public int roundNumber { get { return this.info.roundNumber; } }

        /**
        * 현재 라운드 인덱스.
        */
        public int roundIndex { get { return this.info.roundIndex; } }

        /**
        * 현재 라운드의 경기가 종료 되었는 지의 여부.
        */
        public bool isRoundEnd { get { return this.rounds.IsRoundEnd(this.roundNumber); } }

        /**
        * 현재 라운드의 경기 정보를 반환 합니다.
        * (유저가 포함된 경기 입니다.)
        */
        public HRDerbyRound GetPlayerRound()
        {
            return GetPlayerRound(this.roundNumber);
        }

        /**
        * 유저가 포함된 라운드 경기를 구합니다.
        */
        public HRDerbyRound GetPlayerRound(int noRound)
        {
            // Returns the first user-controlled match with this round number, or null if none
            // exists.
            foreach (var iter in this.rounds.rounds)
            {
                if ((iter.isUserCtrl) && (iter.noRound == noRound))
                {
                    return iter;
                }
            }

            return null;
        }

        /**
        * 유저가 포함되지 않은 경기 정보 목록을 반환 합니다.
        */
        public List<HRDerbyRound> GetOhterRounds()
        {
            // Collects the AI-only matches of the current round. An empty result comes back as
            // null rather than an empty list, so callers must check for null.
            List<HRDerbyRound> pRounds = new List<HRDerbyRound>();

            foreach (var iter in this.rounds.rounds)
            {
                if ((iter.isUserCtrl == false) && iter.noRound == this.info.roundNumber)
                {
                    pRounds.Add(iter);
                }
            }

            return ((0 < pRounds.Count) ? pRounds : null);
        }

        /// <summary>
        /// Example with noMaxRound 3: roundNumber 4 returns 3. roundNumber 2 while playing with no
        /// draw returns 1. roundNumber 2 when ending or in a draw round returns 2. The middle case
        /// counts the rounds already finished.
        /// </summary>
        public int GetRoundNumber()
        {
            if (this.info.noMaxRound < this.info.roundNumber)
            {
                return this.info.noMaxRound;
            }

            if (this.info.isEnding || this.info.isDrawRound)
            {
                return this.roundNumber;
            }

            return (this.roundNumber - 1);
        }

        /**
        * AI 선수 교체가 필요한 경우 내부적으로 교체.
        */
        public bool AdjustAIPlayer(GameManager gameMgr, int roundNumber)
        {
            // Returns false when there is no home team, no user match for roundNumber, or no AI
            // side in it. GetAIPlayer logs and breaks on the last two cases.
            if((gameMgr == null) || (gameMgr.homeTeam == null))
            {
                return false;
            }

            HRDerbyRound round = GetPlayerRound(roundNumber);
            if(round == null)
            {
                return false;
            }

            HRDerbyPlayerEx ex = round.GetAIPlayer();
            if(ex == null)
            {
                return false;
            }

            bool isExchanged = false;
            PlayerPosition pos = PlayerPosition.None;
            // Looks for the AI derby player in the home batting order by playerID. The first match
            // found is replaced.
            for(int i = 0; i < gameMgr.homeTeam.batters.Length; i++)
            {
                if((gameMgr.homeTeam.batters[i] != null) &&
                    (gameMgr.homeTeam.batters[i].playerID == ex.player.playerID))
                {
                    pos = gameMgr.homeTeam.batters[i].batterPos;
                    int idx = gameMgr.homeTeam.batters[i].batterIdx;

                    // The new Player keeps the old batting slot but takes the derby player's main
                    // position. The defender map is written under the replaced batter's old
                    // position, so the map key and batterPos can differ.
                    gameMgr.homeTeam.batters[i] = new Player(ex.player.player, false);
                    gameMgr.homeTeam.batters[i].batterIdx = idx;
                    gameMgr.homeTeam.batters[i].batterPos = ex.player.player.mainPosition;
                    gameMgr.homeTeam.defender[pos] = gameMgr.homeTeam.batters[i];

                    isExchanged = true;
                    break;
                }
            }

            // 선수 교체가 되지 않은 경우 : 투수 대타
            if (false == isExchanged)
            {
                // This fallback replaces the first batter whose batterIdx is 0. It runs only when
                // the AI player was not already in the lineup.
                for(int i = 0; i < gameMgr.homeTeam.batters.Length; i++)
                {
                    if((gameMgr.homeTeam.batters[i] != null) &&
                        (gameMgr.homeTeam.batters[i].batterIdx == 0))
                    {
                        pos = gameMgr.homeTeam.batters[i].batterPos;

                        gameMgr.homeTeam.batters[i] = new Player(ex.player.player, false);
                        gameMgr.homeTeam.batters[i].batterIdx = 0;
                        gameMgr.homeTeam.batters[i].batterPos = ex.player.player.mainPosition;
                        gameMgr.homeTeam.defender[pos] = gameMgr.homeTeam.batters[i];
                        break;
                    }
                }
            }

            // Returns true once an AI player exists, even if neither loop found a slot to replace.
            return true;
        }
    }

    /// <summary>
    /// The lasting record of one derby entrant across all rounds. HRDerbyPlayerEx adds each match's
    /// stats into it.
    /// </summary>
    public class HRDerbyPlayer
    {
        public HRDerbyPlayer(PlayerBase player, int no, int tID, bool userCtrl)
        {
            this.player = player;
            // This assigns to the passed PlayerBase itself, so its condition is set to Normal
            // wherever else it is used.
            this.player.condition = ConditionState.Normal;
            this.number = no;
            this.teamID = tID;
            this.isUserCtrl = userCtrl;
            this.result = 0;
            this.totalCount = 0;
            this.maxDistance = 0;
        }

        /**
        * 홈런 선수 정보.
        */
        public PlayerBase player { get; private set; }

        /**
        * 선수 고유 번호.
        */
        public int uniqueID { get { return this.player.uniqueID; } }
        /**
        * 선수 ID.
        */
        public int playerID { get { return this.player.playerID; } }

        /**
        * 지명 타순 번호.
        */
        public int number { get; private set; }

        public int teamID { get; private set; }

        /**
        * 유저 컨트롤 여부.
        */
        public bool isUserCtrl { get; private set; }

        /**
        * 라운드 결과.(0: 패, 1 ~ : 승)
        */
        public int result { get; private set; }

        /**
        * 총 홈런 개수.
        */
        public int totalCount { get; private set; }

        /**
        * 최대 거리.
        */
        public float maxDistance { get; private set; }

        public int maxCombo { get; private set; }

        public int totalPoint { get; private set; }

        /**
        * 라운드 결과 및 라운드 진출을 알림.
        */
        public void SetResult(int result)
        {
            // Through HRDerbyPlayerEx.SetResult, this receives the round number of each won match,
            // so it ends up holding the last round won.
            this.result = result;
        }

        /**
        * 전체 라운드에 대한 기록을 설정.
        */
        public void SetRecord(int count, float distance, int point, int combo)
        {
            // Overwrites count, distance and point, while combo only ever rises. Use AddRecord to
            // accumulate instead.
            this.totalCount = count;
            this.maxDistance = distance;
            this.totalPoint = point;

            if (this.maxCombo < combo)
            {
                this.maxCombo = combo;
            }
        }

        /**
        * 전체 라운드에 대한 기록을 추가.
        */
        public void AddRecord(int count, float distance, int point, int combo)
        {
            // Counts and points add up, while distance and combo keep the largest value seen.
            // Example: a record of 5 homers and a best of 130 plus a match of 3 homers and a best
            // of 120 gives 8 homers and 130.
            this.totalCount += count;

            if (this.maxDistance < distance)
            {
                this.maxDistance = distance;
            }

            this.totalPoint += point;

            if (this.maxCombo < combo)
            {
                this.maxCombo = combo;
            }
        }
    }

    /// <summary>
    /// Player numbers are unique within the roster, and AddPlayer enforces this.
    /// </summary>
    public class HRDerbyPlayers
    {
        /**
        * 생성자.
        */
        public HRDerbyPlayers(int count)
        {
            this.players = new List<HRDerbyPlayer>(count);
        }

        /**
        * 선수 데이타 목록.
        */
        public List<HRDerbyPlayer> players { get; private set; }

        /**
        * 선수 데이타를 추가 합니다.
        */
        public HRDerbyPlayer AddPlayer(HRDerbyPlayer player)
        {
            // Rejects null and any player whose number is already present. It logs, pauses the
            // editor through Debug.Break, and returns null without adding.
            if ((player == null) || (GetPlayer(player.number) != null))
            {
                Debug.LogErrorFormat("HRDerbyPlayer add player erorr");
                Debug.Break();
                return null;
            }

            this.players.Add(player);
            return player;
        }

        /**
        * 선수 타순으로 선수 데이타를 구합니다.
        */
        public HRDerbyPlayer GetPlayer(int number)
        {
            foreach (var iter in this.players)
            {
                if (iter.number == number)
                {
                    return iter;
                }
            }

            return null;
        }

        /**
        * 선수 uniqueID으로 선수 데이타를 구합니다.
        */
        public HRDerbyPlayer FindPlayer(int uniqueID)
        {
            foreach (var iter in this.players)
            {
                if (iter.uniqueID == uniqueID)
                {
                    return iter;
                }
            }

            return null;
        }

        /**
        * 유저 컨트롤 선수 데이타를 구합니다.
        */
        public HRDerbyPlayer FindUserControlPlayer()
        {
            foreach (var iter in this.players)
            {
                if (iter.isUserCtrl)
                {
                    return iter;
                }
            }

            return null;
        }

        /**
        * 유저 컨트롤 선수 ID를 구합니다.
        */
        public int FindUserControlPlayerID()
        {
            // Returns -1 when no user-controlled player is listed. Otherwise it returns the first
            // one found.
            HRDerbyPlayer player = FindUserControlPlayer();
            if (player != null)
            {
                return player.playerID;
            }

            return -1;
        }
    }

    public class HRDerbyRoundResult
    {
        public int roundNumber;
        public int homeNoPlayer;
        public int awayNoPlayer;
        public int homeHRCount;
        public int awayHRCount;

        /// <summary>
        /// Orders by roundNumber only, ascending, in the shape List.Sort accepts as a comparison.
        /// Two results from the same round compare as equal. Neither argument may be null.
        /// </summary>
        public static int Compare(HRDerbyRoundResult left, HRDerbyRoundResult right)
        {
            if (left.roundNumber > right.roundNumber)
            {
                return 1;
            }
            else if (left.roundNumber < right.roundNumber)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /**
    * 경기별 변경 홈런 정보.
    */
    public class HRDerbyPlayerEx
    {
        /**
        * 생성자.
        */
        public HRDerbyPlayerEx(HRDerbyPlayer player)
        {
            // maxPoint starts from the player's accumulated total points. Reset does not clear it,
            // nor curPoint or the combo values.
            this.player = player;
            this.maxPoint = player.totalPoint;
            Reset();
        }

        /**
        * 선수 데이타.
        */
        public HRDerbyPlayer player { get; private set; }

        /**
        * 지명 타순 번호.
        */
        public int number { get { return this.player.number; } }

        /**
        * 유저 컨트롤 여부.
        */
        public bool isUserCtrl { get { return this.player.isUserCtrl; } }

        /**
        * 연습 타격수.
        */
        public int simulCount { get; private set; }

        /**
        * 총 홈런 개수.
        */
        public int totalCount { get; private set; }

        /**
        * 최대 거리.
        */
        public float maxDistance { get; private set; }

        /**
        * 이전 거리.
        */
        public float curDistance { get; private set; }

        /**
        * 현재 punch 점수.
        */
        public int curPoint { get; private set; }

        /**
        * 최대 punch 점수.
        */
        public int maxPoint { get; private set; }

        public int maxCombo { get; private set; }

        public int curCombo { get; private set; }

        /**
        * 경기 결과 (0 : 패배, 1 ~ : 승리).
        */
        public int result { get; private set; }

        /**
        * 제한 시간 보정
        */
        public float remainTime { get; private set; }

        /**
        * 집중력.
        */
        public float concentrate { get; private set; }

        /**
        * 경기 결과에 따른 홈런 횟수(전체).
        * 전체 집계는 경기 오브젝트가 해제되기 전에 수행 되어야 함.
        */
        public int sumTotalCount { get { return isResult ? this.player.totalCount : (this.totalCount + this.player.totalCount); } }

        /**
        * 추후 처리를 위한 결과 가산 여부.
        */
        private bool isResult { get; set; }

        /**
        * 경기 시작을 하기 위한 초기화.
        */
        public void Reset()
        {
            // remainTime starts at 60 seconds. Clearing isResult here lets sumTotalCount count
            // this match again until the next SetResult.
            this.simulCount = 0;
            this.totalCount = 0;
            this.maxDistance = 0;
            this.curDistance = 0;
            this.result = 0;
            this.remainTime = 60.0f;
            this.isResult = false;
        }

        /**
        * 경기 시작 전 연습 타격에 대한 정보 입력.
        */
        public void SetSimul(int count, float distance)
        {
            // Overwrites maxDistance, so calling this after homers would drop any longer distance
            // already recorded.
            this.simulCount = count;
            this.maxDistance = distance;
        }

        /**
        * 타격 횟수와 마지막 타격 거리 입력.
        */
        public void SetHomerun(int count, float distance, int point = 0, int combo = 0)
        {
            // count is an absolute total, not an increment. Omitting point and combo sets curPoint
            // and curCombo back to 0.
            this.totalCount = count;
            this.curDistance = distance;

            if (this.maxDistance < this.curDistance)
            {
                this.maxDistance = this.curDistance;
            }

            this.curCombo = combo;

            if (this.maxCombo < this.curCombo)
            {
                this.maxCombo = this.curCombo;
            }

            this.curPoint = point;

            if (this.maxPoint < this.curPoint)
            {
                this.maxPoint = this.curPoint;
            }
        }

        /**
        * 타격 횟수와 마지막 타격 거리 가산.
        */
        public void AddHomerun(int count, float distance, int point, int combo)
        {
            // Example: from totalCount 3, curPoint 200 and curCombo 2, AddHomerun(1, 120f, 50, 1)
            // sets totalCount 4, curDistance 120, curPoint 250 and curCombo 3, and raises each
            // maximum if it is exceeded.
            SetHomerun((this.totalCount + count), distance, (this.curPoint + point), (this.curCombo + combo));
        }

        /**
        * 경기 종료 후 결과 설정.
        */
        public void SetResult(int noRound, int result)
        {
            // Each call adds this match's stats to the player record, so it belongs once per
            // match.
            this.remainTime = 0.0f;
            this.result = result;

            // 결과 집계를 계산함.
            this.player.AddRecord(this.totalCount, this.maxDistance, this.curPoint, this.maxCombo);
            // From here on, sumTotalCount reads only player.totalCount, since the match count is
            // already included. Example: with a player total of 10 and 4 homers this match, it
            // reads 14 both before and after this call.
            this.isResult = true;

            // Only a positive result counts as a win and stamps the round number on the player. A
            // tie gives 0 to both sides, so neither advances.
            if (0 < result)
            {
                this.player.SetResult(noRound);
            }
        }

        public void SetPlaying(float second, float concentrate)
        {
            // Replaces the remaining time and concentration with the caller's values.
            this.remainTime = second;
            this.concentrate = concentrate;
        }
    }

    /// <summary>
    /// One match within a round, between an away and a home entrant. Set both players before
    /// calling anything that needs isValid or isDraw.
    /// </summary>
    public class HRDerbyRound
    {
        /**
        * 생성자.
        */
        public HRDerbyRound(int noRound, int pIndex, int aIndex, int hIndex)
        {
            this.noRound = noRound;
            this.playIndex = pIndex;
            this.awayIndex = aIndex;
            this.homeIndex = hIndex;
            this.isResult = false;
            this.isPlaying = false;
            this.isUserCtrl = false;
            this.awayPlayer = null;
            this.homePlayer = null;
        }

        /**
        * 경기별 라운드 번호.
        */
        public int noRound { get; private set; }

        /**
        * 경기별 라운드 고유 번호.
        */
        public int playIndex { get; private set; }

        /**
        * 원정팀 플레이어 인덱스.
        */
        public int awayIndex { get; private set; }

        /**
        * 홈팀 플레이어 인덱스.
        */
        public int homeIndex { get; private set; }

        /// <summary>
        /// isDraw reads both players directly, so it throws when this is false.
        /// </summary>
        public bool isValid { get { return ((this.awayPlayer != null) && (this.homePlayer != null)); } }

        /**
        * 경기 무승부 여부.
        */
        public bool isDraw { get { return ((this.awayPlayer.totalCount == this.homePlayer.totalCount)); } }

        /**
        * 경기 진행 여부.
        */
        public bool isPlaying { get; private set; }

        /**
        * 경기 결과 처리 여부.
        */
        public bool isResult { get; private set; }

        /**
        * 유저 컨트롤 라운드 여부.
        */
        public bool isUserCtrl { get; private set; }

        /**
        * 원정팀 홈런 경기 정보.
        */
        public HRDerbyPlayerEx awayPlayer { get; private set; }

        /**
        * 홈팀 홈런 경기 정보.
        */
        public HRDerbyPlayerEx homePlayer { get; private set; }

        /**
        * 원정 홈런 선수 정보 설정.
        */
        public HRDerbyPlayerEx SetAwayPlayer(HRDerbyPlayer player)
        {
            if(player == null)
            {
                Debug.LogErrorFormat("Round({0},{1}) : away player is null", this.noRound, this.playIndex);
                Debug.Break();
                return null;
            }

            // Once either side is user-controlled, the flag stays set. Nothing in this class
            // clears it.
            if(player.isUserCtrl)
            {
                this.isUserCtrl = true;
            }

            // Each call wraps the player in a fresh HRDerbyPlayerEx, discarding any stats held by
            // the previous wrapper.
            var ex = new HRDerbyPlayerEx(player);
            this.awayPlayer = ex;
            return ex;
        }

        /**
        * 홈 홈런 선수 정보 설정.
        */
        public HRDerbyPlayerEx SetHomePlayer(HRDerbyPlayer player)
        {
            if (player == null)
            {
                Debug.LogErrorFormat("Round({0},{1}) : home player is null", this.noRound, this.playIndex);
                Debug.Break();
                return null;
            }

            if (player.isUserCtrl)
            {
                this.isUserCtrl = true;
            }

            var ex = new HRDerbyPlayerEx(player);
            this.homePlayer = ex;
            return ex;
        }

        /**
        * 경기 승자 선수를 구합니다.
        * 
        * @return null(draw round)
        */
        public HRDerbyPlayerEx GetWinner()
        {
            if (!isValid)
            {
                Debug.LogErrorFormat("Round({0},{1}) : player is null", this.noRound, this.playIndex);
                Debug.Break();
                return null;
            }

            // Relies on OnResult having set the results first. Before that, both are 0 and this
            // reports a draw.
            if (0 < this.awayPlayer.result)
            {
                return this.awayPlayer;
            }
            else if (0 < this.homePlayer.result)
            {
                return this.homePlayer;
            }

            Debug.LogErrorFormat("Round({0},{1}) : round draw!", this.noRound, this.playIndex);
            Debug.Break();
            return null;
        }

        /**
        * 경기에서 승자 또는 패자 유저 선수를 구합니다.
        */
        public HRDerbyPlayerEx GetUserPlayer()
        {
            if (!isValid)
            {
                Debug.LogErrorFormat("Round({0},{1}) : player is null", this.noRound, this.playIndex);
                Debug.Break();
                return null;
            }

            if (!this.isUserCtrl)
            {
                Debug.LogErrorFormat("Round({0},{1}) : player is null", this.noRound, this.playIndex);
                Debug.Break();
                return null;
            }

            // The away side is checked first. The same order applies in GetAIPlayer below.
            if (this.awayPlayer.isUserCtrl)
            {
                return this.awayPlayer;
            }
            else if (this.homePlayer.isUserCtrl)
            {
                return this.homePlayer;
            }

            Debug.LogErrorFormat("Round({0},{1}) : round draw!", this.noRound, this.playIndex);
            Debug.Break();
            return null;
        }

        /**
        * 경기에서 AI 선수를 구합니다.
        */
        public HRDerbyPlayerEx GetAIPlayer()
        {
            if (!isValid)
            {
                Debug.LogErrorFormat("Round({0},{1}) : player is null", this.noRound, this.playIndex);
                Debug.Break();
                return null;
            }

            if (!this.isUserCtrl)
            {
                Debug.LogErrorFormat("Round({0},{1}) : player is null", this.noRound, this.playIndex);
                Debug.Break();
                return null;
            }

            // Returns the first side not under user control. It is reached only when isUserCtrl
            // says one side is the user's.
            if (!this.awayPlayer.isUserCtrl)
            {
                return this.awayPlayer;
            }
            else if (!this.homePlayer.isUserCtrl)
            {
                return this.homePlayer;
            }

            Debug.LogErrorFormat("Round({0},{1}) : round draw!", this.noRound, this.playIndex);
            Debug.Break();
            return null;
        }

        /**
        * 경기 진행을 설정.
        */
        public void OnPlaying()
        {
            this.isPlaying = true;
        }

        /**
        * 경기 종료에 따른 승패 결과 설정. 
        */
        public bool OnResult()
        {
            if (!isValid)
            {
                Debug.LogErrorFormat("Round({0},{1}) : player is null", this.noRound, this.playIndex);
                Debug.Break();
                return false;
            }

            // The margin goes to away and its negation to home. Example: away 7 and home 5 give
            // away a result of 2, a win, and home -2. The winner's result is the margin, not 1.
            int result = this.awayPlayer.totalCount - this.homePlayer.totalCount;
            this.isResult = true;
            this.awayPlayer.SetResult(this.noRound, result);
            this.homePlayer.SetResult(this.noRound, -result);
            // Returns false on a tie. Both sides still have their stats added to their records.
            return (0 != result) ? true : false;
        }
    }
}
