using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // Clicks as the player's `send PATH OnClick` delivers them, answered by the game's UI scripts.
    public class UiClickTests
    {
        /// <summary>
        /// The stadium viewer scene builds its camera list itself, each entry wired back to the
        /// viewer; a click on an entry sets that camera and closes the list, turning its toggle off.
        /// </summary>
        [Fact]
        public void StadiumViewerCameraButtonClosesTheListToggle()
        {
            SceneManager.LoadScene("StadiumViewer");
            try
            {
                for (int frame = 0; frame < 3; ++frame)
                    EngineLoop.RunFrame();

                UIToggle toggle = EngineLoop.FindPath("StadiumViewer/toggle", true).GetComponent<UIToggle>();
                GameObject camList = EngineLoop.FindPath("StadiumViewer/camList", true).gameObject;
                toggle.SendMessage("OnClick");
                Assert.True(toggle.value);

                EngineLoop.FindPath("StadiumViewer/grid_IG/TraceCamera_01", true).SendMessage("OnClick");
                Assert.False(toggle.value);
                Assert.False(camList.activeSelf);
            }
            finally
            {
                // The viewer loads the game's tables; later tests load their own.
                AppData.Destroy();
            }
        }

        /// <summary>
        /// The club screen's tabs: ClubMainTapUI wires each tab toggle to its own click handler,
        /// which hands the tab's page on; the clicked tab is the one on.
        /// </summary>
        [Fact]
        public void ClubTabsAnswerClicksWithTheirPage()
        {
            GameObject root = new GameObject("TapUI");
            ClubMainTapUI tapUI = root.AddComponent<ClubMainTapUI>();
            var tabs = new UIToggle[2];
            for (int i = 0; i < tabs.Length; ++i)
            {
                GameObject tab = new GameObject("Tab" + i);
                tab.transform.parent = root.transform;
                tabs[i] = tab.AddComponent<UIToggle>();
                tabs[i].group = 7;
            }
            typeof(ClubMainTapUI).GetField("tabs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tapUI, tabs);
            tapUI.Init();
            int page = -1;
            tapUI.onClick = type => page = type;

            tabs[1].SendMessage("OnClick");
            Assert.Equal((int)ClubMainSceneUI.UIType.Member, page);
            Assert.True(tabs[1].value);

            tabs[0].SendMessage("OnClick");
            Assert.Equal((int)ClubMainSceneUI.UIType.MyInfo, page);
            Assert.True(tabs[0].value);
            Assert.False(tabs[1].value);
            Object.Destroy(root);
        }
    }
}
