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
    public class MatchGameTests
    {
        /// <summary>
        /// A season match simulated by the game (both teams under the AI) as GamePlayScene loads
        /// and runs it: from its first pitch, thrown through the pitcher's animator, the count and
        /// the outs go up pitch by pitch until the first half ends and the home team bats.
        /// </summary>
        [Fact]
        public void ASimulatedSeasonMatchPlaysPitchByPitchIntoTheNextHalfInning()
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            var log = new ServerLog();
            using (StandInServer stand = new StandInServer(app.packetKey, null) { log = log })
            {
                try
                {
                    AppConfig.Setting();
                    AppData.Initialize();
                    net.Initialize(app);
                    net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
                    bool? connected = null;
                    net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
                    Run(net, 5000, () => connected != null);

                    Singleton<SeasonManager>.Inst.Initialize();
                    DataManager data = Singleton<SeasonManager>.Inst.matchDataMgr;
                    data.Initialize();
                    // the two season teams of the lineup table, as the game builds an AI team
                    TeamFactory.BuildSeasonAITeam(data, FieldType.Away, 1, 0, 1, 1, true);
                    TeamFactory.BuildSeasonAITeam(data, FieldType.Home, 2, 0, 1, 1, false);
                    data.setInfo.stadiumID = 1;
                    data.SetModuleType(PlayModuleType.SingleAI);
                    data.ApplyGameLoader(new GameLoader { playInning = 1 });
                    GameData.OnMatchMode(GameMode.Season);
                    SceneManager.LoadScene("GamePlayScene");
                    Run(net, 90000, () => Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == StateType.PitchAndSteal, () => $"{EngineLoop.sceneName} {Match.Instance.gameMgr?.GetGameState()} scale {Time.timeScale}");

                    GameManager game = Match.Instance.gameMgr;
                    Player pitcher = game.homeTeam.pitcher;
                    Assert.Equal(InningType.Top, game.gameInfo.inningType);
                    Run(net, 240000, () => game.gameInfo.inningType == InningType.Bottom && game.GetGameState() == StateType.PitchAndSteal, () => $"{game.GetGameState()} {game.gameInfo.inningType} outs {game.gameInfo.outCount} s {game.gameInfo.strikeCount} b {game.gameInfo.ballCount} frame {Time.frameCount} t {Time.time} scale {Time.timeScale}");

                    Assert.Equal(1, game.gameInfo.inning);
                    Assert.Same(game.homeTeam, game.attackTeam);
                    Assert.Equal(3, pitcher.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.Outs));
                    Assert.True(pitcher.playerBase.pitchCount >= 3);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    Match.Instance.Destroy();
                    AppData.Destroy();
                }
            }
            Assert.Contains("R_SEASON_INGAME_INNING_CHANGE", log.ToString());
        }

        // Frames with the network pumped, as AppNetwork's object pumps it, until done.
        static void Run(NetworkManager net, int ms, Func<bool> done, Func<string> what = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < ms)
            {
                net.Update();
                EngineLoop.RunFrame();
            }
            Assert.True(done(), "timed out " + what?.Invoke());
        }
    }
}
