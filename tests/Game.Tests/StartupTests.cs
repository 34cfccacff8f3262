using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartupTests
    {
        /// <summary>
        /// The first scene, started as the player starts it, runs its logo steps and loads the
        /// login scene through AppScene and the engine's scene loading.
        /// </summary>
        [Fact]
        public void LogoSceneLeadsToLoginScene()
        {
            SceneManager.LoadScene("LogoScene");
            EngineLoop.RunFrame();
            Assert.Equal("LogoScene", EngineLoop.sceneName);
            for (int frame = 0; frame < 300 && EngineLoop.sceneName != "LoginScene"; ++frame)
                EngineLoop.RunFrame();

            Assert.Equal("LoginScene", EngineLoop.sceneName);
            Assert.Equal(SceneType.LoginScene, AppScene.sceneType);

            // The login ends here: later tests' frames would go on signing in and connecting.
            SceneManager.LoadScene("StartupTests");
            EngineLoop.RunFrame();
        }
    }
}
