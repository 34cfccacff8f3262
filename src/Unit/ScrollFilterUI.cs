/*
 * Fills a scroll view's grid with count pooled copies of a prefab and toggles a separate filter
 * box open and closed when the notice object is clicked. Awake gives notice a collider and a click
 * trigger that runs the toggle and then the configured sound. Apply, which Start also calls, makes
 * sure that setup has happened, creates the pool once, fills the grid through Refresh and closes
 * the filter box. Refresh returns the pooled children before re-adding them, and lst tracks the
 * current items for Get.
 */
namespace Unit
{
    using UnityEngine;
    using System.Collections.Generic;

    [RequireComponent(typeof(UIPanel))]
    public class ScrollFilterUI : UIBase
    {
        public Sound sound = Sound.None;
        public int count;
        public GameObject filterBox;
        public UIScrollView sv;
        public UIGrid grid;
        public GameObject prefab;
        public GameObject notice;

        private GameObjectPool goPool;
        private List<GameObject> lst;
        private EventDelegate onClickSound = null;
        private EventDelegate onClickFilter = null;
        private EventDelegate onCloseFilter = null;

        private bool isInit = false;
        private bool isOpened = false;

        public enum Sound
        {
            None,
            Ok,
            MenuSelect,
            Close,
        }

        /// <summary>
        /// Returns pooled children to the pool before dropping references. It runs from OnDestroy.
        /// </summary>
        public override void Clear()
        {
            ClearPool();

            goPool = null;
            lst = null;
            onClickFilter = null;
            onClickSound = null;
            onCloseFilter = null;
        }

        void Awake()
        {
            if (isInit)
                return;

            lst = new List<GameObject>();

            onClickFilter = new EventDelegate(OnClickFilter);
            onClickSound = new EventDelegate(OnClickSound);
            onCloseFilter = new EventDelegate(OnCloseFilter);

            NGUITools.AddWidgetCollider(notice);
            UIEventTrigger uiTrigger = notice.AddComponent<UIEventTrigger>();
            uiTrigger.onClick.Add(onClickFilter);
            uiTrigger.onClick.Add(onClickSound);

            isInit = true;
        }

        void Start()
        {
            Apply();
        }

        private void OnDestroy()
        {
            Clear();
        }

        /// <summary>
        /// Returns null for an index at or past the end of the item list. Otherwise it returns the
        /// component of type T on that item.
        /// </summary>
        public T Get<T>(int idx) where T : MonoBehaviour
        {
            if (idx >= lst.Count) return null;
            return lst[idx].GetComponent<T>();
        }

        public void Apply()
        {
            // Runs the Awake setup if Unity has not yet called it, for example when Apply is
            // called first. The isInit flag keeps the setup from running twice.
            if (isInit == false)
                Awake();

            if (null == goPool)
                goPool = GameObjectPool.MakeComponent(this.gameObject, prefab, count, 1);

            Refresh();

            isOpened = false;
            UIUtil.SetActive(filterBox, false);
        }

        /// <summary>
        /// Each added item triggers a grid reposition. The scroll view then returns to its start
        /// position.
        /// </summary>
        public void Refresh()
        {
            ClearPool();

            for (int i = 0; i < count; i++)
            {
                AddItem();

                if (null != grid)
                    grid.Reposition();
            }

            if (null != sv)
                sv.ResetPosition();
        }

        /// <summary>
        /// Returns null and adds nothing when the pool or grid is missing or the pool yields no
        /// object.
        /// </summary>
        private GameObject AddItem()
        {
            if (null == goPool || null == grid)
                return null;

            GameObject obj = goPool.AddChild(grid.gameObject);
            if (null == obj)
                return null;

            lst.Add(obj);
            return obj;
        }

        private void ClearPool()
        {
            if (goPool.Remove(grid.gameObject))
                grid.Reposition();

            if (null != lst)
                lst.Clear();
        }

        private bool IsClick(GameObject hoveredObj)
        {
            if (this == hoveredObj)
                return true;

            for (int i = 0; i < lst.Count; ++i)
            {
                if (hoveredObj == lst[i])
                    return true;
            }
            return false;
        }

        private void OnClickSound()
        {
            // Sound.None plays nothing, and Close plays the cancel effect.
            switch (sound)
            {
                case Sound.Ok:
                    AppSound.PlayUISound(UIEffectSound.Ok);
                    break;
                case Sound.MenuSelect:
                    AppSound.PlayUISound(UIEffectSound.MenuSelect);
                    break;
                case Sound.Close:
                    AppSound.PlayUISound(UIEffectSound.Cancel);
                    break;
            }
        }

        private void OnClickFilter()
        {
            if (!isOpened) OnOpenFilter();
            else OnCloseFilter();
        }

        /// <summary>
        /// Opening and closing do nothing when the box is already in that state, which keeps
        /// isOpened in step with the box.
        /// </summary>
        public void OnOpenFilter()
        {
            if (isOpened)
                return;

            isOpened = true;
            UIUtil.SetActive(filterBox, true);
        }

        public void OnCloseFilter()
        {
            if (!isOpened)
                return;

            isOpened = false;
            UIUtil.SetActive(filterBox, false);
        }
    }
}
