using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace Match
{
    /// <summary> 정수 값들을 보유하는 xPlayerValue 클래스 </summary>
    public class xPlayerValue
    {
        /// <summary> xPlayerValue 생성자. 선수UID, 값을 초기화한다. (0, 0) </summary>
        public xPlayerValue(int pID = 0, int value = 0) { playerID = pID; statValue = value; }
        /// <summary> 값을 보유한 선수UID를 구하거나 설정한다. </summary>
        public int playerID { get; set; }
        /// <summary> 값을 구하거나 설정한다. </summary>
        public int statValue { get; set; }
    }

    /// <summary> 경기의 팀 데이터를 보관하는 TeamKeepData 클래스 </summary>
    public class TeamKeepData
    {
        public TeamKeepData(int tID)
        {
            userID = tID;
            // These capacities are only starting sizes and do not cap the number of entries.
            batterRecords = new List<xPlayerRecord>(18);
            pitcherRecords = new List<xPlayerRecord>(18);
            streakRecords = new List<xStreakRecord>(10);
            pitcherStamina = new List<xPlayerValue>(7);
        }

        /// <summary> 팀의 UID를 구하거나 설정한다. </summary>
        public int userID { get; private set; }
        /// <summary> 타자 기록 리스트를 구하거나 설정한다. </summary>
        public List<xPlayerRecord> batterRecords { get; private set; }
        /// <summary> 투수 기록 리스트를 구하거나 설정한다. </summary>
        public List<xPlayerRecord> pitcherRecords { get; private set; }
        /// <summary> 연속 기록 리스트를 구하거나 설정한다. </summary>
        public List<xStreakRecord> streakRecords { get; private set; }
        /// <summary> 투수 스테미나 리스트를 구하거나 설정한다. </summary>
        public List<xPlayerValue> pitcherStamina { get; private set; }

        /// <summary>
        /// Empties the lists in place, so any references held to them stay valid and see the
        /// cleared contents. The team's userID is kept.
        /// </summary>
        public void Reset()
        {
            batterRecords.Clear();
            pitcherRecords.Clear();
            streakRecords.Clear();
            pitcherStamina.Clear();
        }
        /// <summary>
        /// This is an upsert keyed by player and record type. An existing entry has its value
        /// replaced, not added to, so the value must be the full current figure, not an increment.
        /// The lookup is a linear scan.
        /// </summary>
        public void AddRecord(int playerID, BatterRecord.Type type, int value)
        {
            foreach (xPlayerRecord data in batterRecords)
            {
                if (data.playerID == playerID && data.recordType == (int)type)
                {
                    data.recordValue = value;
                    return;
                }
            }

            batterRecords.Add(new xPlayerRecord(playerID, (int)type, value));
        }
        /// <summary>
        /// Same replace-or-append rule as the batter overload, applied to the pitcher list.
        /// </summary>
        public void AddRecord(int playerID, PitcherRecord.Type type, int value)
        {
            foreach (xPlayerRecord data in pitcherRecords)
            {
                if (data.playerID == playerID && data.recordType == (int)type)
                {
                    data.recordValue = value;
                    return;
                }
            }

            pitcherRecords.Add(new xPlayerRecord(playerID, (int)type, value));
        }
        /// <summary>
        /// Same replace-or-append rule, keyed by player and streak type.
        /// </summary>
        public void AddRecord(int playerID, StreakRecord.Type type, StreakRecord.Value value)
        {
            foreach (xStreakRecord data in streakRecords)
            {
                if (data.playerID == playerID && data.recordType == (int)type)
                {
                    data.recordValue = value;
                    return;
                }
            }

            streakRecords.Add(new xStreakRecord(playerID, (int)type, value));
        }
        /// <summary>
        /// Keeps one entry per pitcher, and a later value replaces the earlier one.
        /// </summary>
        public void AddPitcherStamina(int playerID, int value)
        {
            foreach (xPlayerValue data in pitcherStamina)
            {
                if (data.playerID == playerID)
                {
                    data.statValue = value;
                    return;
                }
            }

            pitcherStamina.Add(new xPlayerValue(playerID, value));
        }
    }

    public class GameKeeper
    {
        /// <summary>
        /// The senders are static, so all GameKeeper instances share them until Clear. Each OnSend
        /// method returns false when no sender is registered. When several handlers are on one
        /// delegate, only the last handler's return value is reported.
        /// </summary>
        public delegate bool dgOnSend();
        public static dgOnSend onSendTurnEnd;
        public static dgOnSend onSendGameEnd;

        public delegate bool dgOnSendPlayerChange(bool isAway, List<ChangeData> changeList);
        public static dgOnSendPlayerChange onSendPlayerChange;

        public static dgOnSend onSendInningChange;
        public delegate bool dgOnSendPlayType(PlayType type);
        public static dgOnSendPlayType onSendPlayType;

        public static dgOnSend onSendHrDerbyMatchStart;
        public delegate bool dgOnSendHrDerbyThrow(int remainSecond, int concentrate);
        public static dgOnSendHrDerbyThrow onSendHrDerbyThrow;
        public delegate bool dgOnSendHrDerbyHitResult(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount);
        public static dgOnSendHrDerbyHitResult onSendHrDerbyHitResult;
        public static dgOnSend onSendHrDerbyMatchEnd;

        public delegate bool dgOnSendHrModeData(int point, bool isHomerun, int combo, int distance);
        public static dgOnSendHrModeData onSendHrModeData;

        /// <summary>
        /// Reads each team's userCode once. If a code changes later, GetTeam will no longer match
        /// that team.
        /// </summary>
        public GameKeeper(GameManager gMgr)
        {
            gameMgr = gMgr;
            awayTeamData = new TeamKeepData(gameMgr.awayTeam.teamInfo.userCode);
            homeTeamData = new TeamKeepData(gameMgr.homeTeam.teamInfo.userCode);
        }

        /// <summary> 게임 매니저의 참조를 구한다. </summary>
        public GameManager gameMgr { get; private set; }
        /// <summary> 게임 식별번호를 구한다. </summary>
        public int gameNo { get { return Instance.dataMgr.gameNo; } }
        /// <summary> 원정 팀의 기록 데이터를 구한다. </summary>
        public TeamKeepData awayTeamData { get; private set; }
        /// <summary> 홈 팀의 기록 데이터를 구한다. </summary>
        public TeamKeepData homeTeamData { get; private set; }
        /// <summary> 유저의 팀 기록 데이터를 구한다. </summary>
        public TeamKeepData userTeamData { get { return (gameMgr.homeTeam.teamInfo.isUserTeam ? homeTeamData : awayTeamData); } }
        /// <summary> 현재 공식이닝을 구한다. </summary>
        public int playInning { get { return gameMgr.gameInfo.inning; } }
        /// <summary> 현재 이닝종류를 구한다. </summary>
        public InningType playInningType { get { return gameMgr.gameInfo.inningType; } }
        /// <summary> 현재 이닝의 점수를 구한다. </summary>
        public int playInningScore { get { return gameMgr.gameInfo.inningScore; } }
        /// <summary> 원정 팀의 점수를 구한다. </summary>
        public int awayTeamScore { get { return gameMgr.gameInfo.awayScore; } }
        /// <summary> 홈 팀의 점수를 구한다. </summary>
        public int homeTeamScore { get { return gameMgr.gameInfo.homeScore; } }
        /// <summary> 현재 아웃카운트를 구한다. </summary>
        public int outCount { get { return gameMgr.gameInfo.outCount; } }
        /// <summary> 현재 볼카운트를 구한다. </summary>
        public int ballCount { get { return gameMgr.gameInfo.ballCount; } }
        /// <summary> 현재 스트라이크카운트를 구한다. </summary>
        public int strikeCount { get { return gameMgr.gameInfo.strikeCount; } }
        /// <summary> 수비 팀의 투수의 남은 스테미너를 구한다. </summary>
        public int pitcherStamina { get { return (int)gameMgr.defenseTeam.pitcher.playerBase.staminaValue; } }
        /// <summary> 수비 팀의 투수의 투구수를 구한다. </summary>
        public int pitchCount { get { return gameMgr.defenseTeam.pitcher.playerBase.pitchCount; } }
        /// <summary> 공격 팀의 타순을 구한다. (0~8) </summary>
        public int batterIndex { get { return gameMgr.attackTeam.curBattingOrder; } }
        /// <summary> 1루 주자의 데이터를 구한다. </summary>
        public xRunnerData runner_01Base { get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_1B); } }
        /// <summary> 2루 주자의 데이터를 구한다. </summary>
        public xRunnerData runner_02Base { get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_2B); } }
        /// <summary> 3루 주자의 데이터를 구한다. </summary>
        public xRunnerData runner_03Base { get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_3B); } }
        /// <summary> 승리투수의 UID를 구한다. </summary>
        public int winPitcherID { get { return gameMgr.gameRecorder.winPitcherUID; } }
        /// <summary> 패전투수의 UID를 구한다. </summary>
        public int losePitcherID { get { return gameMgr.gameRecorder.losePitcherUID; } }
        /// <summary> 세이브투수의 UID를 구한다. (없을 경우 0) </summary>
        public int savePitcherID { get { return gameMgr.gameRecorder.savePitcherUID; } }
        //==============
        // situation
        //==============
        int situationIndex { get; set; }
        /// <summary> 현재 상황의 수를 구한다. </summary>
        public int situationCount { get { return Mathf.Max(0, gameMgr.gameSituation.count - situationIndex); } }

        public void Reset()
        {
            awayTeamData.Reset();
            homeTeamData.Reset();
            // Marks the current end of the situation history, so situationCount and GetSituation
            // only see situations added after this point.
            situationIndex = gameMgr.gameSituation.count;
        }
        /// <summary>
        /// Moves the situation mark like Reset, but leaves both teams' records untouched.
        /// </summary>
        public void ResetSimul() { situationIndex = gameMgr.gameSituation.count; }
        /// <summary>
        /// This drops the game manager and team data, so properties, Reset and the record methods
        /// throw NullReferenceException afterwards. It also unregisters every static sender and
        /// clears the inning-change pause, which affects all instances.
        /// </summary>
        public void Clear()
        {
            gameMgr = null;
            awayTeamData = null;
            homeTeamData = null;
            situationIndex = 0;

            onSendTurnEnd = null;
            onSendGameEnd = null;
            onSendPlayerChange = null;
            onSendInningChange = null;
            onSendPlayType = null;
            onSendHrDerbyMatchStart = null;
            onSendHrDerbyThrow = null;
            onSendHrDerbyHitResult = null;
            onSendHrDerbyMatchEnd = null;
            onSendHrModeData = null;

            isPauseInningChange = false;
        }
        /// <summary>
        /// The away team is checked first, so if both teams had the same userID, every record would
        /// go to the away team. An unknown ID returns null, and the callers then drop the record
        /// silently.
        /// </summary>
        TeamKeepData GetTeam(int userID)
        {
            if (awayTeamData.userID == userID) { return awayTeamData; }
            if (homeTeamData.userID == userID) { return homeTeamData; }
            return null;
        }
        public void AddRecord(int userID, int playerID, BatterRecord.Type type, int value)
        {
            TeamKeepData team = GetTeam(userID);
            if (team != null) { team.AddRecord(playerID, type, value); }
        }
        public void AddRecord(int userID, int playerID, PitcherRecord.Type type, int value)
        {
            TeamKeepData team = GetTeam(userID);
            if (team != null) { team.AddRecord(playerID, type, value); }
        }
        public void AddRecord(int userID, int playerID, StreakRecord.Type type, StreakRecord.Value value)
        {
            TeamKeepData team = GetTeam(userID);
            if (team != null) { team.AddRecord(playerID, type, value); }
        }
        public void AddPitcherStamina(int userID, int playerID, int value)
        {
            TeamKeepData team = GetTeam(userID);
            if (team != null) { team.AddPitcherStamina(playerID, value); }
        }
        /// <summary> 특정 위치의 주자 데이터를 구한다. </summary>
        public xRunnerData GetRunnerData(E_PLAYER_POSITION pos)
        {
            Player runner = gameMgr.playerMgr.GetPlayer(pos);
            // An empty base yields (0, 0) without logging.
            if (runner == null) return new xRunnerData(0, 0);

            // A runner with no recorder or no opponent pitcher also yields (0, 0), but logs an
            // error. Callers cannot tell the two cases apart from the returned value.
            if (runner.recorder != null && runner.recorder.opponentPitcher != null) return new xRunnerData(runner.playerID, runner.recorder.opponentPitcher.playerUID);
            else
            {
                Debug.LogErrorFormat("[MATCH] runner({0}:{1}) data error!", pos.ToString(), runner.playerID);
                return new xRunnerData(0, 0);
            }
        }
        //==============
        // situation
        //==============
        /// <summary> 지정한 위치의 상활 데이터를 구한다. (index:0=현재상황) </summary>
        public GameSituationInfo GetSituation(int index)
        {
            // The index is relative to the mark taken at the last Reset or ResetSimul, not to the
            // start of gameSituation. If the mark is 12 and the history holds 15 entries,
            // GetSituation(0) reads entry 12 and the valid indexes are 0 to situationCount - 1.
            return gameMgr.gameSituation[situationIndex + index];
        }

        public void LOG_GameTurnEnd()
        {
        }
        public void LOG_GameInningChange()
        {
        }
        public void LOG_GameRecords()
        {
        }
        public void LOG_TeamRecords(FieldType type, TeamKeepData teamData)
        {
        }
        public void LOG_GameSituations()
        {
        }

        // <summary> 게임턴 종료 데이터 송신 </summary>
        public static bool OnSend_INGAME_TURNEND() { return (onSendTurnEnd != null) && onSendTurnEnd(); }
        // <summary> 게임종료 시 데이터 송신 </summary>
        public static bool OnSend_INGAME_GAMEEND() { return (onSendGameEnd != null) && onSendGameEnd(); }
        // <summary> 게임 중 선수교체 시 데이터 송신 </summary>
        public static bool OnSend_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList) { return (onSendPlayerChange != null) && onSendPlayerChange(isAway, changeList); }
        // <summary> 게임 중 이닝체인지 시 데이터 송신 </summary>
        public static bool OnSend_INGAME_INNING_CHANGE() { return isPauseInningChange = (onSendInningChange != null) && onSendInningChange(); }
        // <summary> 카드 사용 시 데이터 송신 </summary>
        public static bool OnSend_INGAME_PLAYTYPE(PlayType type) { return (onSendPlayType != null) && onSendPlayType(type); }

        // <summary> 홈런더비 매치시작 시 데이터 송신 </summary>
        public static bool OnSend_R_SEASON_HRDERBY_MATCHSTART() { return (onSendHrDerbyMatchStart != null) && onSendHrDerbyMatchStart(); }
        // <summary> 홈런더비 매치 중 타자 투구 시 데이터 송신 </summary>
        public static bool OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate) { return (onSendHrDerbyThrow != null) && onSendHrDerbyThrow(remainSecond, concentrate); }
        // <summary> 홈런더비 매치 중 타자 타격 시 데이터 송신 </summary>
        public static bool OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount) { return (onSendHrDerbyHitResult != null) && onSendHrDerbyHitResult(isHome, remainSecond, concentrate, distance, homerunCount); }
        // <summary> 홈런더비 매치종료 시 데이터 송신 </summary>
        public static bool OnSend_R_SEASON_HRDERBY_MATCHEND() { return (onSendHrDerbyMatchEnd != null) && onSendHrDerbyMatchEnd(); }

        // <summary> 홈런모드 데이터 송신 </summary>
        public static bool OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance) { return (onSendHrModeData != null) && onSendHrModeData(point, isHomerun, combo, distance); }

        /// <summary>
        /// This flag is static, so every GameKeeper shares one pause flag. Each inning-change send
        /// overwrites it with the send result, so a failed or unregistered send also clears a
        /// pending pause. It is otherwise cleared only by UnPauseInningChange or Clear.
        /// </summary>
        static bool isPauseInningChange = false;
        public static bool IsPauseInningChange() { return isPauseInningChange; }
        public static void UnPauseInningChange() { isPauseInningChange = false; }
    }
}
