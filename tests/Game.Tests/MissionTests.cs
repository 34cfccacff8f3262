extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;
using StandInServer = server::GameServer.StandInServer;
using ServerKind = server::GameServer.ServerKind;

namespace Game.Tests
{
    // The mission and mailbox screens as a user runs them: the stand-in server answers from
    // tests/data/<job>, the scene is loaded through AppScene and its screens' own handlers are sent.
    public class MissionTests
    {
        /// <summary>
        /// The daily missions of the reply (1001 at 3/3, 1002 at 4/5) list from the table; receive
        /// all claims 1001 and the reward box shows its reward.
        /// </summary>
        [Fact]
        public void DailyMissionsListAndReceiveAllClaimsTheDoneOne()
        {
            using (var run = new SceneRun("daily-mission"))
            {
                run.Load(SceneType.MissionScene, (int)MissionSubScene.Type.Mission);
                Transform grid = run.Wait("MainUI/MissionSceneUI(Clone)/DailyMissionUI(Clone)/Grid");
                run.Until(() => grid.childCount >= 2);
                Assert.EndsWith("( 3/3 )", run.Label(grid.GetChild(0), "label_desc"));
                Assert.EndsWith("( 4/5 )", run.Label(grid.GetChild(1), "label_desc"));

                run.Send("MainUI/MissionSceneUI(Clone)/DailyMissionUI(Clone)", "OnAllReceive");
                Transform box = run.Wait("MainUI/MessageItemBox(Clone)");
                Assert.Contains("R_DAILY_MISSION_REWARD", run.log.ToString());
                Assert.EndsWith(" x 10", run.Label(box, "label_ItemName"));
                Assert.Equal(MissionDailyData.MissionDailyState.Complete, MissionDailyManager.Inst.GetMissionDailyData(1001).eState);
                Assert.Equal(1000, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            }
        }
    }

    // A stand-in server on the job's reply files, the game connected to it, and frames run with the
    // network pumped as AppNetwork's object pumps it.
    sealed class SceneRun : IDisposable
    {
        public readonly StringWriter log = new StringWriter();
        readonly StandInServer stand;
        readonly NetworkManager net = Singleton<NetworkManager>.Inst;

        public SceneRun(string job)
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "tests", "data")))
                dir = Path.GetDirectoryName(dir);
            AppNetwork app = Singleton<AppNetwork>.Inst;
            Environment.SetEnvironmentVariable("UNITY_PLACEHOLDER_ARRAY", "40");
            stand = new StandInServer(app.packetKey, Path.Combine(dir, "tests", "data", job)) { log = log };
            AppConfig.Setting();
            AppData.Initialize();
            net.Initialize(app);
            net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)stand.Listen(ServerKind.Game, 0));
            bool? connected = null;
            net.ConnectToServerEx(r => connected = r.bResult, SERVER_TYPE.GSERVER);
            Until(() => connected != null);
        }

        public void Load(SceneType scene, int subScene)
        {
            AppScene.Load(scene, subScene, true);
            Until(() => AppScene.sceneType == scene && AppScene.scene != null);
        }

        public Transform Wait(string path)
        {
            Until(() => EngineLoop.FindPath(path, true) != null);
            return EngineLoop.FindPath(path, true);
        }

        public void Send(string path, string method, object arg = null)
        {
            GameObject go = Wait(path).gameObject;
            if (arg == null)
                go.SendMessage(method);
            else
                go.SendMessage(method, arg);
            EngineLoop.RunFrame();
        }

        public string Label(Transform root, string name)
        {
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true))
            {
                if (label.name == name)
                    return label.text;
            }
            return null;
        }

        public void Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                net.Update();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done(), "timed out");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UNITY_PLACEHOLDER_ARRAY", null);
            net.Disconnect(SERVER_TYPE.GSERVER);
            AppData.Destroy();
            stand.Dispose();
        }
    }
}
