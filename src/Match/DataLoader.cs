/*
 * Copies a prepared match description into a DataManager: the game settings go into its SetInfo,
 * then an away team and a home team are built and added to its team manager. ApplyMatchData resets
 * the manager first, writes the settings, and then calls ApplyTeamData for away before home. The
 * first failure stops the load and returns false, so the manager can be left with settings and at
 * most the away team. ApplyTeamData resolves the team's list row and group row, assembles a
 * TeamInfo whose players come from BuildLineup, applies deck, synergy and uniform buffs, and adds
 * the team only when a starting pitcher is present.
 */
using System.Collections.Generic;
using Manage;
using UnityEngine;

namespace Match
{
    public class DataLoader
    {
        // SetInfo
        public int gameNo;
        public GameRule gameRule;       // 게임룰
        public GameLevel gameLevel;     // 게임 난이도
        public int gameInning;          // 게임 이닝
        public int finishInning;        // 승부 이닝
        /// <summary>
        /// Defaults to Bottom unless the caller assigns another value before ApplyMatchData copies
        /// it.
        /// </summary>
        public InningType finishInningType = InningType.Bottom;  // 승부 이닝 타입        
        public PlayStyle playStyle;     // 경기 플레이 스타일
        public int passInning;          // 이닝 넘기기
        public int stadiumID;           // 구장 아이디
        /// <summary>
        /// Starts as true, matching the value SetInfo.Reset writes.
        /// </summary>
        public bool isWithDH = true;    // DH여부
        public bool isAllStar;          // 올스타 여부

        // TeamInfo
        public xTeamLoadData awayTeamData = new xTeamLoadData();
        public xTeamLoadData homeTeamData = new xTeamLoadData();

        public bool ApplyMatchData(DataManager dataMgr)
        {
            // Must run before the copies below, because Initialize calls SetInfo.Reset, which
            // overwrites gameNo, rule, inning, passInning, stadium and DH with defaults.
            dataMgr.Initialize();

            var setInfo = dataMgr.setInfo;
            setInfo.gameNo = this.gameNo;
            setInfo.gameRule = this.gameRule;
            setInfo.gameLevel = this.gameLevel;
            setInfo.gameInning = this.gameInning;
            setInfo.finishInning = this.finishInning;
            setInfo.finishInningType = this.finishInningType;
            setInfo.playStyle = this.playStyle;
            setInfo.passInning = this.passInning;
            setInfo.stadiumID = this.stadiumID;
            setInfo.isWithDH = this.isWithDH;
            setInfo.isAllStar = this.isAllStar;

            // The home team is not attempted when the away team fails, so teamMgr never holds a
            // home team without an away team from this call.
            if (this.ApplyTeamData(dataMgr, this.awayTeamData, FieldType.Away) == false)
            {
                Debug.LogErrorFormat("[LOADER] Away team({0}) loading failed!", this.awayTeamData.userID);
                return false;
            }

            if (this.ApplyTeamData(dataMgr, this.homeTeamData, FieldType.Home) == false)
            {
                Debug.LogErrorFormat("[LOADER] Home team({0}) loading failed!", this.homeTeamData.userID);
                return false;
            }

            Debug.LogFormat("[LOADER] Match({0}) data loading success!", this.gameNo);
            return true;
        }

        bool ApplyTeamData(DataManager dataMgr, xTeamLoadData teamData, FieldType fieldType)
        {
            if (dataMgr == null)
                return false;
            
            // A two-step lookup: teamID finds the list row, and that row's teamNo then finds the
            // group row, whose teamGroupNo becomes TeamInfo.teamNo.
            var listData = Manage.Utility.GetTeamListData(teamData.teamID);
            if (listData == null)
            {
                Debug.LogErrorFormat("[LOADER] team({0}) list table find failed!", teamData.teamID);
                return false;
            }

            var groupData = Manage.Utility.GetTeamGroupData(listData.teamNo);
            if (groupData == null)
            {
                Debug.LogErrorFormat("[LOADER] team({0}) group({1}) table find failed!", teamData.teamID, listData.teamNo);
                return false;
            }
            
            var team = new TeamInfo();
            team.bPlay = teamData.isUserTeam;
            team.userCode = teamData.userID;
            // A null or empty name from the load data falls back to the string that
            // Manage.Utility.GetString returns for the group's teamNameFullNo.
            team.teamName = !string.IsNullOrEmpty(teamData.teamName) ? teamData.teamName : Manage.Utility.GetString(groupData.teamNameFullNo);
            team.fieldType = fieldType;
            team.teamID = teamData.teamID;
            team.teamNo = groupData.teamGroupNo;
            team.players = this.BuildLineup(teamData.players);
            team.starter = teamData.starter;

            // 팀덱, 시너지
            team.teamDeckIDs = teamData.teamDeckIDs;
            team.synergyIDs = teamData.synergyIDs;

            // 팀 유니폼
            team.teamUniformID = teamData.teamUniformID;
            // Zero or negative uniform IDs mean "use the table default": away takes teamUniform[0]
            // and home takes teamUniform[1]. For example, awayUniformID 0 with a row of {a, b}
            // gives a, while homeUniformID 7 stays 7.
            team.awayUniformID = teamData.awayUniformID <= 0 ? listData.teamUniform[0] : teamData.awayUniformID;
            team.homeUniformID = teamData.homeUniformID <= 0 ? listData.teamUniform[1] : teamData.homeUniformID;

            team.countryCode = teamData.countryCode;

            // 팀, 시너지 버프 적용
            TeamDeck.Utility.ApplyTeamDeck(team);
            // 유니폼 버프 적용
            Manage.Utility.SetUniformBuff(team);

            // Checked after both buff steps. A team whose startPitcher is still null here is
            // rejected and never reaches teamMgr.
            if (team.startPitcher == null)
            {
                Debug.LogErrorFormat("[LOADER] {0} team({1}) starter({2}) isn't exists!", fieldType.ToString(), teamData.teamID, team.starter);
                return false;
            }

            // Reached only when both table lookups succeeded and a start pitcher exists.
            dataMgr.teamMgr.AddTeam(team);

            Debug.LogFormat("[LOADER] Team build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, team.fieldType, team.teamID, team.userCode);
            return true;
        }


        #region build data

        /// <summary>
        /// Produces an array the same length and order as the list. A player whose BuildPlayer
        /// returns null leaves a null slot at that index, and nothing here removes it.
        /// </summary>
        PlayerBase[] BuildLineup(List<xPlayerData> players)
        {
            PlayerBase[] teamPlayers = new PlayerBase[players.Count];

            for (int i = 0; i < teamPlayers.Length; ++i)
            {
                teamPlayers[i] = players[i].BuildPlayer();
            }

            return teamPlayers;
        }

        #endregion

        #region LOGGING
        /// <summary>
        /// LOG : gameInfo
        /// </summary>
        public void LOG_GameInfo()
        {
        }

        /// <summary>
        /// LOG : teamInfo
        /// </summary>
        public void LOG_TeamInfo()
        {
        }
        #endregion

    }

}
