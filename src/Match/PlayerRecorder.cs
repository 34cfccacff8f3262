/*
 * Keeps one player's match statistics: a batting record, a pitching record, an optional streak
 * record, season records and a combined total. Play events such as hits, outs or runs arrive on
 * the batter's recorder. That recorder updates its own batting counts, the team totals through its
 * team recorder and, when OnEnterAtBat set an opposing pitcher, that pitcher's recorder too. Each
 * AddRecord call forwards the new cumulative value to GameRecorder. Initialize must run before any
 * other call; Reset prepares a new game, Destroy drops everything, and OnGameEnd turns the
 * finished game into per-game streak updates.
 */
using UnityEngine;

namespace Match {
    public class PlayerRecorder {
        public int          uniqueID        { get; private set; }
        public int          playerUID       { get; private set; }
        public TeamRecorder teamRecorder    { get; private set; }

        /// <summary>
        /// Starts true and turns false once the player enters as batter or pitcher; Reset and
        /// Destroy set it back to true.
        /// </summary>
        public bool         isChangable     { get; private set; }

        public bool         isGamePlay      { get { return batterRecord.isGamePlay || pitcherRecord.isGamePlay; } }

        public PlayerRecorder() {
        }

        /// <summary>
        /// The team link is set before the sub-records are built, since each is tagged with
        /// rec.teamID; the streak record is created only when isUser is true. Returns true in every
        /// path.
        /// </summary>
        public bool Initialize(TeamRecorder rec, PlayerBase player, bool isUser) {
            uniqueID = player.uniqueID;
            playerUID = player.playerID;
            teamRecorder = rec;
            isChangable = true;
            
            InitBatterRecord(player, rec.teamID);
            InitPitcherRecord(player, rec.teamID);
            InitStreakRecord(player, rec.teamID, isUser);
            InitSeasonRecord(player);
            InitTotalReocrd(player, rec.teamID);

            return true;
        }

        /// <summary>
        /// Nulls every sub-record and the team link, so Initialize must run again before any record
        /// method, as those dereference the sub-records without checks.
        /// </summary>
        public void Destroy() {
            uniqueID = 0;
            playerUID = 0;
            teamRecorder = null;
            isChangable = true;

            ClearBatterRecord();
            ClearPitcherRecord();
            ClearStreakRecord();
            ClearSeasonRecord();
            ClearTotalRecord();
        }

        /// <summary>
        /// Calls Reset on the batter, pitcher, streak and total records, while identity, team link
        /// and season records are kept for the next game.
        /// </summary>
        public void Reset() {
            isChangable = true;

            ResetBatterRecord();
            ResetPitcherRecord();
            ResetStreakRecord();
            ResetTotalRecord();
        }

        /// <summary>
        /// TeamRecorder.GameEnd calls this after OnStarterPoint, so a quality start is already
        /// counted when the Game_QS streak is judged.
        /// </summary>
        public void OnGameEnd() {
            OnStreakGame();
        }

        #region BatterRecord
        public BatterRecord batterRecord    { get; private set; }
        /// <summary>
        /// The pitcher faced in the current at-bat, set by OnEnterAtBat; pitching counts for each
        /// outcome go to this recorder, and while it is null they are skipped.
        /// </summary>
        public PlayerRecorder opponentPitcher { get; private set; }

        /// <summary>
        /// Set when the batter reached base on an error, so OnRunsSocred scores the run without
        /// charging it to the pitcher.
        /// </summary>
        public bool isBaseOfError { get; private set; }

        void InitBatterRecord(PlayerBase player, int teamID) {
            this.batterRecord = new BatterRecord(player.uniqueID, player.playerID, teamID);
            this.batterRecord.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);

            this.opponentPitcher = null;
            this.isBaseOfError = false;
        }

        void ClearBatterRecord() {
            this.batterRecord = null;
            this.opponentPitcher = null;
            this.isBaseOfError = false;
        }

        void ResetBatterRecord() {
            this.batterRecord.Reset();
            this.opponentPitcher = null;
            this.isBaseOfError = false;
        }

        public int GetRecord(BatterRecord.Type type) {
            return batterRecord.GetRecord(type);
        }

        public void SetRecord(BatterRecord.Type type, int value) {
            batterRecord.SetRecord(type, value);
        }

        /// <summary>
        /// Sends the new cumulative value, not the increment: if Hit1 was 2, AddRecord(Hit1) stores
        /// and sends 3. Without a team recorder the count changes locally only.
        /// </summary>
        public void AddRecord(BatterRecord.Type type, int value = 1) {
            batterRecord.AddRecord(type, value);
            if (teamRecorder != null)
                GameRecorder.OnSendRecord(teamRecorder.userID, playerUID, type, GetRecord(type));
        }

        /// <summary>
        /// order counts players in one lineup slot, 1 being the starter; Game is set to 1 through
        /// SetRecord, which does not send it.
        /// </summary>
        public void OnEnterPlayer(int lineup, int order = 1) {
            batterRecord.SetGamePlay(lineup, order);
            this.SetRecord(BatterRecord.Type.Game, 1);
            isChangable = false;
        }

        /// <summary>
        /// The incoming player takes the same lineup slot one order higher, e.g. slot 3 order 1
        /// hands over to slot 3 order 2, and inherits the error flag and opposing pitcher, so a
        /// substitute runner who scores is charged as the replaced batter would be.
        /// </summary>
        public void OnChangePlayer(PlayerRecorder inPlayer) {
            inPlayer.OnEnterPlayer(this.batterRecord.lineup, this.batterRecord.order + 1);
            inPlayer.isBaseOfError = this.isBaseOfError;
            inPlayer.opponentPitcher = this.opponentPitcher;
        }

        /// <summary>
        /// Must precede the outcome event of each plate appearance, otherwise pitching counts go to
        /// the previous pitcher or nowhere; it also clears an error flag from an earlier at-bat.
        /// </summary>
        public void OnEnterAtBat(PlayerRecorder opPitcher) {
            this.isBaseOfError = false;
            this.opponentPitcher = opPitcher;
        }

        /// <summary>
        /// Pattern shared by every hit type: team hits +1, Bat and the hit counter +1, hit streak
        /// renewed and home-run streak broken except in OnHomeRun; the pitcher gets OpponentBat and
        /// PHit and both its streaks are broken. teamRecorder must be set.
        /// </summary>
        public void OnSingleHit() {
            teamRecorder.AddHits(1);

            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.Hit1, 1);

            this.OnStreakHit(true);
            this.OnStreakHomeRun(false);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);

                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        public void OnDoubleHit() {
            teamRecorder.AddHits(1);

            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.Hit2, 1);

            this.OnStreakHit(true);
            this.OnStreakHomeRun(false);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);

                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        public void OnTripleHit() {
            teamRecorder.AddHits(1);

            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.Hit3, 1);

            this.OnStreakHit(true);
            this.OnStreakHomeRun(false);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);

                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// The pitcher gets both PHomerun and PHit, so home runs are part of its hit total.
        /// </summary>
        public void OnHomeRun() {
            teamRecorder.AddHits(1);

            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.Homerun, 1);

            this.OnStreakHit(true);
            this.OnStreakHomeRun(true);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHomerun, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);

                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// A walk also counts as Bat; the batter's streaks are left untouched while the pitcher's
        /// are broken.
        /// </summary>
        public void OnBaseOnBalls() {
            teamRecorder.AddBaseOnBalls(1);

            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.Balls, 1);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Balls, 1);

                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// Follows the walk path, recorded as BallD on both sides and added to the team's ball
        /// count.
        /// </summary>
        public void OnHitByPitchedBall() {
            teamRecorder.AddBaseOnBalls(1);

            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.BallD, 1);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.BallD, 1);

                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// The pitcher gets an out and its out streak renewed; the batter's streaks stay as they
        /// are.
        /// </summary>
        public void OnSacrificeHit() {
            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.SacrificeHit, 1);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.SacrificeHit, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Outs, 1);

                opponentPitcher.OnStreakPHit(true);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// Breaks the batter's streaks and gives the pitcher only OpponentBat; the flag lasts until
        /// the next OnEnterAtBat and passes on through OnChangePlayer.
        /// </summary>
        public void OnBaseByError() {
            isBaseOfError = true;

            this.AddRecord(BatterRecord.Type.Bat, 1);

            this.OnStreakHit(false);
            this.OnStreakHomeRun(false);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);

                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// The only outcome that renews both pitcher streaks.
        /// </summary>
        public void OnStrikeOut() {
            this.AddRecord(BatterRecord.Type.Bat, 1);
            this.AddRecord(BatterRecord.Type.StrikeOut, 1);

            this.OnStreakHit(false);
            this.OnStreakHomeRun(false);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PStrikeOut, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Outs, 1);

                opponentPitcher.OnStreakPHit(true);
                opponentPitcher.OnStreakStrikeOut(true);
            }
        }

        /// <summary>
        /// A batted out: the pitcher's out streak continues, its strikeout streak breaks.
        /// </summary>
        public void OnHitOut() {
            this.AddRecord(BatterRecord.Type.Bat, 1);

            this.OnStreakHit(false);
            this.OnStreakHomeRun(false);

            if (opponentPitcher != null) {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Outs, 1);

                opponentPitcher.OnStreakPHit(true);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        public void OnAtBat() {
            this.AddRecord(BatterRecord.Type.Bat, 1);

            if (opponentPitcher != null)
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
        }

        /// <summary>
        /// Two attempts with one success give StealTry 2 and StealSuccess 1.
        /// </summary>
        public void OnStolenBase(bool isSucceeded) {
            this.AddRecord(BatterRecord.Type.StealTry, 1);
            if (isSucceeded)
                this.AddRecord(BatterRecord.Type.StealSuccess, 1);
        }

        /// <summary>
        /// The run is charged to the pitcher stored at this runner's at-bat, even after a pitching
        /// change, and not at all when the runner reached by error.
        /// </summary>
        public void OnRunsSocred() {
            this.AddRecord(BatterRecord.Type.Runs, 1);

            if (opponentPitcher != null && !this.isBaseOfError)
                opponentPitcher.AddRecord(PitcherRecord.Type.PRuns, 1);
        }

        /// <summary>
        /// point is added as given, so one call can credit several RBI, e.g. 3.
        /// </summary>
        public void OnRunsBattedIn(int point) {
            this.AddRecord(BatterRecord.Type.RBI, point);
        }

        /// <summary>
        /// The team error total rises by one per call, while the player's BError rises by count.
        /// </summary>
        public void OnError(int count) {
            teamRecorder.AddError(1);
            this.AddRecord(BatterRecord.Type.BError, count);
        }

        public void OnPError(int count) {
            teamRecorder.AddError(1);
            this.AddRecord(PitcherRecord.Type.PError, count);
        }
        #endregion

        #region PitcherRecord
        public PitcherRecord pitcherRecord { get; private set; }
        public int pitcherOrder { get { return pitcherRecord.order; } }

        void InitPitcherRecord(PlayerBase player, int teamID) {
            this.pitcherRecord = new PitcherRecord(player.uniqueID, player.playerID, teamID);
            this.pitcherRecord.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
        }

        void ClearPitcherRecord() {
            this.pitcherRecord = null;
        }

        void ResetPitcherRecord() {
            this.pitcherRecord.Reset();
        }

        public int GetRecord(PitcherRecord.Type type) {
            return pitcherRecord.GetRecord(type);
        }

        /// <summary>
        /// Unlike the batting overload, sending happens only when isSend is true and a team
        /// recorder exists.
        /// </summary>
        public void SetRecord(PitcherRecord.Type type, int value, bool isSend = false) {
            pitcherRecord.SetRecord(type, value);
            if (teamRecorder != null) {
                if (isSend)
                    GameRecorder.OnSendRecord(teamRecorder.userID, playerUID, type, this.GetRecord(type));
            }
        }

        public void AddRecord(PitcherRecord.Type type, int value = 1) {
            pitcherRecord.AddRecord(type, value);
            if (teamRecorder != null)
                GameRecorder.OnSendRecord(teamRecorder.userID, playerUID, type, this.GetRecord(type));
        }

        public void OnStartPitcher(int order) {
            pitcherRecord.SetGamePlay(order);
            this.SetRecord(PitcherRecord.Type.Game, 1);
            isChangable = false;
        }

        /// <summary>
        /// The reliever gets the next order, e.g. starter 1 hands over to 2.
        /// </summary>
        public void OnChangePitcher(PlayerRecorder inPlayer) {
            inPlayer.OnStartPitcher(this.pitcherRecord.order + 1);
        }

        public void OnRunnerOut() {
            this.AddRecord(PitcherRecord.Type.Outs, 1);
        }

        /// <summary>
        /// Only the order-1 pitcher is scored. QS is checked first; each later step ends the method
        /// when it fails: CG needs no pitcher beyond order 1, SHO needs CG, and the no-hit and
        /// perfect checks only log. Example: 21 outs, 2 runs, no reliever gives QS and CG, then
        /// stops before SHO.
        /// </summary>
        public void OnStarterPoint() {
            if (pitcherRecord.order != 1)
                return;

            if (IsQualityStart())
                this.AddRecord(PitcherRecord.Type.QS, 1);
            
            if (teamRecorder.MaxPitcherOrder() > 1)
                return;

            this.AddRecord(PitcherRecord.Type.CG, 1);

            if (!IsShutoutGame())
                return;

            this.AddRecord(PitcherRecord.Type.SHO, 1);

            if (!IsNoHitNoRun())
                return;

            Debug.Log("[RECORD] NoHitNoRun!");

            if (!IsPerfectGame())
                return;

            Debug.Log("[RECORD] PerfectGame!");
        }

        /// <summary>
        /// At least 18 outs and at most 3 runs charged; 17 outs or 4 runs fail.
        /// </summary>
        public bool IsQualityStart() {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.Outs) < 18)
                return false;
            
            if (pitcherRecord.GetRecord(PitcherRecord.Type.PRuns) > 3)
                return false;

            return true;
        }

        public bool IsShutoutGame() {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.PRuns) > 0)
                return false;

            return true;
        }

        bool IsNoHitNoRun() {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.PHit) > 0)
                return false;

            if (pitcherRecord.GetRecord(PitcherRecord.Type.PRuns) > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Beyond the no-hit conditions, it also needs zero Balls and zero BallD.
        /// </summary>
        bool IsPerfectGame() {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.Balls) > 0)
                return false;

            if (pitcherRecord.GetRecord(PitcherRecord.Type.BallD) > 0)
                return false;

            if (pitcherRecord.GetRecord(PitcherRecord.Type.PHit) > 0)
                return false;

            if (pitcherRecord.GetRecord(PitcherRecord.Type.PRuns) > 0)
                return false;

            return true;
        }
        #endregion

        #region StreakRecord
        public StreakRecord streakRecord { get; private set; }

        void InitStreakRecord(PlayerBase player, int teamID, bool isUser) {
            // Only the user's team gets a streak record; for other players it stays null and every
            // streak method below does nothing.
            this.streakRecord = isUser? new StreakRecord(player.uniqueID, player.playerID, teamID, player.playerEnchant) : null;
        }

        void ClearStreakRecord() {
            this.streakRecord = null;
        }

        void ResetStreakRecord() {
            if (this.streakRecord == null)
                return;

            this.streakRecord.Reset();
        }

        /// <summary>
        /// Without a streak record a new Value(0) is returned, so callers never get null.
        /// </summary>
        public StreakRecord.Value GetRecord(StreakRecord.Type type) {
            if (this.streakRecord == null)
                return new StreakRecord.Value(0);

            return this.streakRecord.GetRecord(type);
        }

        public void SetRecord(StreakRecord.Type type, StreakRecord.Value value, bool isSend) {
            if (this.streakRecord == null)
                return;

            this.streakRecord.SetRecord(type, value);
            if (isSend && teamRecorder != null)
                GameRecorder.OnSendRecord(teamRecorder.userID, playerUID, type, this.GetRecord(type));
        }

        /// <summary>
        /// Applies Renew(1) or Break to the fetched value and, only when that reports true, stores
        /// it back with sending enabled, so unchanged streaks cause no write or message.
        /// </summary>
        void OnStreakRecord(StreakRecord.Type type, bool isRenew) {
            if (this.streakRecord == null)
                return;

            var value = this.GetRecord(type);
            var r = isRenew ? value.Renew(1) : value.Break();
            if (r)
                this.SetRecord(type, value, r);
        }

        void OnStreakHit(bool isRenew) {
            this.OnStreakRecord(StreakRecord.Type.Bat_Hit, isRenew);
        }

        void OnStreakHomeRun(bool isRenew) {
            this.OnStreakRecord(StreakRecord.Type.Bat_Homerun, isRenew);
        }

        void OnStreakStrikeOut(bool isRenew) {
            this.OnStreakRecord(StreakRecord.Type.Bat_Strikeout, isRenew);
        }

        /// <summary>
        /// Used on pitchers: renewed by strikeouts, batted outs and sacrifices, broken by the other
        /// outcomes.
        /// </summary>
        void OnStreakPHit(bool isRenew) {
            this.OnStreakRecord(StreakRecord.Type.Bat_Out, isRenew);
        }

        /// <summary>
        /// Each per-game streak continues if the player had at least one of that stat this game and
        /// breaks otherwise, e.g. no RBI breaks Game_RBI; a role not played leaves its streaks
        /// untouched.
        /// </summary>
        void OnStreakGame() {
            if (this.streakRecord == null)
                return;

            if (this.batterRecord.isGamePlay) {
                this.OnStreakRecord(StreakRecord.Type.Game_Hit, this.batterRecord.HIT > 0);
                this.OnStreakRecord(StreakRecord.Type.Game_Homerun, this.GetRecord(BatterRecord.Type.Homerun) > 0);
                this.OnStreakRecord(StreakRecord.Type.Game_RBI, this.GetRecord(BatterRecord.Type.RBI) > 0);
                this.OnStreakRecord(StreakRecord.Type.Game_Runs, this.GetRecord(BatterRecord.Type.Runs) > 0);
                this.OnStreakRecord(StreakRecord.Type.Game_Steal, this.GetRecord(BatterRecord.Type.StealSuccess) > 0);
            }

            if (this.pitcherRecord.isGamePlay) {
                this.OnStreakRecord(StreakRecord.Type.Game_QS, this.GetRecord(PitcherRecord.Type.QS) > 0);
            }
        }
        #endregion

        #region Season
        /// <summary>
        /// A Real record fills both slots with the same object; null or another record type changes
        /// nothing.
        /// </summary>
        struct SeasonRecord {
            public int uID;
            public IRecord batter;
            public IRecord pitcher;

            public SeasonRecord(int uID) {
                this.uID = uID;
                this.batter = null;
                this.pitcher = null;
            }

            public void SetRecord(IRecord record) {
                if (record == null)
                    return;

                switch (record.recordType) {
                    case RecordType.Batter:
                        this.batter = record;
                        break;
                    case RecordType.Pitcher:
                        this.pitcher = record;
                        break;
                    case RecordType.Real:
                        this.batter = record;
                        this.pitcher = record;
                        break;
                }
            }
        }

        /// <summary>
        /// A field, so calling the struct's SetRecord on it changes the stored value in place.
        /// </summary>
        SeasonRecord seasonRecord;
        public IRecord sBatterRecord { get { return this.seasonRecord.batter; } }
        public IRecord sPitcherRecord { get { return this.seasonRecord.pitcher; } }

        public void InitSeasonRecord(PlayerBase player) {
            seasonRecord = new Match.PlayerRecorder.SeasonRecord(player.playerID);
        }

        /// <summary>
        /// Drops both season records but keeps the id; Reset does not call this, so season data
        /// survives between games.
        /// </summary>
        public void ClearSeasonRecord() {
            seasonRecord = new Match.PlayerRecorder.SeasonRecord(seasonRecord.uID);
        }

        public void SetSeasonRecord(IRecord record) {
            seasonRecord.SetRecord(record);
        }
        #endregion

        #region TotalRecord
        public TotalRecord totalRecord { get; private set; }

        void InitTotalReocrd(PlayerBase player, int teamID) {
            totalRecord = new TotalRecord(player.uniqueID, player.playerID, teamID);
        }

        void ClearTotalRecord() {
            totalRecord = null;
        }

        void ResetTotalRecord() {
            totalRecord.Reset();
        }

        /// <summary>
        /// A Real season record alone supplies the totals; otherwise this game's records are
        /// combined with the season ones, and the as casts yield null when a season record is
        /// missing or of another type.
        /// </summary>
        public void RefreshTotalReocrd() {
            totalRecord.Reset();

            if (this.sBatterRecord != null && this.sBatterRecord.recordType == RecordType.Real)
                this.totalRecord.SetRecord(this.sBatterRecord as RealRecord);
            else {
                this.totalRecord.SetReocrd(this.batterRecord, this.sBatterRecord as BatterRecord);
                this.totalRecord.SetRecord(this.pitcherRecord, this.sPitcherRecord as PitcherRecord);
            }
        }

        public int GetTotalRecord(BatterRecord.Type type) {
            return totalRecord.GetRecord(type);
        }

        public int GetTotalRecord(PitcherRecord.Type type) {
            return totalRecord.GetRecord(type);
        }
        #endregion
    }
}
