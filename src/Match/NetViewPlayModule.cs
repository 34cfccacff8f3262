/*
 * Viewer variant of NetPlayModule for a client that watches instead of playing. On start it
 * reports View status and puts both teams under AI control. Its update overrides repeat the
 * parent's timed completion messages, but each is gated on gameInfo.mainClient. Only a client
 * flagged as main client therefore reports to the server; the others leave the timer running.
 * Hooks it does not override, such as the enter hooks and the throw-wait update, come from
 * NetPlayModule.
 */
namespace Match
{
    public class NetViewPlayModule : NetPlayModule
    {
        public NetViewPlayModule()
        {
        }

        /// <summary>
        /// Hides the parent's private property of the same name and reads the same
        /// Instance.matchProtocol.
        /// </summary>
        MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

        public override bool Initialize()
        {
            // The loading path matches the parent. Otherwise the client reports View instead of
            // Play and hands both home and away teams to AI.
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Loading);
                gameCamera.ActiveCamera(CameraType.GameStart_Wait_01);
            }
            else
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
                gameMgr.awayTeam.controlType = ControlType.AI;
                gameMgr.homeTeam.controlType = ControlType.AI;
            }
            return true;
        }

        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetworkView;
        }

        protected override void OnUpdateDefenseLineupInfo()
        {
            // 라인업 정보 시간 5초
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 5f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
            }
        }

        protected override void OnUpdatePlayerStatusView()
        {
            // Unlike the parent, this does not update playerStatusTime, so the remaining-time
            // display is not refreshed here.
            if (gameInfo.mainClient && SinglePlayModule.timer.Active)
            {
                if (GameCommonTBL.GetData(GameCommonData.PVP_Information_Limit_Time) < SinglePlayModule.timer.Time)
                {
                    SinglePlayModule.timer.Active = false;
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                }
            }
        }

        protected override void OnUpdatePitchAndSteal()
        {
            if (SinglePlayModule.timer.Active && gameInfo.mainClient)
            {
                // Only the main client starts a pitch. It picks a random pitch ID from the pitcher
                // and selects the pitch type at once, with no action time limit or pitching delay.
                SinglePlayModule.timer.Active = false;

                // 뷰는 임시로 투구 이펙트를 보여준다.
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
                gameMgr.OnSelectPitchType();

                gameMgr.SetGameState(StateType.ThrowWait);
            }
        }

        protected override void OnUpdateThrowEnd()
        {
            // The strikeout direction plays on every viewer, whether or not it is main client.
            if (throwEndDirection)
            {
                if (0.3f < SinglePlayModule.timer.Time)
                {
                    throwEndDirection = false;
                    gameMgr.OnDirectionSO();
                }
            }

            // 스윙종료 1초
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnUpdateTurnEnd()
        {
            // 턴종료 1초
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
            }
        }

        protected override void OnUpdateControl()
        {
            if (!IsEnabledTurnEnd())
            {
                SinglePlayModule.timer.Time = 0f;
                return;
            }

            // A non-main client keeps counting past 2 seconds but never sends InPlayEnd or leaves
            // this state from here.
            if (2f < SinglePlayModule.timer.Time && gameInfo.mainClient)
            {
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                gameMgr.SetGameState(StateType.ControlEnd);
            }
        }

        protected override void OnUpdateHomeRun()
        {
            // 홈런
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > homerunTime)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnUpdateScore()
        {
            // 득점
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 2f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
            }
        }

        protected override void OnUpdateChangeInningEnd()
        {
            if (!SinglePlayModule.timer.Active)
                return;

            // A non-main client returns with the timer still active, so it keeps checking on every
            // update.
            if (gameInfo.mainClient)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
            }
        }

        protected override void OnUpdateChangePlayer()
        {
            // 선수교체 4초
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 4f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
            }
        }

        protected override void OnUpdatePause()
        {
            // base.OnUpdatePause is not called here, unlike in NetPlayModule, so the single-play
            // pause update does not run in viewer mode.
            float maxTime = GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime);
            gameInfo.changePlayerTime = maxTime - SinglePlayModule.timer.Time;

            // 제한시간 초과시 타이머 끄고 메시지 바로 전송
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time >= GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime))
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_PAUSE();
            }
        }
    }
}
