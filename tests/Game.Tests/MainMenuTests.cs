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

        /// <summary>
        /// A club member's main menu shows the icon of the member's rank (ClubAuthorityTBL's row
        /// for it).
        /// </summary>
        [Fact]
        public void ClubMemberSeesRankIcon()
        {
            ClubManager clubs = Singleton<ClubManager>.Inst;
            // what the login's CDN step leaves: the app config, club open
            var config = typeof(LoginStateCDNCheck).GetProperty("appConfig");
            object loaded = config.GetValue(null);
            config.SetValue(null, new Garlania.Service.Patch.AppConfigJson { club = true });
            AppData.Initialize();
            try
            {
                clubs.Initialize();
                clubs.clubBase.clubKey = 77;
                clubs.myMemberInfo.authLevel = ClubMemberLevel.Manager;
                SceneManager.LoadScene("MainMenuScene");
                MainMenuScene menu = null;
                for (int frame = 0; frame < 10 && menu?.sceneUI == null; ++frame)
                {
                    EngineLoop.RunFrame();
                    menu = Object.FindObjectOfType<MainMenuScene>();
                }
                Assert.Equal("club_auth_1", menu.sceneUI.sprite_ClubIcon.spriteName);
            }
            finally
            {
                clubs.Initialize();
                AppData.Destroy();
                config.SetValue(null, loaded);
            }
        }
    }
}
