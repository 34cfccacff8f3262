/*
 * Runs a baseball match as a text-only simulation, one plate appearance per loop pass, until the
 * game info reports the game is over. Start calls GameStart once, then GameUpdate repeatedly, then
 * GameFinish; each GameUpdate calls BatterCalc, which checks for game end, three outs and
 * substitutions before it resolves either a steal attempt or a pitched at-bat. An at-bat sets the
 * shared simResult field and moves runners through RunnerAdvance and RunnerOut; Recording and
 * GetScore then turn that single result into statistics and runs. The bSteal flag carries across
 * calls so that a turn spent on a steal keeps the same batter at the plate.
 */
using System;
using UnityEngine;

public class MatchSimulator
{
    /// <summary>
    /// Every property below resolves through Match.Instance on each access, so after a
    /// batting-order change, a player swap or an inning change the same property returns the new
    /// team or player.
    /// </summary>
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    /// <summary>
    /// Runner manager used to register the batter as a runner and to close each turn with TurnEnd
    /// and RunEnd.
    /// </summary>
    private AttackAIManager runnerMgr { get { return gameMgr.playerMgr.runnerMgr; } }

    /// <summary>
    /// Attack and defense follow gameMgr, which swaps them in ChangeInning, so code here never
    /// tracks which side is home.
    /// </summary>
    private Match.Team attackTeam { get { return gameMgr.attackTeam; } }
    private Match.Team defenseTeam { get { return gameMgr.defenseTeam; } }

    /// <summary>
    /// The current batter is read from the batting order each time, so it changes as soon as
    /// IncBattingOrder or a pinch-hitter swap runs.
    /// </summary>
    private Match.Player batter { get { return attackTeam.curBatter; } }
    private Match.Player pitcher { get { return defenseTeam.pitcher; } }
    private Match.Player catcher { get { return defenseTeam.catcher; } }

    /// <summary>
    /// Each runner property is null when that base is empty; every branch in this class tests these
    /// nulls to work out the base situation.
    /// </summary>
    private Match.Player runner1B { get { return gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B); } }
    private Match.Player runner2B { get { return gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B); } }
    private Match.Player runner3B { get { return gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B); } }


    /// <summary>
    /// Drives a whole match synchronously: the loop stops on _GAME_END or when GameUpdate returns
    /// false after more than 1000 turns, and GameFinish runs in both cases.
    /// </summary>
    public void Start()
    {
        GameStart();

        // Starts from _NONE so the loop body always runs at least once.
        SimulationTurnResult result = SimulationTurnResult._NONE;
        while (result != SimulationTurnResult._GAME_END)
        {
            // A false return means the turn cap was passed; breaking here still lets GameFinish
            // store stamina and gather the result.
            if (GameUpdate(out result) == false)
            {
                break;
            }
        }

        // Stamina, the game-end record and the result gathering happen exactly once, after the
        // loop.
        GameFinish();
    }

    /// <summary>
    /// Fielders must be initialized before the first BatterCalc, because that turn reads their
    /// stats and handedness.
    /// </summary>
    public void GameStart()
    {
        InitDefender();

        Match.GameRecorder.OnGameStart();
    }

    /// <summary>
    /// Runs one turn and applies its outcome to the match state; results other than inning change,
    /// next batter and score (steal, substitution, game end) leave the batting order as is, so the
    /// next call works on the same batter.
    /// </summary>
    public bool GameUpdate(out SimulationTurnResult result)
    {
        result = BatterCalc();
        switch (result)
        {
            // Three outs were reached on an earlier turn, whose _NEXT_BATTER or _SCORE result
            // already advanced the order, so the next team's order is not advanced here.
            case SimulationTurnResult._INNING_CHANGE:
                gameMgr.RecoveryPitcherStamina();
                Match.GameRecorder.InningPitcherRecord().Reset();
                gameInfo.ChangeInning();
                gameMgr.ChangeInning(gameInfo.inningType, true);

                // Bases are cleared and the new attacking team's batter is initialized after
                // ChangeInning, since the attack team and curBatter both resolve through gameMgr.
                gameMgr.playerMgr.ClearRunner();
                InitBatter();

                // Clearing the flag makes ResetTurn register the new inning's first batter even if
                // the last turn of the previous half was a steal.
                bSteal = false;
                break;

            // A scoring at-bat and a plain one both end the batter's appearance; runs were already
            // added in CalcAITurnEnd.
            case SimulationTurnResult._NEXT_BATTER:
            case SimulationTurnResult._SCORE:
                attackTeam.IncBattingOrder();
                InitBatter();
                break;
        }

        // The recorder is refreshed after every turn, including substitution and steal turns.
        if (gameMgr.gameRecorder != null)
        {
            gameMgr.gameRecorder.ChangeScore();
        }


        // turnCount also counts turns that end in substitutions, inning changes or steals, so the
        // cap is on loop passes, not plate appearances.
        if (turnCount > 1000)
            return false;

        return true;
    }

    /// <summary>
    /// Sets each team's error total once, at game end: the average C_Defense of the eight
    /// non-pitcher fielders is combined with the table minimum and maximum+1 by CalcStatus to give
    /// an upper bound, and a float drawn from minimum to that bound is truncated to an int. For
    /// example, minimum 0 and a bound of 2.5 yield 0, 1 or 2, with 2 drawn only from 2 to 2.5.
    /// Empty fielder slots count at minStatusLimit through GetStat.
    /// </summary>
    private void CalcError()
    {
        // 에러 카운트
        float stat = (GetStat(gameMgr.awayTeam.defender[PlayerPosition.C], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.awayTeam.defender[PlayerPosition.FB], Match.PlayerStatusType.C_Defense) +
                        GetStat(gameMgr.awayTeam.defender[PlayerPosition.SB], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.awayTeam.defender[PlayerPosition.SS], Match.PlayerStatusType.C_Defense) +
                        GetStat(gameMgr.awayTeam.defender[PlayerPosition.TB], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.awayTeam.defender[PlayerPosition.LF], Match.PlayerStatusType.C_Defense) +
                        GetStat(gameMgr.awayTeam.defender[PlayerPosition.CF], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.awayTeam.defender[PlayerPosition.RF], Match.PlayerStatusType.C_Defense)) / 8;
        // The same two table values feed both teams; only the averaged defense stat differs
        // between the away and home blocks.
        float minError = AISimulationDataTBL.GetData(AISimulationDataType.APM_ERROR_COUNT_MIN);
        float maxError = AISimulationDataTBL.GetData(AISimulationDataType.APM_ERROR_COUNT_MAX);

        // One is added to the maximum before mapping because the truncating cast below would
        // otherwise reach the table maximum only on an exact draw.
        maxError = Match.Utility.CalcStatus(minError, maxError + 1, stat);
        // Random.Range with float arguments includes both ends; the int cast truncates toward
        // zero.
        int err_a = (int)UnityEngine.Random.Range(minError, maxError);
        gameInfo.gameScore.awayRecord.SetErrors(err_a);

        // Same calculation for the home defenders, written to the home record.
        stat = (GetStat(gameMgr.homeTeam.defender[PlayerPosition.C], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.homeTeam.defender[PlayerPosition.FB], Match.PlayerStatusType.C_Defense) +
                GetStat(gameMgr.homeTeam.defender[PlayerPosition.SB], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.homeTeam.defender[PlayerPosition.SS], Match.PlayerStatusType.C_Defense) +
                GetStat(gameMgr.homeTeam.defender[PlayerPosition.TB], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.homeTeam.defender[PlayerPosition.LF], Match.PlayerStatusType.C_Defense) +
                GetStat(gameMgr.homeTeam.defender[PlayerPosition.CF], Match.PlayerStatusType.C_Defense) + GetStat(gameMgr.homeTeam.defender[PlayerPosition.RF], Match.PlayerStatusType.C_Defense)) / 8;
        minError = AISimulationDataTBL.GetData(AISimulationDataType.APM_ERROR_COUNT_MIN);
        maxError = AISimulationDataTBL.GetData(AISimulationDataType.APM_ERROR_COUNT_MAX);

        maxError = Match.Utility.CalcStatus(minError, maxError + 1, stat);
        err_a = (int)UnityEngine.Random.Range(minError, maxError);
        gameInfo.gameScore.homeRecord.SetErrors(err_a);
    }

    /// <summary>
    /// Saves both current pitchers' remaining stamina, closes the recorder and hands gameMgr to the
    /// result collector; only the pitcher on the mound at the end is saved here, since relieved
    /// pitchers were saved when they were swapped out.
    /// </summary>
    public void GameFinish()
    {
        // Away first, then home; KeepPitcherStamina skips a null pitcher or a missing game keeper.
        KeepPitcherStamina(gameMgr.awayTeam.teamInfo.teamID, gameMgr.awayTeam.pitcher);
        KeepPitcherStamina(gameMgr.homeTeam.teamInfo.teamID, gameMgr.homeTeam.pitcher);

        // The game-end record is written before the result is gathered from gameMgr.
        Match.GameRecorder.OnGameEnd();
        Match.Instance.dataMgr.gameResult.GatherBy(gameMgr);
    }
    #region Private Field
    /// <summary>
    /// True when the last turn was a steal attempt; ResetTurn then skips re-registering the batter
    /// and BatterCalc tells CalcAITurnEnd not to end the at-bat. Cleared by ResetTurn, by an inning
    /// change and by a successful pinch-hit swap.
    /// </summary>
    private bool bSteal = false;
    /// <summary>
    /// Outcome of the current turn; ProcessPitching or CheckStealBase sets it, and
    /// DecreasePitcherStamina, Recording and GetScore all read it afterwards, so it must stay
    /// unchanged between those calls.
    /// </summary>
    private SimulationResult simResult;
    /// <summary>
    /// Incremented at the start of every BatterCalc and checked in GameUpdate against the cap of
    /// 1000.
    /// </summary>
    private int turnCount = 0;
    #endregion Private Field

    #region Game Start
    /// <summary>
    /// Initializes both teams' fielders with their field role and handedness, defense team first
    /// and attack team second, then refreshes their status. Handedness comes from IsLeftHand with
    /// true, where InitBatter passes false for the same batterHand field.
    /// </summary>
    private void InitDefender()
    {
        //Home Team
        foreach (var i in defenseTeam.defender)
        {
            PlayerPosition pos = i.Key;
            switch (pos)
            {
                // The pitcher case uses continue, so the pitcher is initialized but skips the
                // RefreshStatus call below; every other position falls through to it.
                case PlayerPosition.P: { i.Value.Initialize(E_PLAYER_POSITION.ePP_P, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } continue;
                case PlayerPosition.C: { i.Value.Initialize(E_PLAYER_POSITION.ePP_C, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.FB: { i.Value.Initialize(E_PLAYER_POSITION.ePP_1B, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.SB: { i.Value.Initialize(E_PLAYER_POSITION.ePP_2B, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.TB: { i.Value.Initialize(E_PLAYER_POSITION.ePP_3B, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.SS: { i.Value.Initialize(E_PLAYER_POSITION.ePP_SS, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.LF: { i.Value.Initialize(E_PLAYER_POSITION.ePP_LF, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.CF: { i.Value.Initialize(E_PLAYER_POSITION.ePP_CF, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.RF: { i.Value.Initialize(E_PLAYER_POSITION.ePP_RF, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
            }
            //Home Player 스테이터스 세팅
            if (i.Value != null)
            {
                // Keys not listed in the switch reach this refresh without being initialized.
                i.Value.playerStatus.RefreshStatus();
            }
        }
        //Away Team 
        foreach (var i in attackTeam.defender)
        {
            // Same mapping for the attacking team's fielders, so both sides have roles set before
            // the teams swap at the first inning change.
            switch (i.Key)
            {
                case PlayerPosition.P: { i.Value.Initialize(E_PLAYER_POSITION.ePP_P, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } continue;
                case PlayerPosition.C: { i.Value.Initialize(E_PLAYER_POSITION.ePP_C, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.FB: { i.Value.Initialize(E_PLAYER_POSITION.ePP_1B, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.SB: { i.Value.Initialize(E_PLAYER_POSITION.ePP_2B, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.TB: { i.Value.Initialize(E_PLAYER_POSITION.ePP_3B, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.SS: { i.Value.Initialize(E_PLAYER_POSITION.ePP_SS, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.LF: { i.Value.Initialize(E_PLAYER_POSITION.ePP_LF, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.CF: { i.Value.Initialize(E_PLAYER_POSITION.ePP_CF, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
                case PlayerPosition.RF: { i.Value.Initialize(E_PLAYER_POSITION.ePP_RF, Match.Utility.IsLeftHand(true, i.Value.playerBase.batterHand)); } break;
            }
            //Away Player 스테이터스 세팅
            if (i.Value != null)
            {
                i.Value.playerStatus.RefreshStatus();
            }
        }
    }

    /// <summary>
    /// Gives the current batter the batter role; called on the first turn if needed (from
    /// ResetTurn), after each batting-order advance and after an inning change.
    /// </summary>
    private void InitBatter()
    {
        batter.Initialize(E_PLAYER_POSITION.ePP_BATTER, Match.Utility.IsLeftHand(false, batter.playerBase.batterHand));
    }
    #endregion Game Start


    #region Hit Calc
    /// <summary>
    /// One turn: the three early exits return without resetting turn state or recording anything,
    /// so a substitution turn leaves bSteal and the bases as they were and the next call repeats
    /// the same checks. Otherwise it resets the turn, refreshes stats, resolves a steal or an
    /// at-bat, records it and converts it to a turn result.
    /// </summary>
    private SimulationTurnResult BatterCalc()
    {
        // Counted before the early exits, so end, inning and substitution turns also count toward
        // the cap.
        turnCount++;
        SimulationTurnResult eSRes = SimulationTurnResult._NONE;
        simResult = SimulationResult._NONE;

        #region game End Condition
        // The game-end check comes before the out check, so the match can end on a turn where
        // three outs are also recorded.
        if (gameInfo.IsGameEnd() == true)
        {
            // Errors are rolled only here, once per match, right before _GAME_END is returned.
            CalcError();
            SimulationLog(SimulationTurnResult._GAME_END);
            return SimulationTurnResult._GAME_END;
        }

        // Three outs from the previous turn are handled here, at the start of the next call, so
        // that turn's batter had already been advanced.
        if (gameInfo.outCount >= 3)
        {
            SimulationLog(SimulationTurnResult._INNING_CHANGE);
            return SimulationTurnResult._INNING_CHANGE;
        }

        // Any accepted substitution check ends the turn with _CHANGE_PITCHER, whatever kind of
        // change it was; GameUpdate takes no action for it and the next call tries again.
        if (CheckChangePlayer() == true)
        {
            SimulationLog(SimulationTurnResult._CHANGE_PITCHER);
            return SimulationTurnResult._CHANGE_PITCHER;
        }
        #endregion game End Condition

        // Must run before the stat refresh and the steal check, since it registers the batter as a
        // runner and clears simResult.
        ResetTurn();

        // Batter and pitcher stats are refreshed each turn so that stamina or skill changes apply
        // to this turn's rolls.
        batter.playerStatus.RefreshStatus();
        pitcher.playerStatus.RefreshStatus();

        // Skill casting is refreshed after the stat refresh and before any roll that uses the
        // players.
        gameMgr.skillCasting.RefreshGamePlayers();
        // Steal Base 즉시 결과 결과 내보내는 구조..
        if (CheckStealBase() == true)
        {
            // A steal resolves the whole turn: no pitch is thrown, no stamina is spent and the
            // batter stays at the plate.
            bSteal = true;
        }
        // 정상 타석..
        else
        {
            // ProcessPitching sets simResult and moves runners; DecreasePitcherStamina must come
            // after it because it reads simResult.
            ProcessPitching();

            DecreasePitcherStamina();
        }


        // Recording runs before CalcAITurnEnd calls runnerMgr.TurnEnd and RunEnd, so its runner
        // lookups see the bases as held before those calls.
        Recording();

        // Passing !bSteal means a steal turn returns _STEAL_BASE and never scores or advances the
        // batting order.
        eSRes = CalcAITurnEnd(!bSteal);
        SimulationLog(eSRes);

        return eSRes;
    }


    /// <summary>
    /// Charges the pitcher for the pitches of the at-bat just simulated: a per-pitcher upper bound
    /// comes from the P_Spirit stat and the table limits, and a random count is drawn whose range
    /// depends on the result. For example, with pitchCount 8, a walk draws 4 to 7, a strikeout 3 to
    /// 7, a hit or home run 0 to 6, and an out in play the smaller of two draws from 1 to 7.
    /// </summary>
    private void DecreasePitcherStamina()
    {
        float minPicthCount = AISimulationDataTBL.GetData(AISimulationDataType.APM_PITCHING_COUNT_MIN);
        float maxPicthCount = AISimulationDataTBL.GetData(AISimulationDataType.APM_PITCHING_COUNT_MAX);

        // CalcStatus is given the table maximum first and the minimum second; the +1 is needed
        // because integer Random.Range excludes its upper bound.
        int pitchCount = (int)Match.Utility.CalcStatus(maxPicthCount, minPicthCount, GetStat(pitcher, Match.PlayerStatusType.P_Spirit)) + 1;

        int random = 0;

        // Results not listed, including _NONE, leave random at 0, so no pitches or throw stamina
        // are charged.
        switch (simResult)
        {
            case SimulationResult._BALLS:
            case SimulationResult._BALLS_1POINT:
                {
                    // The walk path also serves hit-by-pitch, because ProcessPitching sends both
                    // through OnBaseOnBallsRunnerAdvance, which sets _BALLS or _BALLS_1POINT.
                    random = UnityEngine.Random.Range(4, pitchCount);

                    //볼넷 개수 증가
                    AddBaseOnBallCount();
                }
                break;
            case SimulationResult._STRIKE_OUT:
                {
                    // A strikeout draws from 3 upward since it takes at least three pitches.
                    random = UnityEngine.Random.Range(3, pitchCount);
                }
                break;
            case SimulationResult._HIT:
            case SimulationResult._HIT_1POINT:
            case SimulationResult._HIT_2POINT:
            case SimulationResult._HIT_2BASE:
            case SimulationResult._HIT_2BASE_1POINT:
            case SimulationResult._HIT_2BASE_2POINT:
            case SimulationResult._HIT_2BASE_3POINT:
            case SimulationResult._HIT_3BASE:
            case SimulationResult._HIT_3BASE_1POINT:
            case SimulationResult._HIT_3BASE_2POINT:
            case SimulationResult._HIT_3BASE_3POINT:
                {
                    // Hits cost a fixed stamina charge of type Hit in addition to the per-pitch
                    // charge below.
                    gameMgr.CalcPitcherStamina(DecreaseStaminaType.Hit, 1);

                    // Subtracting 1 lets a hit draw 0, and a 0 skips the pitch charge entirely
                    // through the check further down.
                    random = UnityEngine.Random.Range(1, pitchCount) - 1;
                }
                break;
            case SimulationResult._HOMERUN_1RUNNER:
            case SimulationResult._HOMERUN_2RUNNER:
            case SimulationResult._HOMERUN_3RUNNER:
            case SimulationResult._HOMERUN_4RUNNER:
                {
                    gameMgr.CalcPitcherStamina(DecreaseStaminaType.Homerun, 1);

                    random = UnityEngine.Random.Range(1, pitchCount) - 1;
                }
                break;

            case SimulationResult._OUTFIELD_F_OUT:
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_OUT:
            case SimulationResult._INFIELD_B_2OUT:
            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
                {
                    // Taking the smaller of two draws favors short counts for balls put in play,
                    // such as 1 or 2 pitches.
                    random = UnityEngine.Random.Range(1, pitchCount);
                    random = Mathf.Min(random, UnityEngine.Random.Range(1, pitchCount));
                }
                break;

            // Steal results charge nothing; BatterCalc does not call this method on steal turns
            // anyway.
            case SimulationResult._STEAL_12BASE:
            case SimulationResult._STEAL_12BASE_FAIL:
            case SimulationResult._STEAL_23BASE:
            case SimulationResult._STEAL_23BASE_FAIL: { }break;
        }

        // Any positive count is added to the pitcher's total and charged as Throw stamina; the
        // release state is reset to Power with zero rate before that charge.
        if (random > 0)
        {
            pitcher.IncPitchCount(random);

            // Release type and rate are set on the shared game info, which CalcPitcherStamina is
            // called right after.
            gameInfo.pitchRelease = Match.PitchRelease.Power;
            gameInfo.releaseRate = 0.0f;

            gameMgr.CalcPitcherStamina(DecreaseStaminaType.Throw, random);
        }
    }

    /// <summary>
    /// Prepares a new turn: unless the previous turn was a steal, the current batter is registered
    /// as the batter-runner and an at-bat is opened in the recorder, initializing the batter first
    /// if it has no attack AI yet.
    /// </summary>
    private void ResetTurn()
    {
        // After a steal the same batter is still up and was already registered, so registering
        // again would open a second at-bat.
        if (bSteal == false)
        {
            if (batter.aiAttack == null)
            {
                InitBatter();
            }

            runnerMgr.SetRunnerPlayer(batter);

            Match.GameRecorder.OnEnterAtBat(batter, pitcher);
        }

        // simResult and bSteal are cleared on every path, so no state from the previous turn
        // reaches this turn's rolls.
        simResult = SimulationResult._NONE;
        bSteal = false;

    }

    #region Steal Base
    /// <summary>
    /// Turns a stat difference into a probability from the table: Ratio places gap between the
    /// default minimum and maximum, and Mathf.Lerp clamps that t to 0..1 before blending the two
    /// named table values. If Ratio gives 0.25 and the table holds 10 and 30, the result is 15; a
    /// gap that Ratio puts outside the range gives exactly one of the table values.
    /// </summary>
    private float LerpByStatGap(AISimulationDataType min, AISimulationDataType max, float gap)
    {
        float t = Match.Utility.Ratio(
            AISimulationDataTBL.GetData(AISimulationDataType.APM_DEFAULT_VALUE_MIN),
            AISimulationDataTBL.GetData(AISimulationDataType.APM_DEFAULT_VALUE_MAX),
            gap
        );
        // Because of the clamp, every probability from this method stays between the two table
        // values for its keys.
        return Mathf.Lerp(AISimulationDataTBL.GetData(min), AISimulationDataTBL.GetData(max), t);
    }

    /// <summary>
    /// Decides whether one runner tries to steal and whether it succeeds, using the catcher's
    /// throwing stat minus the runner's speed for both the try roll and the success roll. Only one
    /// attempt happens per turn and _NONE means nobody ran.
    /// </summary>
    private SimulationResult CalcStealBase()
    {
        // An empty catcher slot gives minStatusLimit through GetStat.
        float catcherThrowStat = GetStat(catcher, Match.PlayerStatusType.C_Throw);
        // The runner on third is checked first; if it does not try, the runner on second is
        // skipped because third is occupied, but the runner on first may still try.
        if (runner3B != null)
        {
            float runnerSpeedStat = GetStat(runner3B, Match.PlayerStatusType.C_Speed);
            float per = LerpByStatGap(AISimulationDataType.APM_STEAL_3BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_3BR_TRY_PER_MAX, catcherThrowStat - runnerSpeedStat);

            if (Match.Utility.CheckRandomPer100(per) == true)
            {
                per = LerpByStatGap(AISimulationDataType.APM_STEAL_3BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_3BR_SUC_PER_MAX, catcherThrowStat - runnerSpeedStat);
                if (Match.Utility.CheckRandomPer100(per))
                {
                    return SimulationResult._STEAL_3HBASE;
                }
                else
                {
                    return SimulationResult._STEAL_3HBASE_FAIL;
                }
            }
        }

        // The runner on second only runs with third open, so a runner is never sent to an occupied
        // base.
        if (runner3B == null && runner2B != null)
        {
            float runnerSpeedStat = GetStat(runner2B, Match.PlayerStatusType.C_Speed);
            float per = LerpByStatGap(AISimulationDataType.APM_STEAL_2BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_2BR_TRY_PER_MAX, catcherThrowStat - runnerSpeedStat);
            if (Match.Utility.CheckRandomPer100(per) == true)
            {
                per = LerpByStatGap(AISimulationDataType.APM_STEAL_2BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_2BR_SUC_PER_MAX, catcherThrowStat - runnerSpeedStat);
                if (Match.Utility.CheckRandomPer100(per))
                {
                    return SimulationResult._STEAL_23BASE;
                }
                else
                {
                    return SimulationResult._STEAL_23BASE_FAIL;
                }
            }
        }

        // The runner on first only runs with second open; this includes first and third, once the
        // runner on third has declined.
        if (runner2B == null && runner1B != null)
        {
            float runnerSpeedStat = GetStat(runner1B, Match.PlayerStatusType.C_Speed);
            float per = LerpByStatGap(AISimulationDataType.APM_STEAL_1BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_1BR_TRY_PER_MAX, catcherThrowStat - runnerSpeedStat);
            if (Match.Utility.CheckRandomPer100(per) == true)
            {
                per = LerpByStatGap(AISimulationDataType.APM_STEAL_1BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_1BR_SUC_PER_MAX, catcherThrowStat - runnerSpeedStat);
                if (Match.Utility.CheckRandomPer100(per))
                {
                    return SimulationResult._STEAL_12BASE;
                }
                else
                {
                    return SimulationResult._STEAL_12BASE_FAIL;
                }
            }
        }

        // No runner, or every eligible runner declined to try.
        return SimulationResult._NONE;
    }
    #endregion Steal Base

    #region Runner Check
    /// <summary>
    /// Maps the base occupancy to a SimulationRunnerInfo value with one member per combination, for
    /// example runners on first and third give _13B_RUNNER.
    /// </summary>
    private SimulationRunnerInfo CheckRunnerCase()
    {
        // Stays _NB_RUNNER when all three bases are empty, since that combination has no branch
        // below.
        SimulationRunnerInfo e_RunnerState = SimulationRunnerInfo._NB_RUNNER;

        bool bRunner1 = runner1B == null ? false : true;
        bool bRunner2 = runner2B == null ? false : true;
        bool bRunner3 = runner3B == null ? false : true;

        if (bRunner1 == true && bRunner2 == false && bRunner3 == false)
        {
            e_RunnerState = SimulationRunnerInfo._1B_RUNNER;
        }
        else if (bRunner1 == false && bRunner2 == true && bRunner3 == false)
        {
            e_RunnerState = SimulationRunnerInfo._2B_RUNNER;
        }
        else if (bRunner1 == false && bRunner2 == false && bRunner3 == true)
        {
            e_RunnerState = SimulationRunnerInfo._3B_RUNNER;
        }
        else if (bRunner1 == true && bRunner2 == true && bRunner3 == false)
        {
            e_RunnerState = SimulationRunnerInfo._12B_RUNNER;
        }
        else if (bRunner1 == true && bRunner2 == false && bRunner3 == true)
        {
            e_RunnerState = SimulationRunnerInfo._13B_RUNNER;
        }
        else if (bRunner1 == false && bRunner2 == true && bRunner3 == true)
        {
            e_RunnerState = SimulationRunnerInfo._23B_RUNNER;
        }
        else if (bRunner1 == true && bRunner2 == true && bRunner3 == true)
        {
            e_RunnerState = SimulationRunnerInfo._AB_RUNNER;
        }

        return e_RunnerState;
    }
    #endregion Runner Check

    #region Turn End
    /// <summary>
    /// Closes the turn in the runner manager and turns simResult into a turn result; runs are added
    /// to the game score only on an at-bat turn, never on a steal turn.
    /// </summary>
    private SimulationTurnResult CalcAITurnEnd(bool bIncBatting)
    {
        // TurnEnd comes before the score read and RunEnd after it; GetScore reads only simResult,
        // so the runner calls do not change its value.
        runnerMgr.TurnEnd();

        SimulationTurnResult eRes = SimulationTurnResult._NONE;
        // Two runs from a double with two runners scoring, for example, make iScore 2, which is
        // added to the score and returns _SCORE.
        int iScore = GetScore();

        // An at-bat with no runs still returns _NEXT_BATTER so GameUpdate advances the order.
        if (bIncBatting == true)
        {
            if (iScore > 0)
            {
                gameInfo.AddScore(iScore);
                eRes = SimulationTurnResult._SCORE;
            }
            else
            {
                eRes = SimulationTurnResult._NEXT_BATTER;
            }
        }
        else
        {
            // A steal, even one that sends a runner home, adds no score here because bIncBatting
            // is false.
            eRes = SimulationTurnResult._STEAL_BASE;
        }

        // The runner manager's run phase is closed on both paths before returning.
        runnerMgr.RunEnd();
        return eRes;
    }
    #endregion Turn End
    #endregion Hit Calc

    #region Change Player
    /// <summary>
    /// Runs the AI's four substitution checks in order, pitcher, pinch hitter, pinch runner and
    /// defender, and applies each one it returns. Returns true when any check returned an index,
    /// even if the team then refused the swap, so BatterCalc gives up the turn and runs the checks
    /// again on the next call.
    /// </summary>
    private bool CheckChangePlayer()
    {
        Match.Player beChangedPlayer = null;
        Match.Player changePlayer = null;

        /* 투수 교체 */
        int iPitcherPlayerIndex = -1;
        // All-star games use a separate pitcher rule; either call returns -1 for no change or an
        // index into defenseTeam.pitchers.
        if (gameMgr.isAllStar)
            iPitcherPlayerIndex = gameMgr.aiPlayerFunc.CheckPitcherChange_AllStar();
        else
            iPitcherPlayerIndex = gameMgr.aiPlayerFunc.CheckPitcherChange();

        // The outgoing pitcher is saved before the swap because defenseTeam.pitcher resolves to
        // the replacement afterwards.
        if (iPitcherPlayerIndex != -1)
        {
            Match.Player tempPitcher = defenseTeam.pitcher;

            beChangedPlayer = defenseTeam.pitcher;
            changePlayer = defenseTeam.pitchers[iPitcherPlayerIndex];

            // Stamina is kept only when the swap succeeds, so a refused swap does not store the
            // current pitcher's stamina.
            if (defenseTeam.ChangePlayer(beChangedPlayer.playerID, changePlayer.playerID))
            {
                KeepPitcherStamina(defenseTeam.teamInfo.teamID, tempPitcher);
            }
        }


        /* 대타 */
        int iBatterPlayerIndex = gameMgr.aiPlayerFunc.CheckBatterChange();
        // The index points into attackTeam.batters; the replaced player is the current batter.
        if (iBatterPlayerIndex != -1)
        {
            beChangedPlayer = attackTeam.curBatter;
            changePlayer = attackTeam.batters[iBatterPlayerIndex];

            if (attackTeam.ChangePlayer(beChangedPlayer.playerID, changePlayer.playerID))
            {
                Match.GameRecorder.OnSituation(Match.GameSituationType.CHANGE_OUT, beChangedPlayer);
                Match.GameRecorder.OnSituation(Match.GameSituationType.CHANGE_IN, changePlayer);
                // The new batter has not been registered yet, so ResetTurn must register it.
                bSteal = false;
            }
        }


        /* 대주자 */
        Match.Player aiCheckRunner = null;
        // The AI returns both the runner to replace and the index of the replacement in
        // attackTeam.batters; both must be valid before anything changes.
        int curBatterIdx = gameMgr.aiPlayerFunc.CheckRunnerChange(out aiCheckRunner);
        if (curBatterIdx != -1 && aiCheckRunner != null)
        {
            beChangedPlayer = aiCheckRunner;
            changePlayer = attackTeam.batters[curBatterIdx];

            if (attackTeam.ChangePlayer(beChangedPlayer.playerID, changePlayer.playerID))
            {
                Match.GameRecorder.OnSituation(Match.GameSituationType.CHANGE_OUT, beChangedPlayer);
                Match.GameRecorder.OnSituation(Match.GameSituationType.CHANGE_IN, changePlayer);
            }

        }


        /* 수비수 교체 */
        PlayerPosition changeDefenderPos = PlayerPosition.Max;
        // PlayerPosition.Max marks no position; the replacement fielder is taken from
        // defenseTeam.batters at the returned index.
        int curDefenderIdx = gameMgr.aiPlayerFunc.CheckDefenderChange(out changeDefenderPos);
        if (curDefenderIdx != -1 && changeDefenderPos != PlayerPosition.Max)
        {
            beChangedPlayer = defenseTeam.defender[changeDefenderPos];
            changePlayer = defenseTeam.batters[curDefenderIdx];

            if (defenseTeam.ChangePlayer(beChangedPlayer.playerID, changePlayer.playerID))
            {
            }
        }

        // Based on the AI's answers rather than on successful swaps, so four -1 results are the
        // only way a turn goes ahead without a substitution return.
        if (iPitcherPlayerIndex != -1 || iBatterPlayerIndex != -1 || curBatterIdx != -1 || curDefenderIdx != -1)
        {
            return true;
        }

        return false;
    }
    #endregion Change Player

    #region Calc Utility
    /// <summary>
    /// Reads one stat, returning minStatusLimit when the player or its status is missing, so empty
    /// fielder slots and empty bases count as the weakest value instead of throwing.
    /// </summary>
    private float GetStat(Match.Player player, Match.PlayerStatusType type)
    {
        // Callers pass runner and defender lookups that can be null, and they rely on this
        // fallback.
        if (player == null || player.playerStatus == null)
        {
            return Singleton<GameGlobal>.Inst.minStatusLimit;
        }

        return player.playerStatus.GetStatus(type);
    }
    #endregion Calc Utility

    #region Pitching
    /// <summary>
    /// Rolls a double play: the speed-versus-infield gap becomes a chance from the APM_OUT_InD
    /// table keys, and the roll decides.
    /// </summary>
    private bool IsGDP(float statValue)
    {
        float per_P = LerpByStatGap(AISimulationDataType.APM_OUT_InD_PER_MIN, AISimulationDataType.APM_OUT_InD_PER_MAX, statValue);
        if (Match.Utility.CheckRandomPer100(per_P))
        {
            return true;
        }

        return false;
    }

    #region Process
    /// <summary>
    /// Resolves one pitched at-bat into simResult and runner moves by stepping through a shared
    /// draw from 0 to 100: out chance first, then walk, then hit-by-pitch, each later chance
    /// compared with what is left after subtracting the earlier ones. If all three miss, a fresh
    /// draw picks home run, double or triple, and anything left over is a single, so every at-bat
    /// ends as an out, a walk or a hit.
    /// </summary>
    private void ProcessPitching()
    {
        // Example: with an out chance of 60 and a draw of 70, the out misses and 10 is left; a
        // walk chance of 8 misses and 2 is left; a hit-by-pitch chance of 3 then succeeds.
        float rndVal = UnityEngine.Random.Range(0.0f, 100.0f);

        // 상대 투수에 따른 타자 스탯 차등 적용..
        float meAvg = GetStat(batter, pitcher.isLeftHand ? Match.PlayerStatusType.B_ContactL : Match.PlayerStatusType.B_ContactR);
        // Batter stats and the pitcher's pitch averages used in the weighted gaps below; the
        // contact stat above is chosen by the pitcher's throwing hand.
        float powerV = GetStat(batter, Match.PlayerStatusType.B_Power);
        float eyeV = GetStat(batter, Match.PlayerStatusType.B_BattingEye);
        float speedV = GetStat(batter, Match.PlayerStatusType.C_Speed);

        // Pitcher values come directly from playerStatus, without the GetStat null fallback used
        // for everyone else.
        float controlV = pitcher.playerStatus.GetPitchControlAVG();
        float SpeedA = pitcher.playerStatus.GetPitchSpeedAVG();
        float moveV = pitcher.playerStatus.GetPitchMoveAVG();
        float pwerV = pitcher.playerStatus.GetPitchPowerAVG();

        // Average throwing of shortstop, second and third, and of the three outfielders; these
        // feed the runner try and success rolls.
        float infidStat = (GetStat(defenseTeam.defender[PlayerPosition.SS], Match.PlayerStatusType.C_Throw) + GetStat(defenseTeam.defender[PlayerPosition.SB], Match.PlayerStatusType.C_Throw) + GetStat(defenseTeam.defender[PlayerPosition.TB], Match.PlayerStatusType.C_Throw)) / 3;
        float outFStat = (GetStat(defenseTeam.defender[PlayerPosition.LF], Match.PlayerStatusType.C_Throw) + GetStat(defenseTeam.defender[PlayerPosition.CF], Match.PlayerStatusType.C_Throw) + GetStat(defenseTeam.defender[PlayerPosition.RF], Match.PlayerStatusType.C_Throw)) / 3;

        // Sum of five infield defense values, which is averaged only after the eight-player
        // average is taken.
        float infiF_DefenseStat = GetStat(defenseTeam.defender[PlayerPosition.C], Match.PlayerStatusType.C_Defense)
                             + GetStat(defenseTeam.defender[PlayerPosition.FB], Match.PlayerStatusType.C_Defense)
                             + GetStat(defenseTeam.defender[PlayerPosition.SB], Match.PlayerStatusType.C_Defense)
                             + GetStat(defenseTeam.defender[PlayerPosition.SS], Match.PlayerStatusType.C_Defense)
                             + GetStat(defenseTeam.defender[PlayerPosition.TB], Match.PlayerStatusType.C_Defense);
        float outFDefenseStat = GetStat(defenseTeam.defender[PlayerPosition.LF], Match.PlayerStatusType.C_Defense)
                             + GetStat(defenseTeam.defender[PlayerPosition.CF], Match.PlayerStatusType.C_Defense)
                             + GetStat(defenseTeam.defender[PlayerPosition.RF], Match.PlayerStatusType.C_Defense);

        // The eight-player average must use the raw sums, so it is computed before both sums are
        // divided into their own averages.
        float defendStat = (infiF_DefenseStat + outFDefenseStat) / 8;
        infiF_DefenseStat /= 5;
        outFDefenseStat /= 3;


        // The out chance uses batter contact, eye and speed weighted 0.6, 0.3 and 0.1 against
        // pitcher control, speed and movement with the same weights.
        float per_2 = LerpByStatGap(AISimulationDataType.APM_OUT_PER_MIN, AISimulationDataType.APM_OUT_PER_MAX, meAvg * 0.6f + eyeV * 0.3f + speedV * 0.1f - (controlV * 0.6f + SpeedA * 0.3f + moveV * 0.1f));

        // Out Case
        if (rndVal < per_2)
        {
            // A separate draw splits an out into strikeout, infield out or fly out in that order,
            // the infield chance being compared with what is left after the strikeout chance.
            float ack_Pitching_I_O = UnityEngine.Random.Range(0.0f, 100.0f);
            float per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_K_PER_MIN, AISimulationDataType.APM_OUT_K_PER_MAX, meAvg * 0.3f + eyeV * 0.7f - (controlV * 0.3f + moveV * 0.7f));
            if (ack_Pitching_I_O < per_3)
            {
                RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
                simResult = SimulationResult._STRIKE_OUT;
                return;
            }

            // Example: a draw of 50 with a strikeout chance of 20 leaves 30, which becomes an
            // infield out if the infield chance is above 30 and a fly out otherwise.
            ack_Pitching_I_O -= per_3;
            per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_I_PER_MIN, AISimulationDataType.APM_OUT_I_PER_MAX, meAvg * 0.3f + powerV * 0.7f - (controlV * 0.3f + pwerV * 0.7f));
            if (ack_Pitching_I_O < per_3)
            {
                simResult = SimulationResult._INFIELD_B_OUT;
            }
            else
            {
                simResult = SimulationResult._OUTFIELD_F_OUT;
            }

            // With two outs already, the batter's out ends the half inning, so no runner tries to
            // move.
            if (gameInfo.outCount >= 2)
            {
                RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
                return;
            }

            // From here at most one out was recorded before this play, so a double play cannot
            // pass three outs except where the out count is checked.
            if (simResult == SimulationResult._INFIELD_B_OUT)
            {
                // With the bases loaded the force at home is tried first (runner from third out,
                // others move up), then a double play through first (batter and runner from first
                // out); if neither happens all runners move up and the runner from third scores.
                if (runner3B != null && runner2B != null && runner1B != null)
                {
                    // The gap is the runner's speed weighted 0.6 plus the batter's speed weighted
                    // 0.4, minus the infield throwing average.
                    if (IsGDP(GetStat(runner3B, Match.PlayerStatusType.C_Speed) * 0.6f + GetStat(batter, Match.PlayerStatusType.C_Speed) * 0.4f - infidStat))
                    {
                        RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                        RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_3B);

                        simResult = SimulationResult._INFIELD_B_2OUT;
                        return;
                    }
                    else if (IsGDP(GetStat(runner1B, Match.PlayerStatusType.C_Speed) * 0.6f + GetStat(batter, Match.PlayerStatusType.C_Speed) * 0.4f - infidStat))
                    {
                        // The batter and the runner from first are both out; starting with one out
                        // this makes three outs and ends the play before any run is recorded.
                        RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
                        RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                        // Starting with no outs, two outs are recorded and the runners from second
                        // and third move up, so the run scores with the double play.
                        if (gameInfo.outCount >= 3)
                        {
                            simResult = SimulationResult._INFIELD_B_2OUT;
                            return;
                        }
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                        simResult = SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT;
                        return;
                    }
                    else
                    {
                        // No double play: every runner moves up one base and the batter's out
                        // comes at the end of the out case.
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                        simResult = SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT;
                    }
                }
                else if (runner2B != null && runner1B != null)
                {
                    // Runners on first and second: the lead runner can be forced at third, or the
                    // runner from first at second; otherwise both move up and only the batter is
                    // out.
                    if (IsGDP(GetStat(runner2B, Match.PlayerStatusType.C_Speed) * 0.6f + GetStat(batter, Match.PlayerStatusType.C_Speed) * 0.4f - infidStat))
                    {
                        RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                        RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);

                        simResult = SimulationResult._INFIELD_B_2OUT;
                        return;
                    }
                    else if (IsGDP(GetStat(runner1B, Match.PlayerStatusType.C_Speed) * 0.6f + GetStat(batter, Match.PlayerStatusType.C_Speed) * 0.4f - infidStat))
                    {
                        // The runner from first is out and the runner from second still reaches
                        // third.
                        RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
                        RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                        simResult = SimulationResult._INFIELD_B_2OUT;
                        return;
                    }
                    else
                    {
                        // The result stays _INFIELD_B_OUT and the batter's out is added at the end
                        // of the out case.
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                    }
                }
                else if (runner1B != null)
                {
                    // Runner on first only: either a double play on runner and batter, or the
                    // runner reaches second on the out.
                    if (IsGDP(GetStat(runner1B, Match.PlayerStatusType.C_Speed) * 0.6f + GetStat(batter, Match.PlayerStatusType.C_Speed) * 0.4f - infidStat)) // 병살 타
                    {
                        RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                        simResult = SimulationResult._INFIELD_B_2OUT;

                        // RunnerOut has just raised the out count, so it is at least 1 here and
                        // this branch always records the batter's out and returns.
                        if (gameInfo.outCount >= 1)
                        {
                            RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
                            return;
                        }
                    }
                    else
                    {
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                    }
                }

                // A runner on third without a full force behind it may try to score on the ground
                // ball, with both rolls based on infield throwing minus that runner's speed.
                if (runner3B != null)
                {
                    // With runners on both first and second as well, this is skipped and the
                    // bases-loaded branch above has already decided the play.
                    if (runner2B == null || runner1B == null)
                    {
                        per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MAX, infidStat - GetStat(runner3B, Match.PlayerStatusType.C_Speed));
                        if (Match.Utility.CheckRandomPer100(per_3) == true)
                        {
                            per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MAX, infidStat - GetStat(runner3B, Match.PlayerStatusType.C_Speed));

                            // An earlier _INFIELD_B_2OUT result also sends the runner home without
                            // the success roll, and the scoring result keeps the double-play form.
                            if (simResult == SimulationResult._INFIELD_B_2OUT || Match.Utility.CheckRandomPer100(per_3))
                            {
                                RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                                if (simResult == SimulationResult._INFIELD_B_2OUT)
                                {
                                    simResult = SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT;
                                }
                                else
                                {
                                    simResult = SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT;
                                }
                            }
                            else
                            {
                                // The runner is thrown out instead of the batter: the batter
                                // reaches first, the runner from second (if any) takes third, and
                                // the early return skips the batter's out below.
                                RunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 1);
                                RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_3B);
                                if (runner2B != null)
                                {
                                    RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                                }
                                return;
                            }
                        }
                    }
                }

                // A runner on second with first open may try for third on the ground ball, using
                // the same try and success keys as the runner on third.
                if (runner2B != null && runner1B == null)
                {
                    per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MAX, infidStat - GetStat(runner2B, Match.PlayerStatusType.C_Speed));
                    if (Match.Utility.CheckRandomPer100(per_3) == true)
                    {
                        per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MAX, infidStat - GetStat(runner2B, Match.PlayerStatusType.C_Speed));
                        if (Match.Utility.CheckRandomPer100(per_3))
                        {
                            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                        }
                        else
                        {
                            // Failed advance: the batter is safe at first and the runner is out,
                            // so the batter's out at the end is skipped.
                            RunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 1);
                            RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);
                            return;
                        }
                    }
                }
            }
            else if (simResult == SimulationResult._OUTFIELD_F_OUT)
            {
                // On a fly out the runner on third tags up first; the runner on second only tries
                // when third is empty.
                if (runner3B != null)
                {
                    // Home attempts use the APM_OUT_O_HOME keys and the outfield throwing average
                    // minus the runner's speed; a failed attempt records the runner's out before
                    // the batter's.
                    per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_O_HOME_TRY_PER_MIN, AISimulationDataType.APM_OUT_O_HOME_TRY_PER_MAX, outFStat - GetStat(runner3B, Match.PlayerStatusType.C_Speed));
                    if (Match.Utility.CheckRandomPer100(per_3) == true)
                    {
                        per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_O_HOME_SUC_PER_MIN, AISimulationDataType.APM_OUT_O_HOME_SUC_PER_MAX, outFStat - GetStat(runner3B, Match.PlayerStatusType.C_Speed));
                        if (Match.Utility.CheckRandomPer100(per_3))
                        {
                            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                            simResult = SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT;
                        }
                        else
                        {
                            RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_3B);
                            simResult = SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT;
                        }
                    }


                }
                else if (runner2B != null)
                {
                    // Advances from second to third use the APM_OUT_O_RUN keys with the same
                    // outfield-throw minus speed gap.
                    per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_O_RUN_TRY_PER_MIN, AISimulationDataType.APM_OUT_O_RUN_TRY_PER_MAX, outFStat - GetStat(runner2B, Match.PlayerStatusType.C_Speed));
                    if (Match.Utility.CheckRandomPer100(per_3) == true)
                    {
                        per_3 = LerpByStatGap(AISimulationDataType.APM_OUT_O_RUN_SUC_PER_MIN, AISimulationDataType.APM_OUT_O_RUN_SUC_PER_MAX, outFStat - GetStat(runner2B, Match.PlayerStatusType.C_Speed));
                        if (Match.Utility.CheckRandomPer100(per_3))
                        {
                            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                            simResult = SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE;
                        }
                        else
                        {
                            RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);
                            simResult = SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT;
                        }
                    }

                }
            }


            // The batter's out is counted after any runner outs; all out paths that do not return
            // earlier end here.
            RunnerOut(E_PLAYER_POSITION.ePP_BATTER);
            return;
        }

        // Not an out, so the leftover value moves on to the walk check.
        rndVal -= per_2;
        // The walk chance comes from pitcher control minus batter eye.
        per_2 = LerpByStatGap(AISimulationDataType.APM_BB_PER_MIN, AISimulationDataType.APM_BB_PER_MAX, controlV - eyeV);
        // BB 4 구 Case
        if (rndVal < per_2)
        {
            OnBaseOnBallsRunnerAdvance();
            return;
        }


        rndVal -= per_2;
        // HB Case
        {
            // The hit-by-pitch chance is taken straight from CalcStatus on control, with the table
            // maximum passed first; it ends the same way as a walk.
            float val = AISimulationDataTBL.GetData(AISimulationDataType.APM_HB_PER_MIN);
            float maxVal = AISimulationDataTBL.GetData(AISimulationDataType.APM_HB_PER_MAX);
            // Pitcher control is the only stat used here; batter stats do not change it.
            per_2 = Match.Utility.CalcStatus(maxVal, val, controlV);

            if (rndVal < per_2)
            {
                OnBaseOnBallsRunnerAdvance();
                return;
            }
        }

        // The hit type uses a fresh draw, independent of the leftover value from the out, walk and
        // hit-by-pitch checks.
        float hitAttack = UnityEngine.Random.Range(0.0f, 100.0f);
        // HR Case
        per_2 = LerpByStatGap(AISimulationDataType.APM_HIT_HR_PER_MIN, AISimulationDataType.APM_HIT_HR_PER_MAX, moveV * 0.2f + pwerV * 0.8f - (powerV * 0.9f + eyeV * 0.1f));
        // Home run chance from pitcher movement and power (0.2 and 0.8) minus batter power and eye
        // (0.9 and 0.1).
        if (hitAttack < per_2)
        {
            OnHomeRunRunnerAdvance();
            return;
        }

        // Each further hit type is compared with what is left after subtracting the earlier
        // chances, so the chances stack within the draw from 0 to 100.
        hitAttack -= per_2;
        // The double chance weighs pitcher control, speed and power against batter contact, power
        // and speed; the contact and defense values are passed on for the lead runner's extra-base
        // rolls.
        per_2 = LerpByStatGap(AISimulationDataType.APM_HIT_2B_PER_MIN, AISimulationDataType.APM_HIT_2B_PER_MAX, controlV * 0.3f + SpeedA * 0.4f + pwerV * 0.3f - (meAvg * 0.3f + powerV * 0.3f + speedV * 0.4f));
        if (hitAttack < per_2)
        {
            OnDoubleHitRunnerAdvance(meAvg, outFStat, infiF_DefenseStat);
            return;
        }

        // Triples compare fielding (eight-player defense 0.2, outfield throwing 0.8) with batter
        // contact and speed; a triple needs no extra parameters since all runners score.
        hitAttack -= per_2;
        // The triple chance uses the eight-player defense average computed before the infield and
        // outfield sums were divided.
        per_2 = LerpByStatGap(AISimulationDataType.APM_HIT_3B_PER_MIN, AISimulationDataType.APM_HIT_3B_PER_MAX, defendStat * 0.2f + outFStat * 0.8f - (meAvg * 0.2f + speedV * 0.8f));
        if (hitAttack < per_2)
        {
            OnTripleHitRunnerAdvance();
            return;
        }

        // Whatever is left of the draw after the home run, double and triple chances becomes a
        // single.
        OnSingleHitRunnerAdvance(meAvg, outFStat, infiF_DefenseStat);
        return;
    }
    #endregion Process

    #region Calc Steal
    /// <summary>
    /// Runs the steal decision and applies its runner move, returning false only when nobody ran,
    /// so BatterCalc goes on to a pitched at-bat.
    /// </summary>
    private bool CheckStealBase()
    {
        // simResult holds the steal result so Recording and GetScore read it like any other
        // result.
        simResult = CalcStealBase();
        switch (simResult)
        {
            case SimulationResult._STEAL_23BASE:
                RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
                break;
            case SimulationResult._STEAL_23BASE_FAIL:
                RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);
                break;
            case SimulationResult._STEAL_12BASE:
                RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                break;
            case SimulationResult._STEAL_12BASE_FAIL:
                RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);
                break;
            // Only _NONE returns false; every other result, including ones with no case here,
            // counts as a steal turn.
            case SimulationResult._NONE:
                return false;
        }
        return true;
    } 
    #endregion Calc Steal



    private void AddBaseOnBallCount(int count = 1)
    {
    } 
    #endregion Pitching

    #region Keep Stamina
    /// <summary>
    /// Stores the pitcher's remaining stamina, truncated to int, with the game keeper under team
    /// and player IDs; it does nothing without a pitcher or a keeper. Used for a relieved pitcher
    /// at the swap and for both current pitchers at game end.
    /// </summary>
    private void KeepPitcherStamina(int teamID, Match.Player pitcher)
    {
        // gameKeeper may be null, in which case nothing is stored.
        if (pitcher != null && gameMgr.gameKeeper != null)
        {
            gameMgr.gameKeeper.AddPitcherStamina(teamID, pitcher.playerID, (int)pitcher.StaminaValue);
        }
    }

    #endregion Keep Stamina

    #region Runner Calc

    #region Base Runner Advance Case
    /// <summary>
    /// Moves runners on a single: the runner on third always scores, the runner on second may try
    /// for home, and the runner on first may try for third, each with a try roll and a success roll
    /// that weigh the batter's contact and the runner's speed against outfield throwing and infield
    /// defense. A runner thrown out adds an out and an OOB situation record.
    /// </summary>
    private void OnSingleHitRunnerAdvance(float contect, float outF_ThrowStat, float inF_DefenseStat) // 단타
    {
        // Set when a runner tries for an extra base; the runner on first may only try when the
        // runner ahead also tried or second was empty, so the runner on first cannot catch up to a
        // runner held at third.
        bool bOppositRunnerAdvance = false;
        int runs = 0;


        // 3
        if (runner3B != null)
        {
            // Counted in runs, which picks the result: 0, 1 or 2 runs map to _HIT, _HIT_1POINT or
            // _HIT_2POINT.
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            runs++;
        }

        // 2
        if (runner2B != null)
        {
            // Try weights are 0.4 contact and 0.6 runner speed against 0.6 outfield throwing and
            // 0.4 infield defense; the success roll below shifts them to 0.2 and 0.8.
            float per_T = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MAX, contect * 0.4f + GetStat(runner2B, Match.PlayerStatusType.C_Speed) * 0.6f - (outF_ThrowStat * 0.6f + inF_DefenseStat * 0.4f));
            if (Match.Utility.CheckRandomPer100(per_T))
            {
                // The flag is set on the try, before the success roll, so a runner thrown out at
                // home still lets the runner on first try for third.
                bOppositRunnerAdvance = true;
                float per_S = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MAX, contect * 0.2f + GetStat(runner2B, Match.PlayerStatusType.C_Speed) * 0.8f - (outF_ThrowStat * 0.8f + inF_DefenseStat * 0.2f));

                // 홈 도착.. 
                if (Match.Utility.CheckRandomPer100(per_S))
                {
                    // A runner from second who reaches home adds a run, taking the result to
                    // _HIT_2POINT when the runner from third scored too.
                    RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
                    runs++;
                }
                else  // 홈에서 아웃
                {
                    // The out counts toward the inning total, and the check below stops the runner
                    // on first from trying for third once that total is three.
                    RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B);

                    OnSituation(Match.GameSituationType.OOB, runner2B);   // 주루사 기록
                }
            }
            else
            {
                RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);
            }
        }

        // The runner on first always moves at least to second, since the batter takes first.
        if (runner1B != null)
        {
            // out일때 추가출루 발생안하도록
            if(gameInfo.outCount < 3)
            {
                // 1
                if (bOppositRunnerAdvance || runner2B == null)
                {
                    // Same weights as the runner on second's attempt, applied to the runner on
                    // first's speed.
                    float per_T2 = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MAX, contect * 0.4f + GetStat(runner1B, Match.PlayerStatusType.C_Speed) * 0.6f - (outF_ThrowStat * 0.6f + inF_DefenseStat * 0.4f));
                    if (Match.Utility.CheckRandomPer100(per_T2))
                    {
                        bOppositRunnerAdvance = true;
                        float per_S = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MAX, contect * 0.2f + GetStat(runner1B, Match.PlayerStatusType.C_Speed) * 0.8f - (outF_ThrowStat * 0.8f + inF_DefenseStat * 0.2f));

                        // 3루 도착.. 
                        if (Match.Utility.CheckRandomPer100(per_S))
                        {
                            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 3);
                        }
                        else // 3 루에서 아웃
                        {
                            RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);

                            OnSituation(Match.GameSituationType.OOB, runner1B);   // 주루사 기록
                        }
                    }
                    else
                    {
                        // The try roll failed, so the runner stops at second.
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                    }
                }
                else
                {
                    // The runner ahead held at third, so the runner on first only moves up one
                    // base.
                    RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
                }
            }
            else
            {
                // With three outs already recorded on this play, the runner only moves up to
                // second.
                RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
            }
        }

        // batter
        RunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 1);

        // runs can only be 0, 1 or 2 here, as only the runners from third and second can score.
        switch (runs)
        {
            case 0: simResult = SimulationResult._HIT; break;
            case 1: simResult = SimulationResult._HIT_1POINT; break;
            case 2: simResult = SimulationResult._HIT_2POINT; break;
        }
    }

    /// <summary>
    /// Moves runners on a double: runners on second and third always score, the runner on first may
    /// try for home with the same try and success weights as on a single, and the batter goes to
    /// second. Runs 0 to 3 select the _HIT_2BASE result.
    /// </summary>
    private void OnDoubleHitRunnerAdvance(float contect, float outF_ThrowStat, float inF_DefenseStat)    // 2루타
    {
        int runs = 0;
        // 3
        if (runner3B != null)
        {
            // Each runner who reaches home adds one to runs; for example, runners on second and
            // third plus a runner from first who makes it home give 3 and _HIT_2BASE_3POINT.
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            runs++;
        }

        // 2
        if (runner2B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
            runs++;
        }

        // 1
        if (runner1B != null)
        {
            // 1
            {
                // A failed try roll leaves the runner on third; a failed success roll puts the
                // runner out at home and records OOB.
                float per_T2 = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MAX, contect * 0.4f + GetStat(runner1B, Match.PlayerStatusType.C_Speed) * 0.6f - (outF_ThrowStat * 0.6f + inF_DefenseStat * 0.4f));
                if (Match.Utility.CheckRandomPer100(per_T2))
                {
                    float per_S = LerpByStatGap(AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MAX, contect * 0.2f + GetStat(runner1B, Match.PlayerStatusType.C_Speed) * 0.8f - (outF_ThrowStat * 0.8f + inF_DefenseStat * 0.2f));

                    // 홈 도착.. 
                    if (Match.Utility.CheckRandomPer100(per_S))
                    {
                        RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 4);
                        runs++;
                    }
                    else  // 홈에서 아웃
                    {
                        RunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B);

                        OnSituation(Match.GameSituationType.OOB, runner1B);   // 주루사 기록
                    }
                }
                else
                {
                    // Runner on first holds at third.
                    RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 3);
                }
            }
        }

        //batter
        RunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 2);

        // runs is at most 3, so each possible count has a result.
        switch (runs)
        {
            case 0: simResult = SimulationResult._HIT_2BASE; break;
            case 1: simResult = SimulationResult._HIT_2BASE_1POINT; break;
            case 2: simResult = SimulationResult._HIT_2BASE_2POINT; break;
            case 3: simResult = SimulationResult._HIT_2BASE_3POINT; break;
        }
    }

    /// <summary>
    /// Moves runners on a triple: every runner scores and the batter stops at third, so runs equals
    /// the number of runners on base, 0 to 3.
    /// </summary>
    private void OnTripleHitRunnerAdvance() // 3루타
    {
        int runs = 0;

        // 3
        if (runner3B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            runs++;
        }

        // 2
        if (runner2B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
            runs++;
        }

        // 1
        if (runner1B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 4);
            runs++;
        }

        // The batter is moved after all runners, which by then have been sent home.
        RunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 3);

        switch (runs)
        {
            case 0: simResult = SimulationResult._HIT_3BASE; break;
            case 1: simResult = SimulationResult._HIT_3BASE_1POINT; break;
            case 2: simResult = SimulationResult._HIT_3BASE_2POINT; break;
            case 3: simResult = SimulationResult._HIT_3BASE_3POINT; break;
        }
    }

    /// <summary>
    /// Moves everyone home on a home run; runs counts the runners plus the batter, so it is 1 to 4
    /// and always matches one of the four _HOMERUN results.
    /// </summary>
    private void OnHomeRunRunnerAdvance()   // 홈런
    {
        int runs = 0;

        // 3
        if (runner3B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
            runs++;
        }

        // 2
        if (runner2B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 4);
            runs++;
        }

        // 1
        if (runner1B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 4);
            runs++;
        }

        // The batter is always counted, so runs is never 0.
        RunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 4);
        runs++;

        // Example: runners on first and third give runs 3 and _HOMERUN_3RUNNER.
        switch (runs)
        {
            case 1: simResult = SimulationResult._HOMERUN_1RUNNER; break;
            case 2: simResult = SimulationResult._HOMERUN_2RUNNER; break;
            case 3: simResult = SimulationResult._HOMERUN_3RUNNER; break;
            case 4: simResult = SimulationResult._HOMERUN_4RUNNER; break;
        }
    }

    /// <summary>
    /// Applies a walk or hit-by-pitch: the batter takes first and runners move up only when forced,
    /// each one only if every base behind it is occupied, so a run scores only with the bases
    /// loaded.
    /// </summary>
    private void OnBaseOnBallsRunnerAdvance()   // BB 진루
    {
        // The result starts as a plain walk and becomes _BALLS_1POINT only when the runner on
        // third is forced home.
        simResult = SimulationResult._BALLS;
        // batter
        RunnerAdvance(E_PLAYER_POSITION.ePP_BATTER, 1);
        // A runner on second or third without a runner on first stays put, since nothing forces
        // it.
        if (runner1B != null)
        {
            RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_1B, 2);
            // The runner on second is forced only when first is also occupied, which the nesting
            // guarantees.
            if (runner2B != null)
            {
                RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_2B, 3);

                if (runner3B != null)
                {
                    RunnerAdvance(E_PLAYER_POSITION.ePP_RUNNER_3B, 4);
                    // Bases loaded: four forced moves and one run.
                    simResult = SimulationResult._BALLS_1POINT;
                }
            }
        }
    }
    #endregion Base Runner Advance Case   
    #endregion Runner Calc   
    #region Logging
    /// <summary>
    /// Every return path of BatterCalc passes its turn result here; the method returns early when
    /// neither team is the player's.
    /// </summary>
    private void SimulationLog(SimulationTurnResult eTurn)
    {
        if (attackTeam.isMyTeam == false && defenseTeam.isMyTeam == false)
        {
            return;
        }
    }

    /// <summary>
    /// Logs the current result as a warning with the batter's name, then the base occupants through
    /// RunnerLog; results with no case log an empty label.
    /// </summary>
    private void SimResultLog()
    {
        string str = string.Empty;
        switch (simResult)
        {
            #region Case
            case SimulationResult._BALLS: { str = "볼넷"; }
                break;

            case SimulationResult._BALLS_1POINT: { str = "볼넷 밀어내기 1타점"; }
                break;

            case SimulationResult._STRIKE_OUT: { str = "삼진 아웃"; }
                break;

            case SimulationResult._HIT: { str = "안타"; }
                break;

            case SimulationResult._HIT_1POINT: { str = "1타점 안타"; }
                break;

            case SimulationResult._HIT_2POINT: { str = "2타점 안타"; }
                break;

            case SimulationResult._HIT_2BASE: { str = "2루타"; }
                break;

            case SimulationResult._HIT_2BASE_1POINT: { str = "1타점 2루타"; }
                break;

            case SimulationResult._HIT_2BASE_2POINT: { str = "2타점 2루타"; }
                break;

            case SimulationResult._HIT_2BASE_3POINT: { str = "3타점 2루타"; }
                break;

            case SimulationResult._HIT_3BASE: { str = "3루타"; }
                break;

            case SimulationResult._HIT_3BASE_1POINT: { str = "1타점 3루타"; }
                break;

            case SimulationResult._HIT_3BASE_2POINT: { str = "2타점 3루타"; }
                break;

            case SimulationResult._HIT_3BASE_3POINT: { str = "3타점 3루타"; }
                break;

            case SimulationResult._OUTFIELD_F_OUT: { str = "외야 플라이 아웃"; }
                break;

            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT: { str = "외야 플라이 아웃 2루 주자 3루에서 아웃"; }
                break;

            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE: { str = "외야 플라이 아웃 2루 주자 진루"; }
                break;

            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT: { str = "외야 플라이 아웃 3루 주자 홈에서 아웃"; }
                break;

            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT: { str = "외야 플라이 아웃 3루 주자 진루 1타점"; }
                break;

            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT: { str = "외야 플라이 아웃 2,3루 주자 진루 1타점"; }
                break;

            case SimulationResult._INFIELD_B_OUT: { str = "내야 땅볼 아웃"; }
                break;

            case SimulationResult._INFIELD_B_2OUT: { str = "내야 땅볼 병살타"; }
                break;

            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT: { str = "내야 땅볼 진루 1루 주자 2루에서 아웃"; }
                break;

            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT: { str = "내야 땅볼 아웃 3루 주자 진루 1타점"; }
                break;

            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT: { str = "내야 땅볼 진루 3루 주자 홈에서 아웃"; }
                break;
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT: { str = "내야 땅볼 병살타 3루 주자 1득점"; }
                break;

            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT: { str = "내야 땅볼 병살타 2,3루 주자 진루 1타점"; }
                break;

            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT: { str = "내야 땅볼 병살타 1,3루 주자 진루 1타점"; }
                break;

            case SimulationResult._STEAL_12BASE: { str = "2루 도루 성공"; }
                break;

            case SimulationResult._STEAL_12BASE_FAIL: { str = "2루 도루 실패"; }
                break;

            case SimulationResult._STEAL_23BASE: { str = "3루 도루 성공"; }
                break;

            case SimulationResult._STEAL_23BASE_FAIL: { str = "3루 도루 실패"; }
                break;

            case SimulationResult._HOMERUN_1RUNNER: { str = "솔로홈런"; }
                break;

            case SimulationResult._HOMERUN_2RUNNER: { str = "투런홈런"; }
                break;

            case SimulationResult._HOMERUN_3RUNNER: { str = "쓰리런홈런"; }
                break;

            case SimulationResult._HOMERUN_4RUNNER: { str = "만루홈런"; }
                break;
                #endregion Case
        }

        // Reads batter.playerBase directly, so a batter must exist when this is called.
        string bater = batter.playerBase.name;
        Debug.LogWarning(string.Format(" >> {0}!! 타자 = [{1}]", str, bater));

        RunnerLog();
    }

    /// <summary>
    /// Logs each base's runner and the batter, printing a placeholder word for an empty base
    /// instead of reading a null player.
    /// </summary>
    private void RunnerLog()
    {
        string r1 = runner1B == null ? "없음" : runner1B.playerBase.name;
        string r2 = runner2B == null ? "없음" : runner2B.playerBase.name;
        string r3 = runner3B == null ? "없음" : runner3B.playerBase.name;
        string bater = batter == null ? "없음" : batter.playerBase.name;
        Debug.LogWarning(string.Format(" >> 1루주자 = [{0}], 2루주자 = [{1}], 3루주자 = [{2}], 타자 = [{3}]", r1, r2, r3, bater));
    }

    private void ChangePitcherLog()
    {
    }

    /// <summary>
    /// Logs a fixed inning-change message.
    /// </summary>
    private void InningChangeLog()
    {
        Debug.LogWarning(" >> 이닝 교체 !!");
    }

    /// <summary>
    /// Logs the game-end message with the total number of turns taken.
    /// </summary>
    private void GameEndLog()
    {
        Debug.LogWarning(string.Format(" >> 경기 종료 !! 총 게임 턴 {0}", turnCount));
    }
    #endregion Logging

    #region 주자 제어
    /// <summary>
    /// Sends the batter or a base runner to targetBase, where 4 is home (the value every scoring
    /// move here uses). If the role has no player or the player has no attack AI, it logs a warning
    /// and asks the runner manager to destroy the runner for that role instead.
    /// </summary>
    private void RunnerAdvance(E_PLAYER_POSITION role, int targetBase)
    {
        Match.Player runner = null;
        switch (role)
        {
            case E_PLAYER_POSITION.ePP_BATTER: runner = batter; break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B: runner = runner1B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: runner = runner2B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: runner = runner3B; break;
        }

        // Covers callers that name a role whose base is empty, such as a runner already moved or
        // removed earlier in the same play.
        if (runner == null || runner.aiAttack == null)
        {
            Debug.LogWarning("주자가 없다??? " + role);
            runnerMgr.DestroyRunner(role);
            return;
        }

        // The target is set on the player's attack AI; the runner properties here still go through
        // playerMgr lookups.
        runner.aiAttack.SetTargetBase(targetBase, true);
    }

    /// <summary>
    /// Records an out for the batter or a runner. The out count always goes up first, so the
    /// batter's out counts even though no player is looked up for the batter role.
    /// </summary>
    private void RunnerOut(E_PLAYER_POSITION role)
    {
        // Callers check outCount right after this call, for example to stop a double play at three
        // outs, so the increment must come before anything else.
        gameInfo.IncOutCount();

        Match.Player runner = null;
        switch (role)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B: runner = runner1B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: runner = runner2B; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: runner = runner3B; break;
        }

        // For the batter, and for a runner role with nobody on the base, only the out count
        // changes.
        if (runner == null)
        {
            return;
        }

        // A runner's out is credited to the current defensive pitcher.
        Match.GameRecorder.OnRunnerOut(defenseTeam.pitcher);

        // A runner who is out is also given base 4 as its target, the same value used for scoring
        // runners.
        runner.aiAttack.SetTargetBase(4, true);
    }

    #endregion

    #region Recoding
    /// <summary>
    /// Credits scored runs to runners in the order third, second, first until runs is used up; a
    /// home run batter is credited separately by the caller. For example, runs 2 with runners on
    /// second and third credits both, and runs 1 with only a runner on first credits that runner.
    /// </summary>
    private void RecoredRuns(int runs)
    {
        if (runner3B != null)
        {
            Match.GameRecorder.OnRunsSocred(runner3B);

            runs--;
        }

        // Early returns stop crediting once the count reaches zero, so a trailing runner is not
        // credited for a run scored by the runner ahead.
        if (runs == 0) return;

        if (runner2B != null)
        {
            Match.GameRecorder.OnRunsSocred(runner2B);

            runs--;
        }

        if (runs == 0) return;

        if (runner1B != null)
        {
            Match.GameRecorder.OnRunsSocred(runner1B);
        }
    }

    /// <summary>
    /// Sends a play-by-play situation to the recorder only when one of the two teams is the
    /// player's team; box-score calls in Recording go to GameRecorder directly and run for every
    /// match.
    /// </summary>
    private void OnSituation(Match.GameSituationType type, Match.Player player, int extraValue = 0)
    {
        // extraValue carries the run count for scoring plays and defaults to 0.
        if (attackTeam.isMyTeam || defenseTeam.isMyTeam)
            Match.GameRecorder.OnSituation(type, player, extraValue);
    }

    /// <summary>
    /// Turns simResult into recorder calls: batting events, runs batted in and scored runs go to
    /// GameRecorder for every match, while situation entries go through OnSituation. It runs before
    /// CalcAITurnEnd closes the turn in the runner manager.
    /// </summary>
    private void Recording()
    {
        switch (simResult)
        {
            #region Case
            case SimulationResult._BALLS:
                {
                    Match.GameRecorder.OnBaseOnBalls(batter);

                    OnSituation(Match.GameSituationType.BB, batter);
                }
                break;

            // A bases-loaded walk credits the batter with one run batted in and the runner from
            // third with the run.
            case SimulationResult._BALLS_1POINT:
                {
                    Match.GameRecorder.OnBaseOnBalls(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);

                    // RecoredRuns gets the number of runs that runners scored; the batter's own
                    // run is credited only on home runs.
                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.BB, batter, 1);
                }
                break;

            case SimulationResult._STRIKE_OUT:
                {
                    Match.GameRecorder.OnStrikeOut(batter);
                    OnSituation(Match.GameSituationType.SO, batter);
                }
                break;

            case SimulationResult._HIT:
                {
                    Match.GameRecorder.OnSingleHit(batter);

                    OnSituation(Match.GameSituationType.HIT, batter);
                }
                break;

            case SimulationResult._HIT_1POINT:
                {
                    Match.GameRecorder.OnSingleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.HIT, batter, 1);
                }
                break;

            case SimulationResult._HIT_2POINT:
                {
                    Match.GameRecorder.OnSingleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 2);

                    RecoredRuns(2);

                    OnSituation(Match.GameSituationType.HIT, batter, 2);
                }
                break;
            case SimulationResult._HIT_2BASE:
                {
                    Match.GameRecorder.OnDoubleHit(batter);

                    OnSituation(Match.GameSituationType.HIT_2B, batter);
                }
                break;

            case SimulationResult._HIT_2BASE_1POINT:
                {
                    Match.GameRecorder.OnDoubleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.HIT_2B, batter, 1);
                }
                break;

            case SimulationResult._HIT_2BASE_2POINT:
                {
                    Match.GameRecorder.OnDoubleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 2);

                    RecoredRuns(2);

                    OnSituation(Match.GameSituationType.HIT_2B, batter, 2);
                }
                break;

            case SimulationResult._HIT_2BASE_3POINT:
                {
                    Match.GameRecorder.OnDoubleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 3);

                    RecoredRuns(3);

                    OnSituation(Match.GameSituationType.HIT_2B, batter, 3);
                }
                break;
            case SimulationResult._HIT_3BASE:
                {
                    Match.GameRecorder.OnTripleHit(batter);

                    OnSituation(Match.GameSituationType.HIT_3B, batter);
                }
                break;

            case SimulationResult._HIT_3BASE_1POINT:
                {
                    Match.GameRecorder.OnTripleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.HIT_3B, batter, 1);
                }
                break;

            case SimulationResult._HIT_3BASE_2POINT:
                {
                    Match.GameRecorder.OnTripleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 2);

                    RecoredRuns(2);

                    OnSituation(Match.GameSituationType.HIT_3B, batter, 2);
                }
                break;

            case SimulationResult._HIT_3BASE_3POINT:
                {
                    Match.GameRecorder.OnTripleHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 3);

                    RecoredRuns(3);

                    OnSituation(Match.GameSituationType.HIT_3B, batter, 3);
                }
                break;
            case SimulationResult._OUTFIELD_F_OUT:
                {
                    Match.GameRecorder.OnHitOut(batter);

                    OnSituation(Match.GameSituationType.AO, batter);
                }
                break;

            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
                {
                    Match.GameRecorder.OnHitOut(batter);
                    OnSituation(Match.GameSituationType.AO, batter);
                    OnSituation(Match.GameSituationType.OOB, runner2B);
                }
                break;

            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
                {
                    Match.GameRecorder.OnHitOut(batter);
                    OnSituation(Match.GameSituationType.AO, batter);
                }
                break;

            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
                {
                    Match.GameRecorder.OnHitOut(batter);
                    OnSituation(Match.GameSituationType.AO, batter);
                    OnSituation(Match.GameSituationType.OOB, runner3B);
                }
                break;

            // A run-scoring fly out is recorded as a sacrifice with one run batted in, not as a
            // hit out.
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
                {
                    Match.GameRecorder.OnSacrificeHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.SF, batter, 1);
                }
                break;

            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
                {
                    Match.GameRecorder.OnSacrificeHit(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.SF, batter, 1);
                }
                break;
            case SimulationResult._INFIELD_B_OUT:
                {
                    Match.GameRecorder.OnHitOut(batter);

                    OnSituation(Match.GameSituationType.GO, batter);
                }
                break;

            // A double play is recorded as one hit out for the batter and a GDP situation; runner
            // outs were recorded by RunnerOut.
            case SimulationResult._INFIELD_B_2OUT:
                {
                    Match.GameRecorder.OnHitOut(batter);

                    OnSituation(Match.GameSituationType.GDP, batter);
                }
                break;

            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
                {
                    OnSituation(Match.GameSituationType.GO, batter);
                }
                break;

            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
                {
                    Match.GameRecorder.OnHitOut(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.GO, batter, 1);
                }
                break;

            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
                {
                    OnSituation(Match.GameSituationType.GO, batter);
                }
                break;

            // Double plays with a run credit the runner who scored but give the batter no run
            // batted in.
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
                {
                    Match.GameRecorder.OnHitOut(batter);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.GDP, batter);
                }
                break;
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
                {
                    Match.GameRecorder.OnHitOut(batter);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.GDP, batter);
                }
                break;

            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
                {
                    Match.GameRecorder.OnHitOut(batter);

                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.GDP, batter);
                }
                break;

            // Steal records use the runner properties; for a steal from first the runner is still
            // found at runner1B when this runs.
            case SimulationResult._STEAL_12BASE:
                {
                    Match.GameRecorder.OnStolenBase(runner1B);
                    OnSituation(Match.GameSituationType.SB, runner1B);
                }
                break;

            case SimulationResult._STEAL_12BASE_FAIL:
                {
                    Match.GameRecorder.OnStolenBase(runner1B, false);
                    OnSituation(Match.GameSituationType.CS, runner1B);
                }
                break;

            case SimulationResult._STEAL_23BASE:
                {
                    Match.GameRecorder.OnStolenBase(runner2B);
                    OnSituation(Match.GameSituationType.SB, runner2B);
                }
                break;

            case SimulationResult._STEAL_23BASE_FAIL:
                {
                    Match.GameRecorder.OnStolenBase(runner2B, false);
                    OnSituation(Match.GameSituationType.CS, runner2B);
                }
                break;
            // Home runs record the batter's own run here and pass only the runners' runs to
            // RecoredRuns, one fewer than the run count.
            case SimulationResult._HOMERUN_1RUNNER:
                {
                    Match.GameRecorder.OnHomeRun(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 1);
                    Match.GameRecorder.OnRunsSocred(batter);

                    OnSituation(Match.GameSituationType.HR, batter, 1);
                }
                break;

            case SimulationResult._HOMERUN_2RUNNER:
                {
                    Match.GameRecorder.OnHomeRun(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 2);
                    Match.GameRecorder.OnRunsSocred(batter);

                    // A two-run home run credits the batter and one runner, found in the order
                    // third, second, first.
                    RecoredRuns(1);

                    OnSituation(Match.GameSituationType.HR, batter, 2);
                }
                break;

            case SimulationResult._HOMERUN_3RUNNER:  // 쓰리런 홈런
                {
                    Match.GameRecorder.OnHomeRun(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 3);
                    Match.GameRecorder.OnRunsSocred(batter);

                    RecoredRuns(2);

                    OnSituation(Match.GameSituationType.HR, batter, 3);
                }
                break;

            case SimulationResult._HOMERUN_4RUNNER:  // 만루 홈
                {
                    Match.GameRecorder.OnHomeRun(batter);
                    Match.GameRecorder.OnRunsBattedIn(batter, 4);
                    Match.GameRecorder.OnRunsSocred(batter);

                    RecoredRuns(3);

                    OnSituation(Match.GameSituationType.HR, batter, 4);
                }
                break;
                #endregion Case
        }
    } // Function End - Recording
    #endregion Recoding

    /// <summary>
    /// Converts simResult into runs scored for CalcAITurnEnd; each listed result adds 1 to 4 runs,
    /// and any result not listed, such as outs without a run, plain walks or steals, scores
    /// nothing, so a new scoring result must be added here for its runs to count.
    /// </summary>
    private int GetScore()
    {
        switch (simResult)
        {
            case SimulationResult._BALLS_1POINT:
            case SimulationResult._HIT_1POINT:
            case SimulationResult._HIT_2BASE_1POINT:
            case SimulationResult._HIT_3BASE_1POINT:
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
            case SimulationResult._HOMERUN_1RUNNER:
                {
                    return 1;
                }
            case SimulationResult._HIT_2POINT:
            case SimulationResult._HIT_2BASE_2POINT:
            case SimulationResult._HIT_3BASE_2POINT:
            case SimulationResult._HOMERUN_2RUNNER:
                {
                    return 2;
                }

            case SimulationResult._HIT_2BASE_3POINT:
            case SimulationResult._HIT_3BASE_3POINT:
            case SimulationResult._HOMERUN_3RUNNER:
                {
                    return 3;
                }

            case SimulationResult._HOMERUN_4RUNNER:
                {
                    return 4;
                }
        }

        // Every result not listed above, including _NONE, scores 0 runs.
        return 0;
    }
}
