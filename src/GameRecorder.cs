/*
 * Keeps the statistics of one baseball game and decides the winning, losing and save pitchers plus
 * the hold candidate while play goes on. Static hooks such as OnSingleHit or OnChangePlayer are
 * the entry points during play; they forward to each player's recorder and to a shared per-pitcher
 * tally, and reach this instance through the static gameMgr. ChangeScore and ChangePitcher update
 * the lead team and the pitcher decisions as runs score and relievers enter, and GameEnd settles
 * any still-missing decisions from the final score and adds the win, loss and save to those
 * pitchers. Initialize must run first, since every score and inning value is read live from the
 * game manager it stores.
 */
using System;
using UnityEngine;

namespace Match
{
    public class GameRecorder
    {
        /// <summary>
        /// Static and shared, so every static hook works on the recorder of the manager last passed
        /// to Initialize; after Destroy sets it to null, most hooks do nothing.
        /// </summary>
        private static GameManager gameMgr { get; set; }

        public TeamRecorder awayTeam { get; private set; }
        public TeamRecorder homeTeam { get; private set; }
        /// <summary>
        /// FieldType.Max means nobody leads, either because the score is tied or because no score
        /// has been checked yet.
        /// </summary>
        private FieldType leadTeam { get; set; }
        private PlayerRecorder winPitcher { get; set; }
        private PlayerRecorder losePitcher { get; set; }
        /// <summary>
        /// Also holds the hold candidate: the reliever who may earn a hold once he records at least
        /// holdCondition outs.
        /// </summary>
        private PlayerRecorder savePitcher { get; set; }

        //  이닝 투수기록
        private static PitcherRecord curInningPitcher { get; set; }

        /// <summary>
        /// Read on every access from the game manager, so the values are always the current score
        /// and count.
        /// </summary>
        private int awayTeamScore { get { return gameMgr.gameInfo.awayScore; } }
        private int homeTeamScore { get { return gameMgr.gameInfo.homeScore; } }

        private int inning { get { return gameMgr.gameInfo.inning; } }
        private InningType inningType { get { return gameMgr.gameInfo.inningType; } }
        private int outCount { get { return gameMgr.gameInfo.outCount; } }
        private int runnerCount { get { return gameMgr.playerMgr.runnerMgr.runnerCount; } }
        /// <summary>
        /// Each UID property returns 0 when that decision has not been assigned.
        /// </summary>
        public int winPitcherUID
        {
            get { return winPitcher != null ? winPitcher.playerUID : 0; }
        }
        public int losePitcherUID
        {
            get { return losePitcher != null ? losePitcher.playerUID : 0; }
        }
        public int savePitcherUID
        {
            get { return savePitcher != null ? savePitcher.playerUID : 0; }
        }

        /// <summary>
        /// Created lazily; GameStart sets it back to null, and a pitcher change calls Reset on it,
        /// so it holds only what the current pitcher has allowed.
        /// </summary>
        public static PitcherRecord InningPitcherRecord()
        {
            if (curInningPitcher == null)
                curInningPitcher = new PitcherRecord(0, 0, 0);

            return curInningPitcher;
        }
        
        /// <summary>
        /// Binds each TeamRecorder to its team and to that team's record inside gameInfo.gameScore,
        /// then clears the lead and all decisions.
        /// </summary>
        public bool Initialize(GameManager gMgr)
        {
            gameMgr = gMgr;

            awayTeam = new TeamRecorder();
            awayTeam.Initialize(gameMgr.awayTeam, gMgr.gameInfo.gameScore.awayRecord);

            homeTeam = new TeamRecorder();
            homeTeam.Initialize(gameMgr.homeTeam, gMgr.gameInfo.gameScore.homeRecord);

            leadTeam = FieldType.Max;
            winPitcher = null;
            losePitcher = null;
            savePitcher = null;

            return true;
        }

        /// <summary>
        /// Also clears the static gameMgr, which disables the static hooks for every recorder.
        /// </summary>
        public void Destroy()
        {
            winPitcher = null;
            losePitcher = null;
            savePitcher = null;

            if (homeTeam != null)
            {
                homeTeam.Destroy();
                homeTeam = null;
            }

            if (awayTeam != null)
            {
                awayTeam.Destroy();
                awayTeam = null;
            }

            gameMgr = null;
        }

        /// <summary>
        /// Keeps the team recorders and manager but clears their stats, the lead and the decisions.
        /// </summary>
        public void Reset()
        {
            leadTeam = FieldType.Max;
            winPitcher = null;
            losePitcher = null;
            savePitcher = null;

            if (homeTeam != null)
                homeTeam.Reset();

            if (awayTeam != null)
                awayTeam.Reset();
        }

        //--------------------------------------------------------
        public void GameStart()
        {
            // A fresh game starts with no lead, no decisions and no per-pitcher tally.
            leadTeam = FieldType.Max;
            winPitcher = null;
            losePitcher = null;
            savePitcher = null;

            curInningPitcher = null;

            awayTeam.GameStart(gameMgr.awayTeam);
            homeTeam.GameStart(gameMgr.homeTeam);
        }

        /// <summary>
        /// Settles decisions from the final score, adds Win, Lose and Save to the chosen pitchers
        /// and then closes both team records.
        /// </summary>
        public void GameEnd()
        {
            // Away behind gives Home, Away ahead gives Away, and a tie keeps Max.
            FieldType newLeadTeam = FieldType.Max;

            if (awayTeamScore < homeTeamScore)
                newLeadTeam = FieldType.Home;

            if (awayTeamScore > homeTeamScore)
                newLeadTeam = FieldType.Away;

            // If the final lead differs from the one last tracked, decisions made for the old lead
            // are dropped and worked out again below.
            if (leadTeam != newLeadTeam)
            {
                leadTeam = newLeadTeam;

                winPitcher = null;
                losePitcher = null;
                savePitcher = null;
            }

            // The trailing team's pitchers who allowed runs have any hold removed before the
            // decisions are completed.
            if (leadTeam != FieldType.Max)
            {
                //  홀드 삭감
                CheckCancelHold(leadTeam == FieldType.Home ? awayTeam : homeTeam);

                //  승리투수
                if (winPitcher == null)
                {
                    // With no win pitcher assigned yet, the leading team's last pitcher, the one
                    // with the highest order, is credited.
                    TeamRecorder team = (leadTeam == FieldType.Home ? homeTeam : awayTeam);
                    winPitcher = team.GetPitcherByOrder(team.MaxPitcherOrder());
                }

                //  패전투수
                if (losePitcher == null)
                {
                    // Likewise the trailing team's last pitcher takes the loss when none was
                    // assigned.
                    TeamRecorder team = (leadTeam == FieldType.Home ? awayTeam : homeTeam);
                    losePitcher = team.GetPitcherByOrder(team.MaxPitcherOrder());
                }

                //  세이브
                if (savePitcher == null)
                {
                    // The leading team's last pitcher gets a save only if he is not the winner,
                    // has at least 9 outs, which is three innings, and allowed no more runs than
                    // the _3inningSaveScore table value; for example, a closer with 10 outs and
                    // runs within that value is credited.
                    TeamRecorder team = (leadTeam == FieldType.Home ? homeTeam : awayTeam);
                    PlayerRecorder pitcher = team.GetPitcherByOrder(team.MaxPitcherOrder());
                    if (pitcher != null && pitcher != winPitcher &&
                        9 <= pitcher.GetRecord(PitcherRecord.Type.Outs) &&
                        pitcher.GetRecord(PitcherRecord.Type.PRuns) <= GameCommonTBL.GetData(GameCommonData._3inningSaveScore))
                    {
                        savePitcher = pitcher;
                    }
                }
            }
            else
            {
                //  홀드 삭감
                CheckCancelHold(homeTeam);
                // On a tie nobody wins, so both teams lose holds for pitchers who allowed runs.
                CheckCancelHold(awayTeam);
            }

            // These counts are added once per GameEnd call, so calling it twice adds them twice.
            if (winPitcher != null)
                winPitcher.AddRecord(PitcherRecord.Type.Win, 1);

            if (losePitcher != null)
                losePitcher.AddRecord(PitcherRecord.Type.Lose, 1);

            if (savePitcher != null)
                savePitcher.AddRecord(PitcherRecord.Type.Save, 1);

            // Both team recorders close their records only after the decisions have been credited.
            awayTeam.GameEnd();
            homeTeam.GameEnd();
        }
        
        //--------------------------------------------------------
        public void ChangeScore()
        {
            // Called after a score change; it either updates the hold candidate when the lead
            // holds, or reassigns win, loss and candidate when the lead changes.
            FieldType newLeadTeam = FieldType.Max;

            if (awayTeamScore < homeTeamScore)
                newLeadTeam = FieldType.Home;

            if (awayTeamScore > homeTeamScore)
                newLeadTeam = FieldType.Away;

            // scoreGap is the run difference and drives both hold conditions and the loss search;
            // for example, 5 to 2 gives 3.
            int scoreGap = Mathf.Abs(awayTeamScore - homeTeamScore);

            // Same lead as before, including tied to tied, means only the hold candidate can
            // change.
            if (leadTeam == newLeadTeam)
            {
                //  홀드 부여
                if (newLeadTeam != FieldType.Max)
                {
                    TeamRecorder team = (newLeadTeam == FieldType.Home ? homeTeam : awayTeam);
                    int pitcherOrder = team.MaxPitcherOrder();

                    // Home bats in the bottom half and Away in the top, so this runs only when the
                    // leading team has just scored while batting.
                    if ((leadTeam == FieldType.Home && inningType == InningType.Bottom) ||
                        (leadTeam == FieldType.Away && inningType == InningType.Top))
                    {
                        // Only a reliever, with pitcher order above 1, who has not yet recorded an
                        // out can become the candidate.
                        if (1 < pitcherOrder)
                        {
                            PlayerRecorder pitcher = team.GetPitcherByOrder(pitcherOrder);
                            if (pitcher.pitcherRecord.GetRecord(PitcherRecord.Type.Outs) < 1)
                            {
                                // A different pitcher already marked as candidate keeps the mark.
                                if (savePitcher == null || savePitcher == pitcher)
                                {
                                    // The candidate is only set before the 9th inning or in a top
                                    // half.
                                    if (inning < 9 || inningType == InningType.Top)
                                    {
                                        // A 3-run lead requires 3 outs for the hold, and a 1 or
                                        // 2-run lead requires 1 out.
                                        if (scoreGap == 3)
                                        {
                                            team.SetHoldCondition(3);
                                            savePitcher = pitcher;
                                        }
                                        else if (scoreGap == 1 || scoreGap == 2)
                                        {
                                            team.SetHoldCondition(1);
                                            savePitcher = pitcher;
                                        }
                                        else
                                        {
                                            // A lead of 4 or more clears the candidate, since a
                                            // larger gap earns no hold.
                                            savePitcher = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Nothing else changes while the lead holds.
                return;
            }

            //  선두팀 바뀜
            leadTeam = newLeadTeam;

            // A lead change cancels all earlier decisions; win, loss and candidate are then worked
            // out again for the new lead.
            winPitcher = null;
            losePitcher = null;
            savePitcher = null;

            if (leadTeam != FieldType.Max)
            {
                //  승리투수
                TeamRecorder winTeam = (newLeadTeam == FieldType.Home ? homeTeam : awayTeam);

                int pitcherOrder = winTeam.MaxPitcherOrder();
                // A win is only assigned here when the new leader's current pitcher is a reliever
                // with no outs; otherwise the win stays unset for ChangePitcher or GameEnd to
                // fill.
                if (1 < pitcherOrder)
                {
                    PlayerRecorder pitcher = winTeam.GetPitcherByOrder(pitcherOrder);
                    if (pitcher.pitcherRecord.GetRecord(PitcherRecord.Type.Outs) < 1)
                    {
                        // Walks back from the previous pitcher toward the starter, looking for the
                        // last one who recorded at least one out.
                        for (int i = 1; i < pitcherOrder; ++i)
                        {
                            PlayerRecorder before = winTeam.GetPitcherByOrder(pitcherOrder - i);
                            if (before == null)
                                break;

                            // A starter with fewer than 15 outs, five innings, cannot be the
                            // winner, and the search stops there.
                            if (before.pitcherOrder == 1 && before.GetRecord(PitcherRecord.Type.Outs) < 15)
                                break;

                            // Pitchers with no outs are skipped; for example, with the order-3
                            // reliever at 0 outs and the order-2 pitcher at 4 outs, order 2 gets
                            // the win.
                            if (before.GetRecord(PitcherRecord.Type.Outs) < 1)
                                continue;

                            // The current reliever becomes the hold candidate by the same gap rule
                            // as above, but a gap of 4 or more does not clear it here.
                            winPitcher = before;

                            //  홀드 + 세이브
                            if (inning < 9 || inningType == InningType.Top)
                            {
                                if (scoreGap == 3)
                                {
                                    winTeam.SetHoldCondition(3);
                                    savePitcher = pitcher;
                                }
                                else if (scoreGap == 1 || scoreGap == 2)
                                {
                                    winTeam.SetHoldCondition(1);
                                    savePitcher = pitcher;
                                }
                            }
                            // Only the first qualifying earlier pitcher is used.
                            break;
                        }
                    }
                }

                //  패전투수
                TeamRecorder runTeam = (newLeadTeam != FieldType.Home ? homeTeam : awayTeam);
                // The loss goes to the trailing team's pitcher whose runs allowed cover what
                // remains of the gap, searching from the latest pitcher back to the starter.
                pitcherOrder = runTeam.MaxPitcherOrder();
                // Pitchers who allowed no runs are skipped.
                for (int i = 0; i < pitcherOrder; ++i)
                {
                    PlayerRecorder before = runTeam.GetPitcherByOrder(pitcherOrder - i);
                    if (before == null)
                        continue;

                    int runs = before.GetRecord(PitcherRecord.Type.PRuns);
                    if (runs == 0)
                        continue;

                    // For example, with a gap of 3, the latest pitcher allowed 1 run, leaving 2;
                    // the one before allowed 2, which covers it, so he takes the loss and loses
                    // any hold.
                    if (scoreGap <= runs)
                    {
                        //  홀드 취소
                        if (0 < before.pitcherRecord.GetRecord(PitcherRecord.Type.Hold))
                            before.SetRecord(PitcherRecord.Type.Hold, 0, true);

                        if (losePitcher == null)
                        {
                            if (newLeadTeam != FieldType.Max)
                                losePitcher = before;
                        }

                        break;
                    }
                    else
                    {
                        // A pitcher whose runs fall short of the gap is passed over, and his runs
                        // are subtracted from what remains.
                        scoreGap -= runs;
                    }
                }
            }
        }

        /// <summary>
        /// Called with the incoming pitcher: it may fix the winner from the outgoing pitcher,
        /// credit a hold, and make the incoming pitcher the new hold candidate.
        /// </summary>
        public void ChangePitcher(PlayerRecorder pitcher)
        {
            // An incoming pitcher not marked as in play only logs an error and changes nothing.
            if (!pitcher.pitcherRecord.isGamePlay)
            {
                Debug.LogError("[RECORDER] pitcher player error");
                return;
            }

            // With no lead, or an incoming pitcher not on the leading team, no decision changes.
            if (leadTeam == FieldType.Max)
                return;

            TeamRecorder team = (leadTeam == FieldType.Home ? homeTeam : awayTeam);
            if (team != pitcher.teamRecorder)
                return;

            // The outgoing pitcher, one below the incoming pitcher's order, becomes the winner if
            // he exists, recorded at least one out and is not a starter under 15 outs; otherwise
            // the method stops here.
            if (winPitcher == null)
            {
                PlayerRecorder before = team.GetPitcherByOrder(pitcher.pitcherOrder - 1);
                if (before == null)
                    return;

                if (before.pitcherOrder == 1 && before.GetRecord(PitcherRecord.Type.Outs) < 15)
                    return;

                if (before.GetRecord(PitcherRecord.Type.Outs) < 1)
                    return;

                winPitcher = before;
            }

            // winPitcher is always set at this point, since the branch above returns when it
            // cannot assign one.
            if (winPitcher != null)
            {
                //  세이브 부여
                if (savePitcher == null)
                {
                    // An outgoing pitcher other than the winner with at least 9 outs and runs
                    // within the table value becomes the candidate with a 9-out condition, so the
                    // next step credits him a hold at once.
                    PlayerRecorder before = team.GetPitcherByOrder(pitcher.pitcherOrder - 1);
                    if (before != null &&
                        before != winPitcher &&
                        9 <= before.GetRecord(PitcherRecord.Type.Outs) &&
                        before.GetRecord(PitcherRecord.Type.PRuns) <= GameCommonTBL.GetData(GameCommonData._3inningSaveScore))
                    {
                        team.SetHoldCondition(9);
                        savePitcher = before;
                    }
                }

                //  홀드 획득
                if (savePitcher != null && team.holdCondition <= savePitcher.GetRecord(PitcherRecord.Type.Outs))
                {
                    // The candidate being replaced earns one hold if his outs reach the team's
                    // holdCondition, and the candidate is then cleared.
                    savePitcher.AddRecord(PitcherRecord.Type.Hold, 1);
                    savePitcher = null;
                }

                // The incoming pitcher's candidacy depends on the current gap, runners on base and
                // outs.
                int scoreGap = Mathf.Abs(awayTeamScore - homeTeamScore);

                //  홀드 부여 구분
                if (scoreGap == 3 && runnerCount == 0)
                {
                    // A 3-run lead with empty bases before the 9th inning, or with no outs, needs
                    // 3 outs for the hold.
                    if (inning < 9 || outCount == 0)
                    {
                        team.SetHoldCondition(3);
                        savePitcher = pitcher;
                        return;
                    }
                }

                // Otherwise the gap must not exceed runners plus 2; for example, a 4-run lead with
                // 2 runners qualifies with a 1-out condition, while a 5-run lead with 2 runners
                // leaves the candidate as it was.
                if (scoreGap <= runnerCount + 2)
                {
                    team.SetHoldCondition(1);
                    savePitcher = pitcher;
                }
            }
        }

        //--------------------------------------------------------
        public void ApplyPitchers(int winPID, int losePID, int savePID, int homeHC = 0, int awayHC = 0)
        {
            // Restores the decisions from pitcher IDs and hold conditions, taking the lead from
            // the current score.
            FieldType newLeadTeam = FieldType.Max;

            if (awayTeamScore < homeTeamScore)
                newLeadTeam = FieldType.Home;

            if (awayTeamScore > homeTeamScore)
                newLeadTeam = FieldType.Away;

            // On a tie neither branch below runs, so the existing win, loss and save stay as they
            // were.
            leadTeam = newLeadTeam;

            Player pitcher = null;

            // The winner and save come from the leading team and the loser from the trailing team;
            // an ID of 0 or below, or one not found, gives null.
            if (leadTeam == FieldType.Home)
            {
                pitcher = gameMgr.homeTeam.pitcher;
                winPitcher = GetPitcherRecorder(winPID, gameMgr.homeTeam);
                losePitcher = GetPitcherRecorder(losePID, gameMgr.awayTeam);
                savePitcher = GetPitcherRecorder(savePID, gameMgr.homeTeam);
            }

            if (leadTeam == FieldType.Away)
            {
                pitcher = gameMgr.awayTeam.pitcher;
                winPitcher = GetPitcherRecorder(winPID, gameMgr.awayTeam);
                losePitcher = GetPitcherRecorder(losePID, gameMgr.homeTeam);
                savePitcher = GetPitcherRecorder(savePID, gameMgr.awayTeam);
            }

            // If no winner was restored, the leading team's current pitcher goes through
            // ChangePitcher to work one out.
            if (winPitcher == null && pitcher != null && pitcher.recorder != null)
                ChangePitcher(pitcher.recorder);

            // The hold conditions are set after ChangePitcher, so the passed values replace any
            // set by it; both default to 0.
            homeTeam.SetHoldCondition(homeHC);
            awayTeam.SetHoldCondition(awayHC);
        }

        /// <summary>
        /// Returns the recorder of the team's pitcher with this ID, or null for an ID of 0 or below
        /// or a pitcher not found.
        /// </summary>
        private PlayerRecorder GetPitcherRecorder(int pID, Team team)
        {
            if (0 < pID)
            {
                Player p = team.FindPitcher(pID);
                if (p != null)
                    return p.recorder;
            }

            return null;
        }

        /// <summary>
        /// Goes through every pitcher of the team, from the last to the starter.
        /// </summary>
        private void CheckCancelHold(TeamRecorder team)
        {
            int pitcherOrder = team.MaxPitcherOrder();
            for (int i = 0; i < pitcherOrder; ++i)
            {
                PlayerRecorder before = team.GetPitcherByOrder(pitcherOrder - i);
                if (before == null)
                    continue;

                int runs = before.GetRecord(PitcherRecord.Type.PRuns);
                if (runs == 0)
                    continue;

                // Any pitcher who allowed at least one run has his hold count set back to 0.
                if (0 < before.pitcherRecord.GetRecord(PitcherRecord.Type.Hold))
                    before.SetRecord(PitcherRecord.Type.Hold, 0, true);
            }
        }

        //--------------------------------------------------------
        public static void OnGameStart()
        {
            // Game start and end reach the instance through the static gameMgr, and do nothing
            // when either it or its recorder is missing.
            if (gameMgr != null && gameMgr.gameRecorder != null)
                gameMgr.gameRecorder.GameStart();
        }

        public static void OnGameEnd()
        {
            if (gameMgr != null && gameMgr.gameRecorder != null)
                gameMgr.gameRecorder.GameEnd();
        }

        //--------------------------------------------------------
        public static void OnStartPlayer(Player player, int lineup, int order, bool isBatter)
        {
            // A batter is entered with lineup slot and order, while a pitcher is started with only
            // his order.
            if (player != null && player.recorder != null)
            {
                if (isBatter == true)
                    player.recorder.OnEnterPlayer(lineup, order);
                else
                    player.recorder.OnStartPitcher(order);
            }
        }

        /// <summary>
        /// Both players and their recorders must be present, or nothing is recorded.
        /// </summary>
        public static void OnChangePlayer(Player inPlayer, Player outPlayer, bool isBatter)
        {
            if (inPlayer != null && inPlayer.recorder != null &&
                outPlayer != null && outPlayer.recorder != null)
            {
                if (isBatter == true)
                {
                    outPlayer.recorder.OnChangePlayer(inPlayer.recorder);
                }
                else
                {
                    // The outgoing pitcher's recorder is told first, then the win, save and hold
                    // logic runs for the incoming pitcher.
                    outPlayer.recorder.OnChangePitcher(inPlayer.recorder);

                    if (gameMgr != null && gameMgr.gameRecorder != null)
                        gameMgr.gameRecorder.ChangePitcher(inPlayer.recorder);

                    // The per-pitcher tally is cleared last, so the new pitcher starts from zero.
                    InningPitcherRecord().Reset();
                }
            }
        }

        /// <summary>
        /// Links the batter's plate appearance to the pitcher's recorder; both must have recorders.
        /// </summary>
        public static void OnEnterAtBat(Player batter, Player pitcher)
        {
            if (batter != null && batter.recorder != null &&
                pitcher != null && pitcher.recorder != null)
            {
                batter.recorder.OnEnterAtBat(pitcher.recorder);
            }
        }

        public static void OnSingleHit(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnSingleHit();

            // The pitcher tally is counted even when the batter or his recorder is missing.
            InningPitcherRecord().AddRecord(PitcherRecord.Type.PHit, 1);
        }

        public static void OnDoubleHit(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnDoubleHit();

            InningPitcherRecord().AddRecord(PitcherRecord.Type.PHit, 1);
        }

        public static void OnTripleHit(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnTripleHit();

            InningPitcherRecord().AddRecord(PitcherRecord.Type.PHit, 1);
        }

        /// <summary>
        /// A home run adds both a hit and a home run to the pitcher tally.
        /// </summary>
        public static void OnHomeRun(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnHomeRun();

            InningPitcherRecord().AddRecord(PitcherRecord.Type.PHit, 1);
            InningPitcherRecord().AddRecord(PitcherRecord.Type.PHomerun, 1);
        }

        /// <summary>
        /// A walk adds to Balls and a hit-by-pitch to BallD, so the two stay apart in the tally.
        /// </summary>
        public static void OnBaseOnBalls(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnBaseOnBalls();

            InningPitcherRecord().AddRecord(PitcherRecord.Type.Balls, 1);
        }

        public static void OnHitByPitchedBall(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnHitByPitchedBall();

            InningPitcherRecord().AddRecord(PitcherRecord.Type.BallD, 1);
        }

        public static void OnSacrificeHit(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnSacrificeHit();
        }

        public static void OnBaseByError(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnBaseByError();
        }

        public static void OnStrikeOut(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnStrikeOut();
        }

        public static void OnHitOut(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnHitOut();
        }

        public static void OnAtBat(Player batter)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnAtBat();
        }

        /// <summary>
        /// Unlike the batter hooks, this credits the pitcher's recorder.
        /// </summary>
        public static void OnRunnerOut(Player pitcher)
        {
            if (pitcher != null && pitcher.recorder != null)
                pitcher.recorder.OnRunnerOut();
        }

        public static void OnStolenBase(Player runner, bool isSucceeded = true)
        {
            if (runner != null && runner.recorder != null)
                runner.recorder.OnStolenBase(isSucceeded);
        }

        /// <summary>
        /// The run is added to the pitcher tally whether or not the runner has a recorder.
        /// </summary>
        public static void OnRunsSocred(Player runner)
        {
            if (runner != null && runner.recorder != null)
                runner.recorder.OnRunsSocred();

            InningPitcherRecord().AddRecord(PitcherRecord.Type.PRuns, 1);
        }

        public static void OnRunsBattedIn(Player batter, int point)
        {
            if (batter != null && batter.recorder != null)
                batter.recorder.OnRunsBattedIn(point);
        }

        /// <summary>
        /// Errors are split: a pitcher's goes through OnPError, anyone else's through OnError.
        /// </summary>
        public static void OnError(Player defender, int count)
        {
            if (defender != null && defender.recorder != null)
            {
                if (defender.isPitcher == true)
                    defender.recorder.OnPError(count);
                else
                    defender.recorder.OnError(count);
            }
        }

        //--------------------------------------------------------
        public static void OnSendRecord(int userID, int playerUID, BatterRecord.Type recType, int recValue)
        {
            // Each overload forwards one record to the game keeper, and does nothing without a
            // manager or keeper.
            if (gameMgr != null && gameMgr.gameKeeper != null)
                gameMgr.gameKeeper.AddRecord(userID, playerUID, recType, recValue);
        }

        public static void OnSendRecord(int userID, int playerUID, PitcherRecord.Type recType, int recValue)
        {
            if (gameMgr != null && gameMgr.gameKeeper != null)
                gameMgr.gameKeeper.AddRecord(userID, playerUID, recType, recValue);
        }

        public static void OnSendRecord(int userID, int playerUID, StreakRecord.Type recType, StreakRecord.Value recValue)
        {
            if (gameMgr != null && gameMgr.gameKeeper != null)
                gameMgr.gameKeeper.AddRecord(userID, playerUID, recType, recValue);
        }


        //--------------------------------------------------------
        //  상황 알림
        public static void OnSituation(GameSituationType type, Player player, int extraValue = 0)
        {
            // gameMgr and player must be non-null here, as both are read directly to fill the
            // snapshot.
            GameSituationInfo info = new GameSituationInfo();

            info.inning = gameMgr.gameInfo.inning;
            info.inningType = gameMgr.gameInfo.inningType;
            info.playerID = player.playerID;
            info.situation = type;
            info.enchant = player.playerBase.playerEnchant;
            info.position = player.position;
            info.index = player.slotIndex;
            info.overall = player.realOverall;
            info.extraValue = extraValue;

            // Network games send the situation through sendSituation; other games pass it to the
            // local gameSituation.
            if (gameMgr.isNetworkGame)
                gameMgr.sendSituation.Happend(info);
            else
                gameMgr.gameSituation.Happend(info);
        }
    }
}
