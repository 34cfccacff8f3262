using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests
    {
        /// <summary>
        /// The main menu's mission button loads the mission scene through AppScene and the engine;
        /// the mission scene opens on its lobby, kept in the history after the main menu. Both
        /// scenes' screens are shown.
        /// </summary>
        [Fact]
        public void MissionButtonOpensMissionLobby()
        {
            SceneManager.LoadScene("MainMenuScene");
            EngineLoop.RunFrame();
            MainMenuScene menu = Object.FindObjectOfType<MainMenuScene>();
            Assert.Equal(SceneType.MainMenuScene, AppScene.sceneType);
            Assert.NotNull(EngineLoop.FindPath("MainUI/MainMenuSceneUI(Clone)", false));

            menu.OnClickAction(MainMenuSceneUI.BTN.Mission);
            for (int frame = 0; frame < 10 && EngineLoop.sceneName != "MissionScene"; ++frame)
                EngineLoop.RunFrame();
            EngineLoop.RunFrame();

            MissionScene mission = Object.FindObjectOfType<MissionScene>();
            Assert.Equal(SceneType.MissionScene, AppScene.sceneType);
            Assert.Same(mission, AppScene.scene);
            Assert.Equal(1, Singleton<AppScene>.Inst.stackCount);
            Assert.IsType<MissionLobby>(mission.sceneMgr.currentObject);
            Assert.NotNull(EngineLoop.FindPath("MainUI/MissionSceneUI(Clone)", false));
        }
    }
}
