/*
 * Holds plain data containers for building and restoring teams. xTeamLoadData is the input that
 * DataLoader.ApplyTeamData turns into a TeamInfo. xTeamLoadInfo carries an in-progress team's
 * counters, players, record buffers and per-inning scores, and derives its total score from those
 * inning entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

namespace Match
{
    /// <summary>
    /// 경기 시작 시 팀 구성을 위한 입력 데이터
    /// </summary>
    public class xTeamLoadData
    {
        public int userID;
        public int teamID;
        public string teamName;
        public bool isUserTeam;
        public int countryCode;
        public int teamUniformID;
        /// <summary>
        /// A value of 0 or below makes ApplyTeamData take the list table's default uniform for that
        /// side.
        /// </summary>
        public int awayUniformID;
        public int homeUniformID;
        /// <summary>
        /// Copied unchanged into TeamInfo.starter.
        /// </summary>
        public int starter;

        public List<xPlayerData> players;

        public TeamDeck.IDs teamDeckIDs = default(TeamDeck.IDs);
        public Synergy.IDs synergyIDs = default(Synergy.IDs);
    }

    /// <summary>
    /// Team계열 복원을 위한 범용 타입을 정의하는 객체
    ///  - xTeamLoadData
    ///  - xTeamLoadInfo
    /// </summary>
    public class xTeamLoadInfo
    {
        // Team Informaiton
        public int userID;
        public int teamID;
        public int errorCount;
        public int hitCount;
        public int ballCount;
        public int runCount;
        public int pitchCount;
        public int batterIndex; // 현재타자
        public int holdCondition;   // 상대팀설정 컨디션상태
        
        // Player data-list
        public List<xPlayerData> players;

        // Record buffer-list
        public List<xPlayerRecord> batterRecords;
        public List<xPlayerRecord> pitcherRecords;
        public List<xStreakRecord> streakRecords;
        public List<xChangeData> changeDatas;
        public List<IRecord> seasonRecords;

        /// <summary>
        /// 12 is only the starting capacity, so the list can hold more entries.
        /// </summary>
        public List<xInningScore> inningScore = new List<xInningScore>(12);
        /// <summary>
        /// Recomputed on every read by summing each entry's score. An empty list gives 0.
        /// </summary>
        public int score
        {
            get
            {
                int temp = 0;
                foreach (xInningScore score in this.inningScore)
                {
                    temp += score.score;
                }
                return temp;
            }
        }
    }
}
