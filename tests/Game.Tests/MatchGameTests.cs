extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Match;
using Card;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    public class MatchGameTests
    {
        /// <summary>
        /// A season match simulated by the game (both teams under the AI) as GamePlayScene loads
        /// and runs it, from the top of the ninth with the away side nine runs up and two out: pitch
        /// by pitch, thrown through the pitcher's animator, swung at and fielded, the third out
        /// changes the inning, the home side bats until its third out ends the match, and the end
        /// hands the match over to the season's match finish.
        /// </summary>
        [Fact]
        public void ASimulatedSeasonMatchPlaysThroughTheNinthToItsEnd()
        {
            var log = new ServerLog();
            InMatch(net =>
            {
                SeasonManager season = Singleton<SeasonManager>.Inst;
                GameManager game = Load(net, PlayModuleType.SingleAI, FieldType.Away, FieldType.Away, StateType.PitchAndSteal);
                GameInfo info = game.gameInfo;
                Player pitcher = game.homeTeam.pitcher;
                Assert.Equal(InningType.Top, info.inningType);
                // swings land (a batted ball flies) and are fielded (a fielder holds it in play)
                bool batted = false, fielded = false;
                Run(net, 240000, () =>
                {
                    batted |= game.ballMgr.ballType == BallType.HitBall;
                    fielded |= batted && game.ballMgr.ballType == BallType.CatchBall && game.GetGameState() == StateType.Control;
                    return season.status == SeasonStatus.MatchFinish;
                }, () => $"{game.GetGameState()} {info.inning} {info.inningType} outs {info.outCount} {info.awayScore}:{info.homeScore} frame {Time.frameCount}");

                Assert.Equal(StateType.GameExit, game.GetGameState());
                Assert.Equal(9, info.inning);
                Assert.Equal(InningType.Bottom, info.inningType);
                Assert.Equal(3, info.outCount);
                Assert.True(info.awayScore >= 9 && info.homeScore < info.awayScore);
                Assert.True(pitcher.playerBase.pitchCount >= 1);
                Assert.True(batted && fielded);
            }, log);
            Assert.Contains("R_SEASON_INGAME_INNING_CHANGE", log.ToString());
        }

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
            InMatch(net =>
            {
                SeasonManager season = Singleton<SeasonManager>.Inst;
                GameManager game = Load(net, PlayModuleType.Single, mine, FieldType.Home, StateType.PlayerStatusView);
                GameInfo info = game.gameInfo;
                GamePlaySceneUI ui = EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)", true).GetComponent<GamePlaySceneUI>();

                int pressed = -1, pitches = 0, swings = 0;
                float speed = 0f;
                Run(net, 150000, () =>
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
                    if (state == StateType.ThrowEnd && game.defenseTeam.isMyTeam && pitching.ballPickerUI.gameObject.activeSelf)
                        speed = info.ballSpeed;
                    return season.status == SeasonStatus.MatchFinish;
                }, () => $"{game.GetGameState()} {info.inning} {info.inningType} outs {info.outCount} {info.awayScore}:{info.homeScore} {info.hitResult} frame {Time.frameCount}");

                Assert.Equal(StateType.GameExit, game.GetGameState());
                Assert.Equal(InningType.Top, info.inningType);
                Assert.Equal(3, info.outCount);
                Assert.True(mine == FieldType.Home ? pitches >= 1 : swings >= 1);
                // the pitcher screen's ball picker shows the speed of the last pitch it showed, in
                // miles an hour under the MLB setting
                if (mine == FieldType.Home)
                    Assert.Equal($"{Mathf.RoundToInt(GameUtil.CalcPitchSpeedForUI(speed) / 1.609344f)} mph",
                        EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)/PitcherUI(Clone)/BallPickerUI(Clone)/label_BallSpeed", true).GetComponent<UILabel>().text);
            });
        }

        /// <summary>
        /// The batting-only style (the match box's batting tab) as SeasonScene starts it: the
        /// user's home side fields the top of the ninth under the simulation, and its third out
        /// hands the bottom to the user, who bats through the batter screen's swing button (early,
        /// so the half is short) until the third out ends the match.
        /// </summary>
        [Fact]
        public void TheBattingOnlyStyleSimulatesTheFieldingHalfAndHandsTheUserTheBattingHalf()
        {
            InMatch(net =>
            {
                SeasonManager season = Singleton<SeasonManager>.Inst;
                GameManager game = Load(net, PlayModuleType.SingleAI, FieldType.Home, FieldType.Away, StateType.PitchAndSteal, PlayStyle.Attack);
                GameInfo info = game.gameInfo;
                GamePlaySceneUI ui = EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)", true).GetComponent<GamePlaySceneUI>();

                int swings = 0;
                Run(net, 240000, () =>
                {
                    StateType state = game.GetGameState();
                    if (state == StateType.PlayerStatusView && Time.frameCount % 30 == 0)
                        Input.Tap();
                    if (state == StateType.Throw && game.attackTeam.isMyTeam && !info.isSwing && game.ballMgr.pitchRatio > 0.3f
                        && ui.uiBatterCtrl != null && ui.uiBatterCtrl.button_Swing.gameObject.activeInHierarchy)
                    {
                        ui.uiBatterCtrl.button_Swing.OnActionPress();
                        swings++;
                    }
                    return season.status == SeasonStatus.MatchFinish;
                }, () => $"{game.curModuleType} {game.GetGameState()} {info.inning} {info.inningType} outs {info.outCount} {info.awayScore}:{info.homeScore} frame {Time.frameCount}");

                Assert.Equal(InningType.Bottom, info.inningType);
                Assert.Equal(3, info.outCount);
                Assert.True(swings >= 1);
                // the user's score board keeps the away side's entry apart from the home side's
                Assert.Equal(info.awayScore.ToString(), EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)/ActionPlayUI(Clone)/ScoreBoardUI(Clone)/item_AwayTeam/label_Score", true).GetComponent<UILabel>().text);
            });
        }

        /// <summary>
        /// A foul the user hits (the hit forced wide of the third-base line, low, through the game's
        /// own hit forcing) is a strike that leaves the batter at the plate: he swings the foul
        /// swing, does not run, and the next pitch comes to him.
        /// </summary>
        [Fact]
        public void AFoulIsAStrikeAndTheBatterStaysAtThePlateForTheNextPitch()
        {
            InMatch(net =>
            {
                GameManager game = Load(net, PlayModuleType.Single, FieldType.Away, FieldType.Home, StateType.PlayerStatusView);
                GameInfo info = game.gameInfo;
                GamePlaySceneUI ui = EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)", true).GetComponent<GamePlaySceneUI>();
                ForceHit(game, -5f, -70f, 30f);
                Player batter = null;
                Run(net, 60000, () =>
                {
                    StateType state = game.GetGameState();
                    if (state == StateType.PlayerStatusView && Time.frameCount % 30 == 0)
                        Input.Tap();
                    if (state == StateType.Throw && !info.isSwing && game.ballMgr.pitchRatio > 0.75f)
                    {
                        batter = game.attackTeam.curBatter;
                        ui.uiBatterCtrl.button_Swing.OnActionPress();
                    }
                    return batter != null && state == StateType.PitchAndSteal;
                }, () => $"{game.GetGameState()} {info.hitResult} strikes {info.strikeCount} frame {Time.frameCount}");

                Assert.Equal(1, info.strikeCount);
                Assert.Equal(2, info.outCount);
                Assert.Same(batter, game.attackTeam.curBatter);
                Assert.Equal(E_RUN_STATE.OnBatterBox, batter.runState);
                Assert.Equal(0, game.playerMgr.runnerMgr.runnerCount);
                Assert.False(batter.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString()));
            });
        }

        /// <summary>
        /// A foul pop-up a fielder catches (the hit forced high and wide of the third-base line) is
        /// a fly out: with two out it is the third, and the home side ahead ends the match.
        /// </summary>
        [Fact]
        public void AFoulPopUpCaughtOnTheFlyIsAnOut()
        {
            InMatch(net =>
            {
                SeasonManager season = Singleton<SeasonManager>.Inst;
                GameManager game = Load(net, PlayModuleType.Single, FieldType.Away, FieldType.Home, StateType.PlayerStatusView);
                GameInfo info = game.gameInfo;
                GamePlaySceneUI ui = EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)", true).GetComponent<GamePlaySceneUI>();
                ForceHit(game, 70f, -55f, 25f);
                bool ended = false;
                Run(net, 60000, () =>
                {
                    StateType state = game.GetGameState();
                    if (state == StateType.PlayerStatusView && Time.frameCount % 30 == 0)
                        Input.Tap();
                    if (state == StateType.Throw && !info.isSwing && game.ballMgr.pitchRatio > 0.75f)
                        ui.uiBatterCtrl.button_Swing.OnActionPress();
                    if (state == StateType.TurnEnd && !ended)
                    {
                        ended = true;
                        Assert.True(info.isFoul);
                        Assert.Equal(HitResult.FlyOut, info.hitResult);
                        Assert.Equal(3, info.outCount);
                    }
                    return season.status == SeasonStatus.MatchFinish;
                }, () => $"{game.GetGameState()} {info.hitResult} foul {info.isFoul} outs {info.outCount} strikes {info.strikeCount} frame {Time.frameCount}");

                Assert.True(ended);
            });
        }

        /// <summary>
        /// The user's pitcher walks the batter on purpose (the pitcher screen's balls button): the
        /// batter takes first base, the walk goes on his record, and the next batter comes up with
        /// the count cleared and the outs as they were.
        /// </summary>
        [Fact]
        public void AnIntentionalWalkPutsTheBatterOnFirstAndBringsUpTheNext()
        {
            InMatch(net =>
            {
                GameManager game = Load(net, PlayModuleType.Single, FieldType.Home, FieldType.Home, StateType.PlayerStatusView);
                GameInfo info = game.gameInfo;
                GamePlaySceneUI ui = EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)", true).GetComponent<GamePlaySceneUI>();
                Player batter = game.attackTeam.curBatter;
                int pitches = 0;
                Run(net, 90000, () =>
                {
                    StateType state = game.GetGameState();
                    if (state == StateType.PlayerStatusView && Time.frameCount % 30 == 0)
                        Input.Tap();
                    if (state == StateType.PitchAndSteal && !info.isPitchStart && game.attackTeam.curBatter == batter)
                    {
                        ui.uiPitcherCtrl.button_Balls.OnActionClick();
                        pitches++;
                    }
                    return game.attackTeam.curBatter != batter && state == StateType.PitchAndSteal;
                }, () => $"{game.GetGameState()} {info.hitResult} balls {info.ballCount} frame {Time.frameCount}");

                Assert.Equal(4, pitches);
                Assert.Same(batter, game.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B).m_Player);
                Assert.Equal(E_RUN_STATE.OnBase1B, batter.runState);
                Assert.Equal(1, batter.recorder.GetRecord(BatterRecord.Type.Balls));
                Assert.Equal(0, info.ballCount);
                Assert.Equal(2, info.outCount);
            });
        }

        /// <summary>
        /// While the user's side bats, the batter screen's defensive shift shows the other side's
        /// shift with its button locked: the user cannot change the fielding side's formation.
        /// </summary>
        [Fact]
        public void TheShiftButtonIsLockedWhileTheUserBats()
        {
            InMatch(net =>
            {
                GameManager game = Load(net, PlayModuleType.Single, FieldType.Away, FieldType.Home, StateType.PlayerStatusView);
                GamePlaySceneUI ui = EngineLoop.FindPath("MainUI/GamePlaySceneUI(Clone)", true).GetComponent<GamePlaySceneUI>();
                Run(net, 60000, () =>
                {
                    if (game.GetGameState() == StateType.PlayerStatusView && Time.frameCount % 30 == 0)
                        Input.Tap();
                    return game.GetGameState() == StateType.PitchAndSteal && ui.uiBatterCtrl?.formShiftUI != null && ui.uiBatterCtrl.formShiftUI.isActive;
                }, () => $"{game.GetGameState()} frame {Time.frameCount}");

                object mainButton = typeof(GameFormShiftUI).GetField("mainButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui.uiBatterCtrl.formShiftUI);
                Assert.False(((GameFormShiftUI.MainButton)mainButton).button_Object.isEnabled);
            });
        }

        /// <summary>
        /// A player's card shown again and again (the inning change's next batters, the lineups'
        /// and name cards at each batter), also while it is hidden, keeps its one card-kind effect
        /// and its one enchant mark and border, where a showing used to add more and the match
        /// slowed as they piled up.
        /// </summary>
        [Fact]
        public void ACardShownAHundredTimesKeepsOneOfEachEffect()
        {
            InMatch(net =>
            {
                GameManager game = Load(net, PlayModuleType.SingleAI, FieldType.Home, FieldType.Home, StateType.PitchAndSteal);
                GameObject root = new GameObject("cards");
                SmallCardItem card = UIUtil.GetPrefab<SmallCardItem>(root, AppResc.smallCardPrefab);
                for (int i = 0; i < 100; i++)
                {
                    root.SetActive(i % 2 == 0);
                    card.Apply(game.attackTeam.curBatter);
                }

                Assert.Single(card.GetComponentsInChildren<Unit.EffectPlayerCardBGUI>(true));
                Assert.Single(card.GetComponentsInChildren<Unit.EffectPlayerEnchantMarkUI>(true));
                Assert.Single(card.GetComponentsInChildren<Unit.EffectPlayerEnchantBorderUI>(true));
            });
        }

        // A match against the stand-in game server the game is connected to, torn down after play.
        static void InMatch(Action<NetworkManager> play, TextWriter log = null)
        {
            AppNetwork app = Singleton<AppNetwork>.Inst;
            NetworkManager net = Singleton<NetworkManager>.Inst;
            using (StandInServer stand = new StandInServer(app.packetKey, null) { log = log ?? Console.Out })
            {
                try
                {
                    Connect(net, stand);
                    play(net);
                }
                finally
                {
                    net.Disconnect(SERVER_TYPE.GSERVER);
                    Match.Instance.Destroy();
                    AppData.Destroy();
                }
            }
        }

        // The game's own hit forcing: the next contact leaves the bat at these up-down and
        // left-right angles and this force.
        static void ForceHit(GameManager game, float upDown, float leftRight, float force)
        {
            game.gameForce.Start();
            game.gameForce.hitForce.isForceHit = true;
            game.gameForce.hitForce.LHValue = upDown;
            game.gameForce.hitForce.LRValue = leftRight;
            game.gameForce.hitForce.hitForce = force;
        }

        // The login-less connection to a stand-in game server a match reports to, as the game
        // holds it by the time GamePlayScene loads.
        static void Connect(NetworkManager net, StandInServer stand)
        {
            AppConfig.Setting();
            AppData.Initialize();
            net.Initialize(Singleton<AppNetwork>.Inst);
            net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
            bool? connected = null;
            net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
            Run(net, 5000, () => connected != null);
        }

        // The two season teams of the lineup table (team 1 the user's side) at the top of the
        // ninth with two out, one side nine runs up, as GamePlayScene loads the match and starts it.
        static GameManager Load(NetworkManager net, PlayModuleType module, FieldType mine, FieldType ahead, StateType started, PlayStyle style = PlayStyle.All)
        {
            SeasonManager season = Singleton<SeasonManager>.Inst;
            season.Initialize();
            season.OnStatus(SeasonStatus.Playing);
            DataManager data = season.matchDataMgr;
            data.Initialize();
            FieldType other = mine == FieldType.Home ? FieldType.Away : FieldType.Home;
            TeamFactory.BuildSeasonAITeam(data, mine, 1, 0, 1, 1, true);
            TeamFactory.BuildSeasonAITeam(data, other, 2, 0, 1, 1, false);
            data.setInfo.stadiumID = 1;
            data.SetPlayStyle(style);
            data.SetModuleType(module);
            var loader = new GameLoader { playInning = 9, outCount = 2 };
            (ahead == FieldType.Away ? loader.awayTeamInfo : loader.homeTeamInfo).inningScore.Add(new xInningScore(1, 9));
            data.ApplyGameLoader(loader);
            GameData.OnMatchMode(GameMode.Season);
            SceneManager.LoadScene("GamePlayScene");
            Run(net, 90000, () => Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == started, () => $"{EngineLoop.sceneName} {Match.Instance.gameMgr?.GetGameState()}");
            return Match.Instance.gameMgr;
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
