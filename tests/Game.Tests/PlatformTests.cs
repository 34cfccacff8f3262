using Lorrotix.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests : System.IDisposable
    {
        // The login ends with each test: later tests' frames would go on connecting to a server.
        public void Dispose()
        {
            SceneManager.LoadScene("PlatformTests");
            EngineLoop.RunFrame();
        }

        /// <summary>
        /// The login scene inits the sign-in SDK and logs in automatically (GPSDK.Login through the
        /// device plugin); the plugin's didFinishedLogin reaches Authentication through GPListener,
        /// which moves the login on past authentication with the guest signed in.
        /// </summary>
        [Fact]
        public void LoginSceneSignsInTheGuest()
        {
            RunLoginSceneUntilSignedIn();

            Assert.Equal(LoginSceneSeq.PatchComplete, LoginStep());
            Assert.Equal(1000, LoginState.platformType);
            GPUser user = GPSDK.getUser();
            Assert.Equal("1000001", user.uid);
            Assert.Equal("guest_1000001", user.platformUID);
        }

        /// <summary>
        /// The step the login scene's state machine is in.
        /// </summary>
        static LoginSceneSeq LoginStep()
        {
            LoginScene scene = Object.FindObjectOfType<LoginScene>();
            var steps = (TStateManager<LoginSceneSeq>)typeof(LoginScene)
                .GetField("loginStateMgr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(scene);
            return steps.currentState;
        }

        /// <summary>
        /// Starts the game as the player does and runs it until the login scene has left
        /// authentication (or gives up).
        /// </summary>
        static void RunLoginSceneUntilSignedIn()
        {
            SceneManager.LoadScene("LogoScene");
            for (int frame = 0; frame < 600; ++frame)
            {
                EngineLoop.RunFrame();
                if (EngineLoop.sceneName == "LoginScene" && LoginSceneSeq.Authentication < LoginStep())
                    break;
            }
        }
    }
}
