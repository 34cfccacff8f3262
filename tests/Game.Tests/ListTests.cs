using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ListTests
    {
        /// <summary>
        /// A list filled from its pool and emptied with RemoveAll, as the club and auction screens
        /// refresh theirs: the grid is left with no items (a deleted item left under the grid kept
        /// RemoveAll looping for ever).
        /// </summary>
        [Fact]
        public void RemoveAllEmptiesTheList()
        {
            GameObject root = new GameObject("ScrollView");
            GameObject grid = new GameObject("grid");
            grid.transform.parent = root.transform;
            GameObject prefab = new GameObject("item");
            Unit.ScrollViewUI list = root.AddComponent<Unit.ScrollViewUI>();
            typeof(Unit.ScrollViewUI).GetField("uiGrid", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, grid.AddComponent<UIGrid>());
            typeof(Unit.ScrollViewUI).GetField("listItemPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, prefab);
            try
            {
                list.AddItem();
                list.AddItem();
                Assert.Equal(2, grid.transform.childCount);

                Assert.True(Task.Run(list.RemoveAll).Wait(5000), "RemoveAll never ends");
                Assert.Equal(0, grid.transform.childCount);
                Assert.Equal(0, list.Count);
            }
            finally
            {
                Object.Destroy(root);
                Object.Destroy(prefab);
                EngineLoop.RunFrame();
            }
        }
    }
}
