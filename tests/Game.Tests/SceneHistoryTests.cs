/*
 * Checks the history that TSceneManager keeps, using scenes that only log their enter and exit
 * calls. The log shows that each switch exits the old scene before entering the new one.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class SceneHistoryTests
    {
        enum Scene { A, B, C, Root }

        class FakeScene : TSceneManager<Scene>.IScene
        {
            public readonly List<string> log;
            readonly string name;
            /// <summary>
            /// Every scene is a back scene by default, and only Root is marked as the root.
            /// </summary>
            public FakeScene(string name, List<string> log, bool root = false, bool back = true)
            { this.name = name; this.log = log; isRootScene = root; isBackScene = back; }
            public bool isRootScene { get; }
            public bool isBackScene { get; }
            public void Enter() { log.Add("enter " + name); }
            public void Execute() { }
            public void Exit() { log.Add("exit " + name); }
        }

        [Fact]
        public void ChangeKeepsHistoryThatReturnWalksBack()
        {
            var log = new List<string>();
            var mgr = new TSceneManager<Scene>();
            mgr.Add(Scene.A, new FakeScene("A", log));
            mgr.Add(Scene.B, new FakeScene("B", log));
            mgr.Add(Scene.C, new FakeScene("C", log));
            mgr.Add(Scene.Root, new FakeScene("Root", log, root: true));

            Assert.True(mgr.Change(Scene.B, true));
            Assert.True(mgr.Change(Scene.C, false));
            // After changing to B and then to C, one scene is on the history stack. Changing to
            // the scene already current is refused and logs nothing.
            Assert.Equal(1, mgr.stackCount);
            Assert.False(mgr.Change(Scene.C, false));

            // Return goes back to B and empties the stack, so a second Return has nothing to walk
            // back to.
            Assert.True(mgr.Return());
            Assert.Equal(Scene.B, mgr.currentScene);
            Assert.Equal(0, mgr.stackCount);
            Assert.False(mgr.Return());

            mgr.Change(Scene.A, false);
            // Entering the root scene leaves the history empty.
            mgr.Change(Scene.Root, false);
            Assert.Equal(0, mgr.stackCount);
            Assert.Equal(new[] { "enter B", "exit B", "enter C", "exit C", "enter B", "exit B", "enter A", "exit A", "enter Root" }, log);
        }
    }
}
