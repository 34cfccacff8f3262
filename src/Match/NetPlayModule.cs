/*
 * Drives a networked match from the local player's side by overriding the per-state enter and
 * update hooks of SinglePlayModule. Most update hooks wait on the shared SinglePlayModule.timer
 * until a fixed or table-driven time passes. They then switch the timer off so the step fires
 * once, and report completion through matchProtocol instead of changing state locally; batter
 * admission, pitch-and-steal and control are the exceptions that set the next state themselves.
 * Which client sends a given message depends on whether the attacking or the defending team is
 * locally controlled or AI. Once touch time passes a table limit, the game manager switches to the
 * NetworkView module.
 */
namespace Match
{
    public class NetPlayModule : SinglePlayModule
    {
        public NetPlayModule()
        {

        }

        /// <summary>
        /// Read through Instance on every access, so it always uses whatever protocol object
        /// Instance holds at that moment.
        /// </summary>
        MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

        public override bool Initialize()
        {                        
            // While matchStatus is still MatchStatus.Max the client only reports Loading and shows
            // the start-wait camera. Any other status reports Play and gives player control to one
            // team.
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Loading);
                gameCamera.ActiveCamera(CameraType.GameStart_Wait_01);
            }
            else
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);

                // Only one team becomes Player-controlled: the attacking team when isMyTeam is set
                // on it, otherwise the defending team.
                if (attackTeam.isMyTeam)
                {
                    attackTeam.controlType = ControlType.Player;
                }
                else
                {
                    defenseTeam.controlType = ControlType.Player;
                }
            }
            return true;
        }

        public override void Destroy()
        {
            
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.Network;
        }

        public override void OnUpdate(StateType state)
        {
            base.OnUpdate(state);

            // touchTime is reset and checkInput set before the switch, so the NetworkView module
            // starts from a zero touch count.
            if (touchTime > GameCommonTBL.GetData(GameCommonData.PVPForcedConversion))
            {
                touchTime = 0f;
                gameInfo.checkInput = true;
                gameMgr.ChangeModule(PlayModuleType.NetworkView);
            }
        }

        protected override void OnUpdateDefenseLineupInfo()
        {
            // 라인업 정보 시간 5초
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 5f)
            {
                // Switching the timer off makes IntroComplete go out once, because every later
                // update fails the Active check.
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
            }
        }

        protected override void OnEnterBatterAdmission()
        {
            base.OnEnterBatterAdmission();
            gameInfo.ResetHoldCount();
        }

        protected override void OnUpdateBatterAdmission()
        {
            // 타자 입장 4초
            if (SinglePlayModule.timer.Active && 4f < SinglePlayModule.timer.Time)
            {
                SinglePlayModule.timer.Active = false;
                // Unlike most states here, batter admission moves to PlayerStatusView locally
                // after 4 seconds, with no server message.
                gameMgr.SetGameState(StateType.PlayerStatusView);
            }
        }

        protected override void OnEnterPlayerStatusView()
        {
            base.OnEnterPlayerStatusView();
        }

        protected override void OnUpdatePlayerStatusView()
        {
            if (SinglePlayModule.timer.Active)
            {
                float t = GameCommonTBL.GetData(GameCommonData.PVP_Information_Limit_Time);
                // Remaining display time, clamped at zero: with a limit of 10 and the timer at 7.5
                // it shows 2.5, and at 12 it shows 0.
                gameInfo.playerStatusTime = UnityEngine.Mathf.Max(0f, t - SinglePlayModule.timer.Time);
                if (t < SinglePlayModule.timer.Time)
                {
                    SinglePlayModule.timer.Active = false;
                    // The end of the status view is reported as BatterAdmissionComplete, and no
                    // local state change is made here.
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                }
            }
        }

        protected override void OnEnterPitchAndSteal()
        {
            // The countdown is primed to the full limit before base.OnEnterPitchAndSteal runs, and
            // the defensive-form switch is sent after the base work.
            float maxTime = GameCommonTBL.GetData(GameCommonData.PVPActionLimitTime);
            gameInfo.pitchAndStealTime = maxTime;

            base.OnEnterPitchAndSteal();
            matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
        }

        protected override void OnUpdatePitchAndSteal()
        {
            float maxTime = GameCommonTBL.GetData(GameCommonData.PVPActionLimitTime);
            gameInfo.pitchAndStealTime = maxTime - SinglePlayModule.timer.Time;

            // By default delayTime lies one second past the action limit, so the limit check
            // normally decides. When the local attacker faces an AI defender, it is replaced by
            // the table pitching delay, which has a separate value for when runners are on base.
            float delayTime = maxTime + 1f;
            if (attackTeam.isControl && defenseTeam.isAI)
            {
                // Table delays are in milliseconds, so a value of 1500 becomes 1.5 seconds.
                if (runnerMgr.runnerCount > 0)
                    delayTime = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTimeInRunner) / 1000f;
                else
                    delayTime = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTime) / 1000f;
            }

            if (!gameInfo.isPitchStart)
            {
                if ((SinglePlayModule.timer.Active && maxTime < SinglePlayModule.timer.Time) ||
                    (delayTime < SinglePlayModule.timer.Time))
                {
                    SinglePlayModule.timer.Active = false;
                    // The pitch is started by invoking "OnPitch" on the game interface by name
                    // with an empty argument array.
                    gameInterface.ExeDelegate("OnPitch", new object[0]);

                    // 수비측이 자기 자신이면
                    if (defenseTeam.isControl || defenseTeam.isAI)
                    {
                        // The pitch type is chosen here only when this client controls the defense
                        // or the defense is AI.
                        gameMgr.OnSelectPitchType();
                    }

                    gameMgr.SetGameState(StateType.ThrowWait);
                }
            }
        }

        protected override void OnEnterThrowWait()
        {
        }

        protected override void OnUpdateThrowWait()
        {
            if (!SinglePlayModule.timer.Active)
                return;

            // A locally controlled defender facing a human attacker holds the throw until the idle
            // delay has passed. curTime adds the time already spent in PitchAndSteal to the
            // ThrowWait timer. For example, with a limit of 10, 7 left when PitchAndSteal ended
            // and the timer at 0.5, curTime is 3.5; against a 4-second idle delay it keeps
            // waiting.
            if (defenseTeam.isControl && !attackTeam.isAI)
            {
                float delayTime = GameCommonTBL.GetData(GameCommonData.PVPActionLimitTime);
                float curTime = SinglePlayModule.timer.Time + delayTime - gameInfo.pitchAndStealTime;
                float PVPIdleTime = 0f;
                if (runnerMgr.runnerCount > 0)
                    PVPIdleTime = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTimeInRunner) / 1000f;
                else
                    PVPIdleTime = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTime) / 1000f;

                if (curTime < PVPIdleTime)
                    return;
            }

            // Past this point the timer is off, so each ready message is sent once. The
            // pitcher-ready message comes from a client that controls or simulates the defense.
            // The batter-ready message comes from the attacking side when it is AI, or when it is
            // controlled against an AI defense. One call can send both.
            SinglePlayModule.timer.Active = false;

            // 수비
            if (defenseTeam.isControl || defenseTeam.isAI)
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();

            // 공격
            if ((attackTeam.isControl && defenseTeam.isAI) || attackTeam.isAI)
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
        }

        protected override void OnEnterHit()
        {
            base.OnEnterHit();

            // The hit is reported only by a client that controls the attack or runs it as AI.
            if (attackTeam.isControl || attackTeam.isAI)
                Instance.matchProtocol.OnSend_N_MATCH_HIT();
        }

        protected override void OnEnterThrowEnd()
        {
            base.OnEnterThrowEnd();

            if (attackTeam.isControl || attackTeam.isAI)
            {
                // The attacking client marks its throw end locally alongside the THROWEND report.
                gameInfo.isAttackThrowEnd = true;
                matchProtocol.OnSend_N_MATCH_THROWEND();
            }

            if (gameInfo.isSteal)
            {
                gameMgr.defenseAIMgr.OnSteal();
            }
        }

        protected override void OnUpdateThrowEnd()
        {
            if (!SinglePlayModule.timer.Active)
                return;

            // During a steal with fewer than three outs, the update returns with the timer still
            // active, so InPlayEnd is not sent from here.
            if (gameInfo.isSteal && gameInfo.outCount < 3)
                return;

            if (throwEndDirection)
            {
                // The strikeout direction plays once, 0.3 seconds into ThrowEnd, because the flag
                // is cleared when it fires.
                if (0.3f < SinglePlayModule.timer.Time)
                {
                    throwEndDirection = false;
                    gameMgr.OnDirectionSO();
                }
            }

            // A strikeout that leaves fewer than three outs waits 2 seconds before InPlayEnd;
            // every other result waits 1 second.
            if (gameInfo.hitResult == HitResult.StrikeOut && gameInfo.outCount < 3)
            {
                // 스윙 아웃 2초
                if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 2f)
                {
                    SinglePlayModule.timer.Active = false;
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                }
            }
            // 스윙종료 1초
            else if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnEnterTurnEnd()
        {
            base.OnEnterTurnEnd();
            // The situation is sent first and gameMgr.sendSituation destroyed afterwards.
            matchProtocol.OnSend_N_MATCH_SITUATION();
            gameMgr.sendSituation.Destroy();
        }

        protected override void OnUpdateTurnEnd()
        {
            // 턴종료 1초
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
            }
        }

        protected override void OnExitTurnEnd()
        {
            base.OnExitTurnEnd();

            // When a team that was run by AI reports Play status again at turn end, it returns to
            // Player control and this client stops being main client.
            if (defenseTeam.isAI && defenseTeam.matchPlayerState == MatchPlayerStatus.Play)
            {
                gameMgr.gameInfo.mainClient = false;
                defenseTeam.controlType = ControlType.Player;
            }

            if (attackTeam.isAI && attackTeam.matchPlayerState == MatchPlayerStatus.Play)
            {
                gameMgr.gameInfo.mainClient = false;
                attackTeam.controlType = ControlType.Player;
            }
        }

        protected override void OnUpdateControl()
        {
            // While a turn end is not allowed, the timer is pinned at zero, so the 2-second count
            // only starts once it becomes allowed.
            if (!IsEnabledTurnEnd())
            {
                SinglePlayModule.timer.Time = 0f;
                return;
            }

            if (2f < SinglePlayModule.timer.Time)
            {
                // The timer is not switched off here; moving to ControlEnd in the same call is
                // what ends these updates.
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                gameMgr.SetGameState(StateType.ControlEnd);
            }
        }

        protected override void OnUpdateHomeRun()
        {
            // 홈런
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > homerunTime)
            {
                // homerunTime comes from the base class and sets how long the home run plays
                // before InPlayEnd.
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnUpdateScore()
        {
            // 득점
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 2f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
            }
        }

        protected override void OnEnterChangeInningEnd()
        {
        }

        protected override void OnUpdateChangeInningEnd()
        {
            if (!SinglePlayModule.timer.Active)
                return;

            // On the first update with an active timer, ChangeInningComplete goes out at once,
            // with no wait.
            SinglePlayModule.timer.Active = false;
            matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
        }

        protected override void OnEnterChangePlayer()
        {
            base.OnEnterChangePlayer();
            matchProtocol.OnSend_N_MATCH_SITUATION();
            gameMgr.sendSituation.Destroy();
        }

        protected override void OnUpdateChangePlayer()
        {
            // 선수교체 4초
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 4f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
            }
        }

        protected override void OnEnterGameExit()
        {
            base.OnEnterGameExit();
        }

        protected override void OnEnterPause()
        {
            // The substitution countdown is primed to the full limit before the base pause entry
            // runs.
            gameInfo.changePlayerTime = GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime);

            base.OnEnterPause();
        }

        protected override void OnUpdatePause()
        {
            base.OnUpdatePause();

            float maxTime = GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime);
            // Unlike playerStatusTime, this value is not clamped and turns negative once the limit
            // has passed.
            gameInfo.changePlayerTime = maxTime - SinglePlayModule.timer.Time;

            // 제한시간 초과시 타이머 끄고 메시지 바로 전송
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time >= GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime))
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_PAUSE();
            }
        }
    }
}
