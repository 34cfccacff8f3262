/*
 * Runs an NGUI scroll list in one of two modes: pooled items under a grid, or a wrap-content list
 * driven by callbacks. In the pooled mode, AddItem lazily creates a GameObjectPool, parents each
 * new item under the grid transform and records it in mList. DestroyItem removes the item from
 * mList and hands it back to the pool. In the wrap mode, SetWrapContents sets the index range and
 * routes each item refresh through OnInitializeItem, which turns NGUI's real index into a
 * non-negative index before calling onWrapUpdate and, at the last index, onWrapFinish.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Unit
{
	[System.Serializable]
	public class ScrollViewUI : UIBase
	{
		/// <summary>
		/// Inspector references; most members check these for null before use.
		/// </summary>
		[SerializeField] UIScrollView uiScrollView = null;
		[SerializeField] UIGrid uiGrid = null;
		[SerializeField] UIWrapContent uiWrapContents = null;
		[SerializeField] GameObject listItemPrefab = null;

		/// <summary>
		/// Cache behind transRoot, filled on first access.
		/// </summary>
		Transform mTransRoot = null;

		/// <summary>
		/// When true, each OnEnable snaps the scroll view back with ResetPosition.
		/// </summary>
		public bool isEnableReset = true;

		// 리스트 C.RAM Garbage 피하기위해서서.. 숫자들이 Count 안맞을시 바로 잡아줄려고...
		BetterList<GameObject> mList = new BetterList<GameObject>();

		public UIScrollView scrollView			{ get { return uiScrollView; } }
		public UIGrid grid						{ get { return uiGrid; } }
		public UIWrapContent wrapContents		{ get { return uiWrapContents; } }
		public GameObject gridObject			{ get { return (uiGrid != null) ? uiGrid.gameObject : null; } }
		public GameObject prefab				{ get { return listItemPrefab; } }

		/// <summary>
		/// Created once by MakeGameObjectPool and kept for the component's lifetime.
		/// </summary>
		public GameObjectPool goPool			{ get; private set; }

		public UIWrapContent.OnInitializeItem onWrapUpdate		{ get; set; }
		public System.Action	onWrapFinish		{ get; set; }
		/// <summary>
		/// Highest wrap index, which is the item count minus one, set by SetWrapContents.
		/// </summary>
		int						wrapLength			{ get; set; }

		Transform transRoot
		{
			get 
			{
				// A null result is not cached for good: if the grid was missing, the next access
				// tries again.
				if (mTransRoot == null)
				{
					mTransRoot = (uiGrid != null) ? uiGrid.transform : null;
				}
				return mTransRoot;
			}
		}

		public BetterList<GameObject> list		{ get { return mList; } }

		/// <summary>
		/// Counts tracked items in mList, while FindItem and RemoveItem(int) index transform
		/// children instead.
		/// </summary>
		public int Count						{ get { return mList.size; } }

		public bool repositionNow
		{
			set
			{
				if(uiGrid != null)
				{
					uiGrid.repositionNow = value;
				}
			}
		}

		void OnEnable()
		{
			if(isEnableReset)
			{
				ResetPosition();
			}
		}

		/// <summary>
		/// Only the first call builds the pool, so later calls ignore initCnt and stepCnt.
		/// </summary>
		public void  MakeGameObjectPool(int initCnt = 10, int stepCnt = 5)
		{
			if (goPool == null)
			{
				goPool = GameObjectPool.MakeComponent(gameObject, prefab, initCnt, stepCnt);
			}
		}

		public T AddItem<T>() where T : MonoBehaviour
		{
			var go = AddItem();
			return (go != null) ? go.GetComponent<T>() : null;
		}

		public GameObject AddItem ()
		{
			if(transRoot == null || listItemPrefab == null)
			{
				return null;
			}

			// If no pool was made beforehand, the defaults of 10 initial and 5 step objects apply.
			MakeGameObjectPool ();

			GameObject 	go = goPool.AddChild(gridObject);
			if(go == null)
			{
				return null;
			}

			Transform t	= go.transform;

			// Resets the local transform so that only the grid decides the item's placement;
			// copying the layer keeps the item on the same camera layer as the list.
			t.parent		= transRoot;
			t.localPosition	= Vector3.zero;
			t.localRotation	= Quaternion.identity;
			t.localScale	= Vector3.one;
			go.layer		= this.gameObject.layer;
			if(uiGrid != null)
			{
				// Asks the grid to lay out its children again on its next update.
				uiGrid.repositionNow	= true;
			}

			list.Add(go);
			return go;
		}

		/// <summary>
		/// idx is a child index in the hierarchy, not a position in mList.
		/// </summary>
		public void RemoveItem(int idx)
		{
			if(idx < 0 || transRoot.childCount <= idx)
			{
				return;
			}

			DestroyItem(transRoot.GetChild(idx));
		}

		public void RemoveItem<T>(T component) where T : MonoBehaviour
		{
			if(transRoot == null)
			{
				return;
			}

			// Linear scan in which only the first matching child is destroyed.
			for(int ix = 0; ix < transRoot.childCount; ++ix)
			{
				Transform t	= transRoot.GetChild(ix);
				T target	= t.GetComponent<T>();
				if(target.Equals(component)) // component == null 일 경우 체크하지 않음... 실제 DestroyObject 할 시 유니티에서 null로 체크되게 되어 있는데...
				{
					DestroyItem(t);
					return;
				}
			}
		}

		public void RemoveAll()
		{
			if(transRoot == null)
			{
				return;
			}

			// Always takes child 0, so the loop ends only if each pool Delete takes that child out
			// from under transRoot.
			while(0 < transRoot.childCount)
			{
				DestroyItem (transRoot.GetChild (0));
			}
		}

		void DestroyItem(Transform t)
		{
			if(t != null)
			{
				list.Remove(t.gameObject);
				goPool.Delete(t.gameObject);
			}
		}

		public T FindItem<T>(int idx) where T : MonoBehaviour
		{
			var go = FindItem(idx);
			return (go != null) ? go.GetComponent<T>() : null;
		}

		public GameObject FindItem(int idx)
		{
			if(idx < 0 || transRoot.childCount <= idx)
			{
				return null;
			}

			Transform t	= transRoot.GetChild(idx);

			return t.gameObject;
		}

		[ContextMenu("UIScrollView ResetPosition")]
		public void ResetPosition()
		{
			if(uiScrollView != null)
			{
				uiScrollView.ResetPosition();
			}
		}

		/// <summary>
		/// Recomputes the bounds, then drags to the content pivot: a pivot offset of (0, 1) gives
		/// drag amounts (0, 0). It passes false as the third argument, whereas SetDragAmount passes
		/// true.
		/// </summary>
		public void ResetPos()
		{
			if(uiScrollView != null)
			{
				uiScrollView.InvalidateBounds();
				Vector2 pivotOffset = NGUIMath.GetPivotOffset(uiScrollView.contentPivot);
				uiScrollView.SetDragAmount(pivotOffset.x, 1f - pivotOffset.y, false);
			}
		}

		[ContextMenu("UIGrid Reposition")]
		public void Reposition()
		{
			if(uiGrid != null)
			{
				uiGrid.Reposition();
			}
		}

		public void SetDragAmount(float x, float y)
		{
			if(scrollView != null)
			{
				scrollView.SetDragAmount(x, y, true);
			}
		}

		public void ConstrainWithinPanel()
		{
			if(uiGrid != null)
			{
				uiGrid.ConstrainWithinPanel();
			}
		}

		public void UpdatePosition()
		{
			if(scrollView != null)
			{
				scrollView.UpdatePosition();
			}
		}

		/// <summary>
		/// Only stores the mode; it takes effect at the next reposition.
		/// </summary>
		public void SortingGrid(UIGrid.Sorting sort)
		{
			if(uiGrid != null)
			{
				uiGrid.sorting = sort;
			}
		}

		public void SortingScroll(bool bDragFit, UIWidget.Pivot pivotType)
		{
			if(null != uiScrollView)
			{
				scrollView.disableDragIfFits = bDragFit;
				scrollView.contentPivot = pivotType;
			}

			ResetPosition();
		}

		/// <summary>
		/// Compares the total cell width with the panel view width. Example: cellWidth 100 and 5
		/// items give 500; a view of 400 keeps drag and the given pivot, while a view of 600
		/// centres the content and disables drag when it fits.
		/// </summary>
		public void SortCenterPivot(UIWidget.Pivot pivotType = UIWidget.Pivot.TopLeft)
		{
			int sumX = (int)grid.cellWidth * Count;
			if(scrollView.panel.GetViewSize().x <= sumX)			SortingScroll(false, pivotType);   //전체 길이가 uiPanel 길이보다 크다면 왼쪽으로 정렬
			else 													SortingScroll(true, UIWidget.Pivot.Center);    //아니면 중앙으로 정렬
		}

		public void SetWrapContents(int length)
		{
			if(uiWrapContents == null)
			{
				return;
			}

			// Example: a length of 10 gives 9, and a length of 0 or 1 gives 0.
			wrapLength	= Mathf.Max(0, length - 1);

			// Horizontal lists use 0..9, and vertical lists use -9..0. Other arrangements keep
			// their old range but still get the callback.
			switch (uiGrid.arrangement)
			{
				case UIGrid.Arrangement.Horizontal:
					// UIWrapContent는 항상 첫번째 인덱스가 0부터 순서대로 매겨져 있다고 가정 cf) RealIndex
					uiWrapContents.minIndex = 0;
					uiWrapContents.maxIndex = wrapLength;
					break;
				case UIGrid.Arrangement.Vertical:
					uiWrapContents.minIndex = -wrapLength;
					uiWrapContents.maxIndex = 0;
					break;
			}
			uiWrapContents.onInitializeItem = OnInitializeItem;
		}

		void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			// 가운데 센터를 0으로 잡기 위해서 (센터 index 값이 0이고 index가 증가할때마다 1씩 늘어남)
			// 깔끔한 setindex를 위해 (index 0부터 index 값이 1씩 늘어남)
			int index = realIndex != 0 ? Mathf.Abs(realIndex) : 0;
			if (onWrapUpdate != null)
			{
				onWrapUpdate(go, wrapIndex, index);
			}

			// Fires each time an item at or past the last index is initialised, so it can run more
			// than once; with a single item, where wrapLength is 0, it never fires.
			if( 0 < wrapLength && wrapLength <= index )
			{
				if(onWrapFinish != null)
				{
					onWrapFinish();
				}
			}
		}

		public void SortBasedOnScrollMovement()
		{
			if(uiWrapContents != null)
			{
				uiWrapContents.SortBasedOnScrollMovement();
			}
		}
		
		public void SortAlphabetically()
		{
			if(uiWrapContents != null)
			{
				uiWrapContents.SortAlphabetically();
			}
		}
	}
}
