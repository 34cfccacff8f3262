/*
 * Builds an NGUI drop-down list: a generated toggle widget whose click opens or closes a row of
 * pooled items that slide out from it with position tweens. Apply must run first; it creates the
 * pool, fills the item list and hides every item. Opening and closing share the isOpened and
 * isPlaying flags. Only the last item's tween carries a finish callback, which sets the flags,
 * raises the finish events and swaps itself for the opposite callback. While the list is open, a
 * mouse release that IsClick does not match closes it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Unit
{
    [RequireComponent(typeof(UIPanel))]
    public class MenuListUI : UIBase
    {
        /// <summary>
        /// Axis and sign along which items spread from the anchor position; SetTweenPosition
        /// applies it.
        /// </summary>
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right,
        }

        /// <summary>
        /// Selects which UI sound OnClickSound plays on a toggle click; None plays nothing.
        /// </summary>
        public enum SoundType
        {
            None,
            OK,
            MenuSelect,
        }

        /// <summary>
        /// Item template for the pool; Refresh creates count items from it.
        /// </summary>
        public GameObject prefab;
        /// <summary>
        /// Optional anchor whose local position is the base of every item's target; null uses the
        /// origin.
        /// </summary>
        public GameObject parent;
        public int count;
        public Direction listDir;

        /// <summary>
        /// Spacing per item along the list direction; item i ends (i+1) cells from the anchor.
        /// </summary>
        public int cellWidth = 200;
        public int cellHeight = 200;
        /// <summary>
        /// Seconds each item tween takes, reapplied on every open.
        /// </summary>
        public float duration = 0.1f;

        /// <summary>
        /// Size of the generated toggle widget and of its collider, read once in Awake.
        /// </summary>
        public int itemWidth = 100;
        public int itemHeight = 100;

        public SoundType soundType = SoundType.None;

        /// <summary>
        /// Handlers run at the start and at the end of the open and close animations.
        /// </summary>
        public List<EventDelegate> onOpenStart = new List<EventDelegate>();
        public List<EventDelegate> onOpenFinish = new List<EventDelegate>();
        public List<EventDelegate> onCloseStart = new List<EventDelegate>();
        public List<EventDelegate> onCloseFinish = new List<EventDelegate>();

        private GameObjectPool goPool;

        private UIWidget wgList;
        private UIWidget wgBack;

        /// <summary>
        /// Items currently taken from the pool, in list order; the last entry carries the finish
        /// callback.
        /// </summary>
        private BetterList<GameObject> mList;

        private EventDelegate onClickMenu;
        private EventDelegate onClickSound;
        private EventDelegate onCloseMenu;
        /// <summary>
        /// Cached so the same delegate instance can be added to and removed from the last tween's
        /// finish list.
        /// </summary>
        private EventDelegate forwardEvent;
        private EventDelegate reverseEvent;

        private GameObject goList { get { return wgList.gameObject; } }
        private GameObject goBack { get { return wgBack.gameObject; } }

        /// <summary>
        /// Becomes true only when the open animation finishes, and false again when the close
        /// animation finishes.
        /// </summary>
        public bool isOpened
        {
            get;
            private set;
        }

        /// <summary>
        /// True while an open or close animation runs; OnOpenMenu and OnCloseMenu ignore calls
        /// while it is set.
        /// </summary>
        public bool isPlaying
        {
            get;
            private set;
        }

        private bool isInit
        {
            get;
            set;
        }

        // Use this for initialization
        void Awake()
		{
            // Apply can run Awake early, so this guard keeps a second call from adding another
            // toggle widget.
            if (isInit) return;

            mList = new BetterList<GameObject>();

            forwardEvent = new EventDelegate(OnFinishForward);
            reverseEvent = new EventDelegate(OnFinishReverse);

            onClickMenu = new EventDelegate(OnClickMenu);
            onClickSound = new EventDelegate(OnClickSound);
            onCloseMenu = new EventDelegate(OnCloseMenu);

            // The toggle is a child widget named _GoList_; items are later parented under it.
            wgList = NGUITools.AddChild<UIWidget>(gameObject);
            wgList.name = "_GoList_";
            wgList.depth = 1;
            wgList.width = itemWidth;
            wgList.height = itemHeight;

            // The collider lets the widget receive clicks; each click runs the toggle handler
            // first and then the sound handler.
            NGUITools.AddWidgetCollider(goList);
            UIEventTrigger trigger = goList.AddComponent<UIEventTrigger>();
            trigger.onClick.Add(onClickMenu);
            trigger.onClick.Add(onClickSound);

            isInit = true;
        }

		void Start()
		{
            Apply();
		}

        void Update()
        {
            if (!isOpened) return;

            // On any left mouse release while open, a release outside the UI, or over UI that
            // IsClick does not match, closes the list.
            if (Input.GetMouseButtonUp(0))
            {
                if (!UICamera.isOverUI || !IsClick(UICamera.hoveredObject))
                {
                    OnCloseMenu();
                }
            }
        }

        void OnDestroy()
        {
            Clear();
        }

        public override void Clear()
        {
            ClearItem();
            goPool = null;

            mList     = null;
            wgList    = null;
            wgBack    = null;
            onClickMenu = null;
            onCloseMenu = null;
            forwardEvent = null;
            reverseEvent = null;
        }

        public GameObject Get(int idx)
        {
            // An index at or past the item count returns null instead of throwing.
            return idx >= mList.size ? null : mList[idx];
        }

        public T Get<T>(int idx) where T : MonoBehaviour
        {
            return idx >= mList.size ? null : mList[idx].GetComponent<T>();
        }

        public void Apply()
        {
            // Lets Apply be called before Awake has run.
            if (!isInit)
            {
                Awake();
            }

            // The pool is created once and reused on later Apply calls.
            if (goPool == null)
            {
                goPool = GameObjectPool.MakeComponent(gameObject, prefab, count, 1);
            }

            // After rebuilding, the flags are reset and every item is hidden, so the list starts
            // closed.
            Refresh();

            isOpened  = false;
            isPlaying = false;

            for (int i = 0; i < mList.size; i++)
            {
                mList[i].SetActive(false);
            }
        }

        public void Refresh()
        {
            // Items are rebuilt from scratch, so mList holds at most count entries.
            ClearItem();

            for (int i = 0; i < count; i++)
            {
                AddItem();
            }
        }

        public void SetEnable(bool bEnable)
        {
            // Only the toggle's collider is switched, so clicks on it stop or resume; items
            // already shown are untouched.
            BoxCollider list_coll = goList.GetComponent<BoxCollider>();
            list_coll.enabled = bEnable;
        }

        GameObject AddItem()
        {
            if (goPool == null || goList == null) return null;

            GameObject item = goPool.AddChild(goList);
            // A null from the pool skips the item, so mList can end up shorter than count.
            if (item == null) return null;
            // Each item starts at the toggle's origin, which matches the tween's from value.
            item.transform.localPosition = Vector3.zero;

            TweenPosition tween = item.GetComponent<TweenPosition>();
            // Opening and closing rely on a TweenPosition, so one is added when the prefab lacks
            // it.
            if (tween == null)
            {
                item.AddComponent<TweenPosition>();
            }

            mList.Add(item);

            return item;
        }

        public void ClearItem()
        {
            // Before Apply the pool is null, and only the list is emptied.
            if (goPool != null)
                goPool.Remove(goList);

            if (mList != null)
                mList.Clear();
        }

        bool IsClick(GameObject hoveredObject)
        {
            if (hoveredObject == this) return true;

            for (int i = 0; i < mList.size; i++)
            {
                if (hoveredObject == mList[i]) return true;
            }

            return false;
        }

        void OnClickMenu()
        {
            // Calls made while a tween runs are dropped by the guards in OnOpenMenu and
            // OnCloseMenu.
            if (!isOpened)
            {
                OnOpenMenu();
            }
            else
            {
                OnCloseMenu();
            }
        }

        void OnClickSound()
        {
            switch (soundType)
            {
                case SoundType.OK:
                {
                    AppSound.PlayUISound(UIEffectSound.Ok);
                }
                break;

                case SoundType.MenuSelect:
                {
                    AppSound.PlayUISound(UIEffectSound.MenuSelect);
                }
                break;

                default:
                break;
            }
        }

        public void OnOpenMenu()
        {
            if (isOpened || isPlaying) return;

            isPlaying = true;

            for (int i = 0; i < mList.size; i++)
            {
                GameObject item = mList[i];
                item.SetActive(true);

                TweenPosition tween = item.GetComponent<TweenPosition>();
                if (tween != null)
                {
                    // Targets are recomputed on every open, so changes to parent, spacing or
                    // duration take effect then. Only the last item gets forwardEvent; all tweens
                    // share one duration.
                    SetTweenPosition(tween, i, (i == mList.size-1) ? forwardEvent : null);
                    tween.PlayForward();
                }
            }

            EventDelegate.Execute(onOpenStart);
        }

        public void OnCloseMenu()
        {
            // Closing needs a finished open; a close during any animation is ignored.
            if (!isOpened || isPlaying) return;

            isPlaying = true;

            for (int i = 0; i < mList.size; i++)
            {
                GameObject item = mList[i];
                TweenPosition tween = item.GetComponent<TweenPosition>();
                if (tween != null)
                {
                    // Reverse plays back to the origin; by now the last item's finish list holds
                    // reverseEvent, put there by OnFinishForward.
                    tween.PlayReverse();
                }
            }

            EventDelegate.Execute(onCloseStart);
        }

        void SetTweenPosition(TweenPosition tween, int idx, EventDelegate onFinish)
        {
            Vector3 from = Vector3.zero;
            // Example: listDir Up, cellHeight 200, parent at (0, 50, 0) gives item 0 the target
            // (0, 250, 0) and item 1 the target (0, 450, 0).
            Vector3 to   = parent != null ? parent.transform.localPosition : Vector3.zero;

            switch (listDir)
            {
                case Direction.Up:    to.y += cellHeight*(idx+1); break;
                case Direction.Down:  to.y -= cellHeight*(idx+1); break;
                case Direction.Left:  to.x -= cellWidth*(idx+1); break;
                case Direction.Right: to.x += cellWidth*(idx+1); break;
            }

            tween.from     = from;
            tween.to       = to;
            tween.duration = duration;

            if (onFinish != null)
            {
                tween.AddOnFinished(onFinish);
            }
        }

        void OnFinishForward()
        {
            // Swapping the callback makes the tween's next finish, the reverse play, run
            // OnFinishReverse instead.
            TweenPosition tween = mList[mList.size-1].GetComponent<TweenPosition>();
            tween.RemoveOnFinished(forwardEvent);
            tween.AddOnFinished(reverseEvent);

            // onOpenFinish runs before isOpened is set, so its handlers still read false.
            EventDelegate.Execute(onOpenFinish);

            isOpened  = true;
            isPlaying = false;
        }

        void OnFinishReverse()
        {
            TweenPosition tween = mList[mList.size-1].GetComponent<TweenPosition>();
            tween.RemoveOnFinished(reverseEvent);
            tween.AddOnFinished(forwardEvent);

            // Items are hidden only after the reverse has finished, so they stay visible while
            // sliding back.
            for (int i = 0; i < mList.size; i++)
            {
                GameObject item = mList[i];
                item.SetActive(false);
            }

            EventDelegate.Execute(onCloseFinish);

            isOpened  = false;
            isPlaying = false;
        }
    }
}
