using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        const string Root = "MainUI/TeamCreateSceneUI(Clone)/";

        /// <summary>
        /// A new user who picks a team and takes the offered tutorial plays the in-game tutorial:
        /// TutorialLoader builds the picked team against the other one and GamePlayScene loads
        /// the tutorial match.
        /// </summary>
        [Fact]
        public void PickedTeamTakesTheInGameTutorial()
        {
            AppData.Initialize();
            try
            {
                SceneManager.LoadScene("TeamCreateScene");
                Run(() => EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)", true) != null);
                EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)", true).SendMessage("OnKoreanLeague");
                EngineLoop.FindPath(Root + "TeamSelectSceneUI_KBO(Clone)/grid", true).GetChild(0).SendMessage("OnClick");

                Transform box = EngineLoop.FindPath("MainUI/MessageBox(Clone)", true);
                Assert.Equal(Manage.Utility.GetString(992005), box.Find("BoxArea/Message").GetComponent<UILabel>().text);
                box.SendMessage("OnOk");
                Run(() => EngineLoop.sceneName == "GamePlayScene");

                TutorialManager tutorial = Singleton<TutorialManager>.Inst;
                Assert.Equal(TutorialInfoTBL.TYPE.InGame, tutorial.CurrentTutorial);
                Assert.Equal(Match.GameMode.Tutorial, tutorial.matchDataMgr.gameMode);
                Assert.Equal(1, tutorial.matchDataMgr.teamMgr.homeTeam.teamNo);
                Assert.Equal(2, tutorial.matchDataMgr.teamMgr.awayTeam.teamNo);
            }
            finally
            {
                Singleton<TutorialManager>.Inst.Clear();
                Singleton<TutorialManager>.Inst.matchDataMgr = null;
                AppData.Destroy();
            }
        }

        static void Run(System.Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
                EngineLoop.RunFrame();
            Assert.True(done(), "timed out");
        }
    }
}
