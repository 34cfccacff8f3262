extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Match;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class MatchUserPlayTests
    {
        /// <summary>
        /// A season match the user plays, at the top of the ninth with two out and the home side
        /// ahead, through the game screen's buttons: at each batter's card a tap goes on; the
        /// user's home side fields, the pitch button (pressed, held, released) throws the pitch;
        /// the user's away side bats, the swing button meets the pitch on its way to the plate.
        /// The third out ends the match and hands it to the season's finish.
        /// </summary>
        [Theory]
        [InlineData(FieldType.Home)]
        [InlineData(FieldType.Away)]
        public void AMatchTheUserPlaysPitchesAndBatsThroughTheGameScreensButtons(FieldType mine)
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            using (StandInServer stand = new StandInServer(app.packetKey, null))
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    MatchGameTests.Run(net, 5000, () => connected != null);

                    SeasonManager season = Singleton<SeasonManager>.Inst;
                    GameManager game = MatchGameTests.Load(net, PlayModuleType.Single, mine, FieldType.Home, StateType.PlayerStatusView);
                    GameInfo info = game.gameInfo;
                    GamePlaySceneUI ui = EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)", true).GetComponent<GamePlaySceneUI>();

                    int pressed = -1, pitches = 0, swings = 0;
                    MatchGameTests.Run(net, 150000, () =>
                    {
                        StateType state = game.GetGameState();
                        if (state == StateType.PlayerStatusView && Time.frameCount % 30 == 0)
                            Input.Tap();
                        MatchPitcherUI pitching = ui.uiPitcherCtrl;
                        if (state == StateType.PitchAndSteal && game.defenseTeam.isMyTeam && !info.isPitchStart && pressed < 0)
                        {
                            pitching.button_Pitch.OnActionPress();
                            pressed = Time.frameCount;
                        }
                        if (pressed > 0 && Time.frameCount - pressed == 20)
                        {
                            pitching.button_Pitch.OnActionRelease();
                            pressed = -1;
                            pitches++;
                        }
                        if (state == StateType.Throw && game.attackTeam.isMyTeam && !info.isSwing && game.ballMgr.pitchRatio > 0.75f)
                        {
                            ui.uiBatterCtrl.button_Swing.OnActionPress();
                            swings++;
                        }
                        return season.status == SeasonStatus.MatchFinish;
                    }, () => $"{game.GetGameState()} {info.inning} {info.inningType} outs {info.outCount} {info.awayScore}:{info.homeScore} {info.hitResult} frame {Time.frameCount}");

                    Assert.Equal(StateType.GameExit, game.GetGameState());
                    Assert.Equal(InningType.Top, info.inningType);
                    Assert.Equal(3, info.outCount);
                    Assert.True(mine == FieldType.Home ? pitches >= 1 : swings >= 1);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    Match.Instance.Destroy();
                    AppData.Destroy();
                }
            }
        }
    }
}
