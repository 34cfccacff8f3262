/*
 * Decides whether a skill's condition holds in the current match situation and re-applies player
 * skills. RefreshGamePlayers walks the current batter, the three runner slots and every defender.
 * For each one, RefreshPlayerSkill resets the skill status and hands the player and this object to
 * the player's skillCaster.ApplyTo. IsSatisfySituation first filters by the skill's situation
 * against the player's role, then dispatches on termsType to one checker. The checkers read score,
 * inning, count and runners from the shared GameInfo, records from each player's recorder, and the
 * mode from the data manager. All of this is reached through Instance, so Instance.Initialize must
 * have run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class SkillCasting
    {
        /// <summary>
        /// These properties re-read Instance on every access, so they follow a re-initialized
        /// match, and they throw once Instance.Destroy has cleared gameMgr.
        /// </summary>
        private DataManager dMgr { get { return Instance.dataMgr; } }
        private GameManager gMgr { get { return Instance.gameMgr; } }
        private GameInfo gInfo { get { return gMgr.gameInfo; } }

        /// <summary>
        /// Base occupancy comes from whether the player manager holds a player in the runner slot;
        /// no separate base state is kept.
        /// </summary>
        private bool isRunner01B { get { return (gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null); } }
        private bool isRunner02B { get { return (gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null); } }
        private bool isRunner03B { get { return (gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null); } }

        /// <summary>
        /// Attacking players come first and defenders after; empty runner slots come back null and
        /// are skipped by RefreshPlayerSkill.
        /// </summary>
        public void RefreshGamePlayers()
        {
            RefreshPlayerSkill(gMgr.attackTeam.curBatter);
            RefreshPlayerSkill(gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
            RefreshPlayerSkill(gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
            RefreshPlayerSkill(gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));
            foreach (KeyValuePair<PlayerPosition, Player> pair in gMgr.defenseTeam.defender)
            {
                RefreshPlayerSkill(pair.Value);
            }
        }

        /// <summary>
        /// A null player, or one without a skill caster, is left untouched and its skill status is
        /// not even reset.
        /// </summary>
        public void RefreshPlayerSkill(Player player)
        {
            if (player == null)
                return;
            if (player.skillCaster == null)
                return;
            bool applyChecked = false;
            // The reset comes first so that values from an earlier situation don't carry over into
            // this application.
            player.playerBase.skillStatus.Reset();
            if (player.skillCaster.ApplyTo(player, this))
            {
                applyChecked = true;
            }
            // RefreshStatus runs only when ApplyTo returns true; otherwise the skill status stays
            // in its reset state and no status refresh happens.
            if (applyChecked)
            {
                player.playerStatus.RefreshStatus();
            }
        }

        /// <summary>
        /// Null arguments give false. The role filter runs before the terms, so a role mismatch
        /// rejects the skill whatever its terms are.
        /// </summary>
        public bool IsSatisfySituation(SkillData skill, Player player)
        {
            if (skill == null || player == null)
                return false;
            if (!CheckPlayerRole(skill, player))
                return false;

            // Each terms type maps to exactly one checker. The ones given termsValue read it
            // differently: as an inning number, a run margin, a record count, a pitch count, a
            // one-based batting order, a year or a team number.
            switch (skill.termsType)
            {
                case SkillTermsType.eTerms_FirstStageInning:
                    return IsSatisfy_FirstStageInning();
                case SkillTermsType.eTerms_MiddleStageInning:
                    return IsSatisfy_MiddleStageInning();
                case SkillTermsType.eTerms_LastStageInning:
                    return IsSatisfy_LastStageInning();
                case SkillTermsType.eTerms_OverStageInning:
                    return IsSatisfy_OverStageInning();
                case SkillTermsType.eTerms_NowInningCheck:
                    return IsSatisfy_NowInningCheck(skill.termsValue);
                case SkillTermsType.eTerms_Lose:
                    return IsSatisfy_Lose(player);
                case SkillTermsType.eTerms_Draw:
                    return IsSatisfy_Draw(player);
                case SkillTermsType.eTerms_Win:
                    return IsSatisfy_Win(player);
                case SkillTermsType.eTerms_LoseRunCountCheck:
                    return IsSatisfy_LoseRunCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_WinRunCountCheck:
                    return IsSatisfy_WinRunCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_NoRunner:
                    return IsSatisfy_NoRunner();
                case SkillTermsType.eTerms_ScoringRunner:
                    return IsSatisfy_ScoringRunner();
                case SkillTermsType.eTerms_1BaseRunner:
                    return IsSatisfy_1BaseRunner();
                case SkillTermsType.eTerms_2BaseRunner:
                    return IsSatisfy_2BaseRunner();
                case SkillTermsType.eTerms_3BaseRunner:
                    return IsSatisfy_3BaseRunner();
                case SkillTermsType.eTerms_FullBaseRunner:
                    return IsSatisfy_FullBaseRunner();
                case SkillTermsType.eTerms_Infielder:
                    return IsSatisfy_Infielder(player);
                case SkillTermsType.eTerms_Outfielder:
                    return IsSatisfy_Outfielder(player);
                case SkillTermsType.eTerms_StartingPitcher:
                    return IsSatisfy_StartingPitcher(player);
                case SkillTermsType.eTerms_MiddleRelief:
                    return IsSatisfy_MiddleRelief(player);
                case SkillTermsType.eTerms_Closer:
                    return IsSatisfy_Closer(player);
                case SkillTermsType.eTerms_0Out:
                    return IsSatisfy_0Out();
                case SkillTermsType.eTerms_1Out:
                    return IsSatisfy_1Out();
                case SkillTermsType.eTerms_2Out:
                    return IsSatisfy_2Out();
                case SkillTermsType.eTerms_NoCount:
                    return IsSatisfy_NoCount();
                case SkillTermsType.eTerms_2Strike:
                    return IsSatisfy_2Strike();
                case SkillTermsType.eTerms_3Ball:
                    return IsSatisfy_3Ball();
                case SkillTermsType.eTerms_FullCount:
                    return IsSatisfy_FullCount();
                case SkillTermsType.eTerms_PAInStrikeOut:
                    return IsSatisfy_PAInStrikeOut(player);
                case SkillTermsType.eTerms_PAInHBB:
                    return IsSatisfy_PAInHBB(player);
                case SkillTermsType.eTerms_PAInHit:
                    return IsSatisfy_PAInHit(player);
                case SkillTermsType.eTerms_PAIn2BaseHit:
                    return IsSatisfy_PAIn2BaseHit(player);
                case SkillTermsType.eTerms_PAIn3BaseHit:
                    return IsSatisfy_PAIn3BaseHit(player);
                case SkillTermsType.eTerms_PAInHomeRun:
                    return IsSatisfy_PAInHomeRun(player);
                case SkillTermsType.eTerms_Before3PAOut:
                    return IsSatisfy_Before3PAOut(player);
                case SkillTermsType.eTerms_Before3PAHit:
                    return IsSatisfy_Before3PAHit(player);
                case SkillTermsType.eTerms_NoRecord:
                    return IsSatisfy_NoRecord(player);
                case SkillTermsType.eTerms_VsRightPitcher:
                    return IsSatisfy_VsRightPitcher(player);
                case SkillTermsType.eTerms_VsLeftPitcher:
                    return IsSatisfy_VsLeftPitcher(player);
                case SkillTermsType.eTerms_BeforePAPSO:
                    return IsSatisfy_BeforePAPSO(player);
                case SkillTermsType.eTerms_SOUpCountCheck:
                    return IsSatisfy_SOUpCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_BeforePABB_PHBB:
                    return IsSatisfy_BeforePABB_PHBB(player);
                case SkillTermsType.eTerms_BB_HBPDownCountCheck:
                    return IsSatisfy_BB_HBPDownCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_BeforePAPHit:
                    return IsSatisfy_BeforePAPHit(player);
                case SkillTermsType.eTerms_HitDownCountCheck:
                    return IsSatisfy_HitDownCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_BeforePAPHomeRun:
                    return IsSatisfy_BeforePAPHomeRun(player);
                case SkillTermsType.eTerms_HomeRunDownCountCheck:
                    return IsSatisfy_HomeRunDownCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_PitchingUPCountCheck:
                    return IsSatisfy_PitchingUPCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_VsRightBatter:
                    return IsSatisfy_VsRightBatter(player);
                case SkillTermsType.eTerms_VsLeftBatter:
                    return IsSatisfy_VsLeftBatter(player);
                case SkillTermsType.eTerms_VsSubBatter:
                    return IsSatisfy_VsSubBatter(player);
                case SkillTermsType.eTerms_BattingOrderNumberCheck:
                    return IsSatisfy_BattingOrderNumberCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_VsBattingOrderNumberCheck:
                    return IsSatisfy_VsBattingOrderNumberCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_BeforePAHit:
                    return IsSatisfy_BeforePAHit(player);
                case SkillTermsType.eTerms_BeforePAHomeRun:
                    return IsSatisfy_BeforePAHomeRun(player);
                case SkillTermsType.eTerms_BeforeBatterHit:
                    return IsSatisfy_BeforeBatterHit(player);
                case SkillTermsType.eTerms_BeforeBatterHomeRun:
                    return IsSatisfy_BeforeBatterHomeRun(player);
                case SkillTermsType.eTerms_BaseRunner:
                    return IsSatisfy_BaseRunner(player);
                case SkillTermsType.eTerms_DefensePosSame:
                    return IsSatisfy_DefensePosSame(player);
                case SkillTermsType.eTerms_InningStartBatter:
                    return IsSatisfy_InningStartBatter(player);
                case SkillTermsType.eTerms_InGameSubBatter:
                    return IsSatisfy_InGameSubBatter(player);
                case SkillTermsType.eTerms_FirstER:
                    return IsSatisfy_FirstER(player);
                case SkillTermsType.eTerms_InPennantRace:
                    return IsSatisfy_InPennantRace();
                case SkillTermsType.eTerms_InPostSeason:
                    return IsSatisfy_InPostSeason();
                case SkillTermsType.eTerms_VsPitcherYearCheck:
                    return IsSatisfy_VsPitcherYearCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_VsTeamCheck:
                    return IsSatisfy_VsTeamCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_UseTeamDeckCheck:
                    return IsSatisfy_UseTeamDeckCheck(skill.termsValue, player);
            }

            // A terms type without a case here is logged and treated as not satisfied.
            Debug.LogErrorFormat("[AddStat] skill({0}) type({1}) is error", skill.uniqueID, skill.termsType);
            return false;
        }

        /// <summary>
        /// skillSituation 1 rejects the fielding roles and 2 rejects the batter and runners; any
        /// other value lets both groups through. For example, a skill with situation 1 passes for
        /// ePP_BATTER but fails for ePP_SS. ePP_NONE and roles not listed always give false.
        /// </summary>
        private bool CheckPlayerRole(SkillData skill, Player player)
        {
            switch (player.playerRole)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                    return (!(skill.skillSituation == 1));
                case E_PLAYER_POSITION.ePP_NONE:
                    return false;
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    return (!(skill.skillSituation == 2));
            }
            return false;
        }

        /// <summary>
        /// The inning bands are 1–3, 4–6, 7–9 and 10 or more; an inning below 1 matches none of
        /// them.
        /// </summary>
        private bool IsSatisfy_FirstStageInning()
        {
            return ((1 <= gInfo.inning && gInfo.inning <= 3) ? true : false);
        }

        private bool IsSatisfy_MiddleStageInning()
        {
            return ((4 <= gInfo.inning && gInfo.inning <= 6) ? true : false);
        }

        private bool IsSatisfy_LastStageInning()
        {
            return ((7 <= gInfo.inning && gInfo.inning <= 9) ? true : false);
        }

        private bool IsSatisfy_OverStageInning()
        {
            return ((10 <= gInfo.inning) ? true : false);
        }

        /// <summary>
        /// This is an exact match, so termsValue 9 holds only during the ninth inning, not in extra
        /// innings.
        /// </summary>
        private bool IsSatisfy_NowInningCheck(int termsValue)
        {
            return ((termsValue == gInfo.inning) ? true : false);
        }

        /// <summary>
        /// Win and lose are judged from the player's own side. A home player is losing when
        /// homeScore is below awayScore.
        /// </summary>
        private bool IsSatisfy_Lose(Player player)
        {
            if (player.isHomeTeam)
                return ((gInfo.homeScore < gInfo.awayScore) ? true : false); 
            return ((gInfo.awayScore < gInfo.homeScore) ? true : false); 
        }

        /// <summary>
        /// A tie is the same for both sides, so the player is not consulted.
        /// </summary>
        private bool IsSatisfy_Draw(Player player)
        {
            return ((gInfo.homeScore == gInfo.awayScore) ? true : false);
        }

        private bool IsSatisfy_Win(Player player)
        {
            if (player.isHomeTeam)
                return ((gInfo.homeScore > gInfo.awayScore) ? true : false); 
            return ((gInfo.awayScore > gInfo.homeScore) ? true : false); 
        }

        /// <summary>
        /// runCount is the player's deficit. For an away player with home 5 and away 3, runCount is
        /// 2: termsValue 3 passes and 1 fails. A tie or a lead gives runCount 0 or less and fails.
        /// </summary>
        private bool IsSatisfy_LoseRunCountCheck(int termsValue, Player player)
        {
            int runCount;
            if (player.isHomeTeam)
                runCount = (gInfo.awayScore - gInfo.homeScore);
            else
                runCount = (gInfo.homeScore - gInfo.awayScore);
            return ((0 < runCount && runCount <= termsValue) ? true : false);
        }

        /// <summary>
        /// This mirrors the losing check with the lead. For a home player with 4–1, runCount is 3
        /// and needs termsValue of at least 3.
        /// </summary>
        private bool IsSatisfy_WinRunCountCheck(int termsValue, Player player)
        {
            int runCount;
            if (player.isHomeTeam)
                runCount = (gInfo.homeScore - gInfo.awayScore);
            else
                runCount = (gInfo.awayScore - gInfo.homeScore);
            return ((0 < runCount && runCount <= termsValue) ? true : false);
        }

        private bool IsSatisfy_NoRunner()
        {
            return ((!isRunner01B && !isRunner02B && !isRunner03B) ? true : false);
        }

        /// <summary>
        /// Scoring position means second or third base, so a runner only on first fails.
        /// </summary>
        private bool IsSatisfy_ScoringRunner()
        {
            return ((isRunner02B || isRunner03B) ? true : false);
        }

        private bool IsSatisfy_1BaseRunner()
        {
            return ((isRunner01B) ? true : false);
        }

        private bool IsSatisfy_2BaseRunner()
        {
            return ((isRunner02B) ? true : false);
        }

        private bool IsSatisfy_3BaseRunner()
        {
            return ((isRunner03B) ? true : false);
        }

        /// <summary>
        /// All three runner slots must be filled.
        /// </summary>
        private bool IsSatisfy_FullBaseRunner()
        {
            return ((isRunner01B && isRunner02B && isRunner03B) ? true : false);
        }

        /// <summary>
        /// This uses batterPosition. First, second and third base and shortstop count; catcher,
        /// pitcher and anything else do not.
        /// </summary>
        private bool IsSatisfy_Infielder(Player player)
        {
            switch (player.playerBase.batterPosition)
            {
                case PlayerPosition.FB:
                    return true;
                case PlayerPosition.SB:
                    return true;
                case PlayerPosition.TB:
                    return true;
                case PlayerPosition.SS:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only left, center and right field count.
        /// </summary>
        private bool IsSatisfy_Outfielder(Player player)
        {
            switch (player.playerBase.batterPosition)
            {
                case PlayerPosition.LF:
                    return true;
                case PlayerPosition.CF:
                    return true;
                case PlayerPosition.RF:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// pitcherOrder 1 marks the starter. The relief check takes every other order value,
        /// including 0.
        /// </summary>
        private bool IsSatisfy_StartingPitcher(Player player)
        {
            return (player.isPitcher && (player.recorder.pitcherOrder == 1));
        }

        private bool IsSatisfy_MiddleRelief(Player player)
        {
            return (player.isPitcher && (player.recorder.pitcherOrder != 1));
        }

        private bool IsSatisfy_Closer(Player player)
        {
            return false;
        }

        /// <summary>
        /// The out checks compare exactly, so a count of 3 matches none of them.
        /// </summary>
        private bool IsSatisfy_0Out()
        {
            return ((gInfo.outCount == 0) ? true : false);
        }

        private bool IsSatisfy_1Out()
        {
            return ((gInfo.outCount == 1) ? true : false);
        }

        private bool IsSatisfy_2Out()
        {
            return ((gInfo.outCount == 2) ? true : false);
        }

        /// <summary>
        /// This holds when the strike and ball counts add to zero, which with non-negative counts
        /// means 0-0.
        /// </summary>
        private bool IsSatisfy_NoCount()
        {
            return ((gInfo.strikeCount + gInfo.ballCount == 0) ? true : false);
        }

        private bool IsSatisfy_2Strike()
        {
            return ((gInfo.strikeCount == 2) ? true : false);
        }

        /// <summary>
        /// This is true at 3-0, 3-1 and 3-2; FullCount narrows it to 3-2.
        /// </summary>
        private bool IsSatisfy_3Ball()
        {
            return ((gInfo.ballCount == 3) ? true : false);
        }

        private bool IsSatisfy_FullCount()
        {
            return ((gInfo.strikeCount == 2 && gInfo.ballCount == 3) ? true : false);
        }

        /// <summary>
        /// The PA checks pass once the player's recorder holds at least one record of the kind.
        /// Strikeouts and extra-base hits come from GetRecord, while walks (BSD) and hits (HIT)
        /// come from batterRecord fields.
        /// </summary>
        private bool IsSatisfy_PAInStrikeOut(Player player)
        {
            return ((0 < player.recorder.GetRecord(BatterRecord.Type.StrikeOut)) ? true : false);
        }

        private bool IsSatisfy_PAInHBB(Player player)
        {
            return ((0 < player.recorder.batterRecord.BSD) ? true : false);
        }

        private bool IsSatisfy_PAInHit(Player player)
        {
            return ((0 < player.recorder.batterRecord.HIT) ? true : false);
        }

        private bool IsSatisfy_PAIn2BaseHit(Player player)
        {
            return ((0 < player.recorder.GetRecord(BatterRecord.Type.Hit2)) ? true : false);
        }

        private bool IsSatisfy_PAIn3BaseHit(Player player)
        {
            return ((0 < player.recorder.GetRecord(BatterRecord.Type.Hit3)) ? true : false);
        }

        private bool IsSatisfy_PAInHomeRun(Player player)
        {
            return ((0 < player.recorder.GetRecord(BatterRecord.Type.Homerun)) ? true : false);
        }

        /// <summary>
        /// This needs at least three at-bats (Bat above 2) with no hits and no BSD. Bat 3 with HIT
        /// 0 and BSD 0 passes; Bat 2 fails whatever the results.
        /// </summary>
        private bool IsSatisfy_Before3PAOut(Player player)
        {
            if (player.recorder.GetRecord(BatterRecord.Type.Bat) > 2)
            {
                if (0 < player.recorder.batterRecord.HIT) return false;
                if (0 < player.recorder.batterRecord.BSD) return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// This needs at least three at-bats, every one a hit. Bat 3 with HIT 3 passes; Bat 4 with
        /// HIT 3 fails.
        /// </summary>
        private bool IsSatisfy_Before3PAHit(Player player)
        {
            if (player.recorder.GetRecord(BatterRecord.Type.Bat) > 2)
                return ((player.recorder.GetRecord(BatterRecord.Type.Bat) == player.recorder.batterRecord.HIT) ? true : false);
            return false;
        }

        /// <summary>
        /// This holds while the player has no at-bats recorded.
        /// </summary>
        private bool IsSatisfy_NoRecord(Player player)
        {
            if (0 < player.recorder.GetRecord(BatterRecord.Type.Bat))
                return false;
            return true;
        }

        /// <summary>
        /// Only batters qualify. Any pitcher not marked left-handed counts as right-handed. The
        /// pitcher is read from the defending team.
        /// </summary>
        private bool IsSatisfy_VsRightPitcher(Player player)
        {
            if (player.isBatter)
                return ((gMgr.defenseTeam.pitcher.isLeftHand) ? false : true);
            return false;
        }

        private bool IsSatisfy_VsLeftPitcher(Player player)
        {
            if (player.isBatter)
                return ((gMgr.defenseTeam.pitcher.isLeftHand) ? true : false);
            return false;
        }

        private bool IsSatisfy_BeforePAPSO(Player player)
        {
            return false;
        }

        /// <summary>
        /// The pitcher's strikeouts must reach termsValue. With termsValue 5, exactly 5 strikeouts
        /// passes.
        /// </summary>
        private bool IsSatisfy_SOUpCountCheck(int termsValue, Player player)
        {
            if (player.isPitcher)
                return ((termsValue <= player.recorder.GetRecord(PitcherRecord.Type.PStrikeOut)) ? true : false);
            return false;
        }

        private bool IsSatisfy_BeforePABB_PHBB(Player player)
        {
            return false;
        }

        /// <summary>
        /// These down-count checks pass while the pitcher's total stays at or below termsValue, so
        /// termsValue 0 needs a clean record.
        /// </summary>
        private bool IsSatisfy_BB_HBPDownCountCheck(int termsValue, Player player)
        {
            if (player.isPitcher)
                return ((player.recorder.pitcherRecord.BSD <= termsValue) ? true : false);
            return false;
        }

        private bool IsSatisfy_BeforePAPHit(Player player)
        {
            return false;
        }

        private bool IsSatisfy_HitDownCountCheck(int termsValue, Player player)
        {
            if (player.isPitcher)
                return ((player.recorder.GetRecord(PitcherRecord.Type.PHit) <= termsValue) ? true : false);
            return false;
        }

        private bool IsSatisfy_BeforePAPHomeRun(Player player)
        {
            return false;
        }

        private bool IsSatisfy_HomeRunDownCountCheck(int termsValue, Player player)
        {
            if (player.isPitcher)
                return ((player.recorder.GetRecord(PitcherRecord.Type.PHomerun) <= termsValue) ? true : false);
            return false;
        }

        /// <summary>
        /// The pitch count must reach termsValue; with termsValue 80, a count of 80 passes.
        /// </summary>
        private bool IsSatisfy_PitchingUPCountCheck(int termsValue, Player player)
        {
            if (player.isPitcher)
                return ((termsValue <= player.playerBase.pitchCount) ? true : false);
            return false;
        }

        /// <summary>
        /// Only pitchers qualify. The current batter's hand is read from the attacking team, and a
        /// batter not marked left-handed counts as right-handed.
        /// </summary>
        private bool IsSatisfy_VsRightBatter(Player player)
        {
            if (player.isPitcher)
                return ((gMgr.attackTeam.curBatter.isLeftHand) ? false : true);
            return false;
        }

        private bool IsSatisfy_VsLeftBatter(Player player)
        {
            if (player.isPitcher)
                return ((gMgr.attackTeam.curBatter.isLeftHand) ? true : false);
            return false;
        }

        private bool IsSatisfy_VsSubBatter(Player player)
        {
            return false;
        }

        /// <summary>
        /// batterIndex is zero-based and termsValue is one-based, so batterIndex 3 matches
        /// termsValue 4. This applies to any role.
        /// </summary>
        private bool IsSatisfy_BattingOrderNumberCheck(int termsValue, Player player)
        {
            return ((player.playerBase.batterIndex + 1 == termsValue) ? true : false);
        }

        /// <summary>
        /// This compares the current batter's order for a pitcher, with the same one-based shift.
        /// </summary>
        private bool IsSatisfy_VsBattingOrderNumberCheck(int termsValue, Player player)
        {
            if (player.isPitcher)
                return ((gMgr.attackTeam.curBatter.playerBase.batterIndex + 1 == termsValue) ? true : false);
            return false;
        }

        private bool IsSatisfy_BeforePAHit(Player player)
        {
            return false;
        }

        private bool IsSatisfy_BeforePAHomeRun(Player player)
        {
            return false;
        }

        private bool IsSatisfy_BeforeBatterHit(Player player)
        {
            return false;
        }

        private bool IsSatisfy_BeforeBatterHomeRun(Player player)
        {
            return false;
        }

        private bool IsSatisfy_BaseRunner(Player player)
        {
            return ((player.isRunner) ? true : false);
        }

        /// <summary>
        /// Pitchers compare their main position with pitcherPos; everyone else compares it with
        /// batterPos.
        /// </summary>
        private bool IsSatisfy_DefensePosSame(Player player)
        {
            if (player.isPitcher)
                return ((player.playerBase.mainPosition == player.pitcherPos) ? true : false);
            return ((player.playerBase.mainPosition == player.batterPos) ? true : false);
        }

        private bool IsSatisfy_InningStartBatter(Player player)
        {
            return false;
        }

        private bool IsSatisfy_InGameSubBatter(Player player)
        {
            return false;
        }

        private bool IsSatisfy_FirstER(Player player)
        {
            return false;
        }

        /// <summary>
        /// Outside Season mode, or without season info, this is false. Inside Season mode,
        /// PennantRace counts as pennant race.
        /// </summary>
        private bool IsSatisfy_InPennantRace()
        {
            if (dMgr.gameMode == GameMode.Season)
            {
                SeasonModeInfo seaeonInfo = dMgr.GetGameModeInfo<SeasonModeInfo>();
                if (seaeonInfo != null && seaeonInfo.seasonSeries == SeasonSeries.PennantRace)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Inside Season mode, any series other than PennantRace counts as postseason.
        /// </summary>
        private bool IsSatisfy_InPostSeason()
        {
            if (dMgr.gameMode == GameMode.Season)
            {
                SeasonModeInfo seaeonInfo = dMgr.GetGameModeInfo<SeasonModeInfo>();
                if (seaeonInfo != null && seaeonInfo.seasonSeries != SeasonSeries.PennantRace)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This picks the opposing side's pitcher by home or away rather than by defenseTeam, so it
        /// reads the other team's pitcher even while the player's team is batting.
        /// </summary>
        private bool IsSatisfy_VsPitcherYearCheck(int termsValue, Player player)
        {
            if (player.isHomeTeam)
                return ((termsValue == gMgr.awayTeam.pitcher.playerBase.year) ? true : false); 
            return ((termsValue == gMgr.homeTeam.pitcher.playerBase.year) ? true : false); 
        }

        /// <summary>
        /// termsValue is compared with the opponent's team number.
        /// </summary>
        private bool IsSatisfy_VsTeamCheck(int termsValue, Player player)
        {
            if (player.isHomeTeam)
                return ((termsValue == gMgr.awayTeam.teamInfo.teamNo) ? true : false); 
            return ((termsValue == gMgr.homeTeam.teamInfo.teamNo) ? true : false); 
        }

        /// <summary>
        /// The player's own team deck ID is looked up; an unknown deck gives false, and otherwise
        /// the deck's team term must equal termsValue.
        /// </summary>
        private bool IsSatisfy_UseTeamDeckCheck(int termsValue, Player player)
        {
            int teamDeckID;
            if (player.isHomeTeam)
                teamDeckID = gMgr.homeTeam.teamInfo.teamDeckIDs.teamID;
            else
                teamDeckID = gMgr.awayTeam.teamInfo.teamDeckIDs.teamID;
            TeamDeckData teamDeck = TeamDeck.Utility.FindTeamDeck(teamDeckID);
            if (teamDeck != null && teamDeck.deckTerms.team == termsValue)
                return true;
            return false;
        }
    }
}
