/*
 * Keeps one team's match statistics: it creates and owns a PlayerRecorder for each batter and
 * pitcher, holds team totals in a BaseRecord, and answers lineup and pitching-order queries over
 * its players. Player events update the totals step by step through AddHits, AddError and
 * AddBaseOnBalls, while RefreshRecords rebuilds them in full. GameEnd scores the starting pitcher
 * before each player's OnGameEnd, and GetTeamRecord exports the records of players who took part.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match {
    public class TeamRecorder {
        public bool         isUser              { get; private set; }
        public int          userID              { get; private set; }
        public int          teamID              { get; private set; }
        public int          holdCondition       { get; private set; }

        public BaseRecord   record              { get; private set; }

        public List<PlayerRecorder> playerRecorders { get; private set; }

        public TeamRecorder() {
        }

        /// <summary>
        /// 게임이 준비된 후에 실핼나어햐함
        /// </summary>
        public bool Initialize(Team team, BaseRecord gsRecord) {
            isUser = team.isMyTeam;
            userID = team.teamInfo.userCode;
            teamID = team.teamInfo.teamID;
            holdCondition = 0;
            record = gsRecord;

            playerRecorders = new List<PlayerRecorder>();

            // Players that already carry a recorder keep it and are not added to this team's list.
            foreach (var batter in team.batters)
            {
                if (batter != null) {
                    if (batter.recorder == null)
                        batter.recorder = this.NewPlayerRecorder(batter.playerBase, this.isUser);
                }
            }

            foreach (var pitcher in team.pitchers)
            {
                if (pitcher != null) {
                    if (pitcher.recorder == null)
                        pitcher.recorder = this.NewPlayerRecorder(pitcher.playerBase,this.isUser);
                }
            }

            return true;
        }

        public void Destroy() {
            this.userID = 0;
            this.teamID = 0;
            this.record = null;

            if (this.playerRecorders != null) {
                foreach (var player in this.playerRecorders) {
                    player.Destroy();
                }
                this.playerRecorders.Clear();
                this.playerRecorders = null;
            }
        }

        /// <summary>
        /// record must be non-null here, unlike in AddHits or RefreshRecords.
        /// </summary>
        public void Reset() {
            this.record.Reset();
            foreach (var player in this.playerRecorders) {
                player.Reset();
            }
        }

        public void SetHoldCondition(int condition) {
            this.holdCondition = condition;
        }

        public void GameStart(Team team) {
            foreach (var batter in team.batters) {
                // Only batters with batterIndex below BATTING_ORDER_MAX are started, with the
                // index as lineup slot and order 1; the current pitcher is started separately.
                if (batter != null && batter.playerBase.batterIndex < GameDefine.BATTING_ORDER_MAX)
                    GameRecorder.OnStartPlayer(batter, batter.playerBase.batterIndex, 1, true);
            }

            GameRecorder.OnStartPlayer(team.pitcher, 0, 1, false);
        }

        public void GameEnd() {
            // Scoring the starter first means its QS is counted before OnGameEnd judges the
            // per-game streaks, Game_QS included.
            var starter = this.GetPitcherByOrder(1);
            if (starter != null)
                starter.OnStarterPoint();

            foreach (var player in this.playerRecorders) {
                player.OnGameEnd();
            }
        }

        /// <summary>
        /// On failure the error is logged, nothing is registered and null is returned.
        /// </summary>
        public PlayerRecorder NewPlayerRecorder(PlayerBase player, bool isUser) {
            PlayerRecorder pRec = new PlayerRecorder();
            if (!pRec.Initialize(this, player, isUser)) {
                Debug.LogErrorFormat("[RECORD] PlayerRecorder initalize failed! > no.{0} name.{1}", player.uniqueID, player.name);
                return null;
            }

            playerRecorders.Add(pRec);
            return pRec;
        }

        public PlayerRecorder FindPlayerRecorder(int uniqueID) {
            foreach (var player in playerRecorders) {
                if (player.uniqueID == uniqueID)
                    return player;
            }

            return null;
        }

        /// <summary>
        /// Counts players no longer in play too; 0 when no recorder matches the lineup.
        /// </summary>
        public int MaxBatterOrder(int lineup) {
            int order = 0;
            foreach (var player in playerRecorders) {
                if (lineup == player.batterRecord.lineup) {
                    order = Mathf.Max(order, player.batterRecord.order);
                }
            }
            return order;
        }

        public PlayerRecorder GetBatterByOrder(int lineup, int order) {
            foreach (var player in playerRecorders) {
                if (player.batterRecord.isGamePlay) {
                    if (player.batterRecord.order == order && player.batterRecord.lineup == lineup)
                        return player;
                }
            }
            return null; 
        }

        /// <summary>
        /// 0 when no pitcher has started; above 1 means a reliever entered, which denies the
        /// starter a complete game in OnStarterPoint.
        /// </summary>
        public int MaxPitcherOrder() {
            int order = 0;
            foreach (var player in playerRecorders) {
                order = Mathf.Max(order, player.pitcherRecord.order);
            }
            return order;
        }

        public PlayerRecorder GetPitcherByOrder(int order) {
            foreach (var player in playerRecorders) {
                if (player.pitcherRecord.isGamePlay) {
                    if (player.pitcherRecord.order == order)
                        return player;
                }
            }
            return null;
        }

        public void AddHits(int value = 1) {
            if (record != null)
                record.AddHits(value);
        }

        public void AddError(int value = 1) {
            if (record != null)
                record.AddErrors(value);
        }

        public void AddBaseOnBalls(int value = 1) {
            if (record != null)
                record.AddBalls(value);
        }

        /// <summary>
        /// Rebuilds totals from players who took part: walks and hit-by-pitch both go into balls,
        /// e.g. 2 Balls and 1 BallD add 3, and batting BError plus pitching PError go into errors.
        /// </summary>
        public void RefreshRecords() {
            if (record == null)
                return;

            record.Reset();
            foreach (var player in playerRecorders) {
                if (player.batterRecord.isGamePlay) {
                    this.record.AddHits(player.batterRecord.HIT);
                    this.record.AddBalls(player.batterRecord.GetRecord(BatterRecord.Type.Balls));
                    this.record.AddBalls(player.batterRecord.GetRecord(BatterRecord.Type.BallD));
                    this.record.AddErrors(player.batterRecord.GetRecord(BatterRecord.Type.BError));
                }

                if (player.pitcherRecord.isGamePlay) {
                    this.record.AddErrors(player.pitcherRecord.GetRecord(PitcherRecord.Type.PError));
                }
            }
        }

        /// <summary>
        /// Only players who took part are exported; streak records exist only on user teams'
        /// players, so other teams export none.
        /// </summary>
        public TeamRecord GetTeamRecord() {
            TeamRecord teamRecord = new TeamRecord(userID, teamID, isUser);
            foreach (PlayerRecorder player in playerRecorders) {
                if (player.batterRecord.isGamePlay)
                    teamRecord.InsertBatterRecord(player.batterRecord.Clone(), false);
                if (player.pitcherRecord.isGamePlay)
                    teamRecord.InsertPitcherRecord(player.pitcherRecord.Clone(), false);
                if (player.isGamePlay && player.streakRecord != null)
                    teamRecord.InsertStreakRecord(player.streakRecord.Clone(false), false);
            }
            return teamRecord;
        }
    }
}
