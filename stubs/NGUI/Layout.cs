// Stand-in for the NGUI toolkit, written from what src/ calls: not the toolkit's code.
// Layout: grids and tables place their children, scroll views move their content within the
// panel's view, wrap contents recycle items as the view moves. Positions are local; nothing is
// drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places its children in cells, in a row or a column, in order.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Set to have the grid laid out on its next update.</summary>
    public bool repositionNow;

    // Cells per line before wrapping to the next one; 0 keeps one line.
    [SerializeField] int maxPerLine;
    [SerializeField] bool hideInactive = true;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>The children to lay out (the active ones unless hideInactive is off), sorted.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        }
        if (sorting == Sorting.Alphabetic)
        {
            // Stable, so children with equal names keep their order.
            List<Transform> sorted = new List<Transform>(list);
            sorted.Sort((a, b) =>
            {
                int c = string.CompareOrdinal(a.name, b.name);
                return c != 0 ? c : list.IndexOf(a).CompareTo(list.IndexOf(b));
            });
            list = sorted;
        }
        return list;
    }

    /// <summary>The child at this place of the layout, or null.</summary>
    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    /// <summary>Lays the grid out without this child; true when it was one of the grid's.</summary>
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        Place(list);
        return true;
    }

    /// <summary>Puts each child in its cell: left to right and top to bottom.</summary>
    public void Reposition()
    {
        repositionNow = false;
        Place(GetChildList());
    }

    void Place(List<Transform> list)
    {
        int x = 0, y = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, 0f - cellHeight * y, z)
                : new Vector3(cellWidth * y, 0f - cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    /// <summary>Brings the scroll view holding the grid back within its bounds.</summary>
    public void ConstrainWithinPanel()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null) sv.RestrictWithinBounds();
    }
}

/// <summary>Places its children one under the other (or in columns), each as large as its widgets.</summary>
public class UITable : MonoBehaviour
{
    /// <summary>Set to have the table laid out on its next update.</summary>
    public bool repositionNow;

    // Cells per row; 0 puts all in one row.
    [SerializeField] int columns = 1;
    [SerializeField] Vector2 padding = Vector2.zero;
    [SerializeField] bool hideInactive = true;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Puts the children in rows and columns as wide and tall as their largest cell.</summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        }
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        Rect[] rects = new Rect[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < list.Count; ++i)
        {
            rects[i] = NGUIMath.CalculateRelativeRect(list[i], list[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], rects[i].width);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], rects[i].height);
        }
        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
            {
                int i = r * cols + c;
                Transform t = list[i];
                // The cell's top-left corner goes to (x, y).
                t.localPosition = new Vector3(x + padding.x - rects[i].xMin, y - padding.y - rects[i].yMax, t.localPosition.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[r] + padding.y * 2f;
        }
    }
}

/// <summary>
/// Moves its content within its panel's view: moving the view by d moves the object by d and
/// the panel's clip offset by -d, so the clipped area stays where it is.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    enum Movement { Horizontal, Vertical, Unrestricted }

    // Pixels moved per unit of Scroll.
    const float ScrollPixels = 100f;

    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public bool disableDragIfFits;

    [SerializeField] Movement movement = Movement.Horizontal;
    UIPanel mPanel;
    bool mBoundsValid;
    Rect mBounds;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    /// <summary>The UICenterOnChild that centres this view's content, if any.</summary>
    public UICenterOnChild centerOnChild { get { return GetComponentInChildren<UICenterOnChild>(); } }

    /// <summary>The content's rectangle in this object's space, from the widgets under it.</summary>
    Rect bounds
    {
        get
        {
            if (!mBoundsValid)
            {
                mBounds = NGUIMath.CalculateRelativeRect(transform, transform);
                mBoundsValid = true;
            }
            return mBounds;
        }
    }

    Rect view
    {
        get { return panel != null ? NGUIMath.GetRect(panel.transform) : new Rect(0f, 0f, 0f, 0f); }
    }

    /// <summary>Has the content bounds worked out again on next use.</summary>
    public void InvalidateBounds() { mBoundsValid = false; }

    /// <summary>Moves the view by the given amount (the content by its opposite).</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
        }
    }

    /// <summary>
    /// Moves the view over the content: x 0 shows its left end, 1 its right end; y 0 shows its
    /// top, 1 its bottom. Only the axes the view moves on change.
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Rect b = bounds, v = view;
        float dx = 0f, dy = 0f;
        if (canMoveHorizontally)
        {
            float left = b.xMin + x * (b.width - v.width);
            dx = left - v.xMin;
        }
        if (canMoveVertically)
        {
            float top = b.yMax - y * (b.height - v.height);
            dy = top - v.yMax;
        }
        // Moving the view by d moves the content by -d.
        if (dx != 0f || dy != 0f) MoveRelative(new Vector3(-dx, -dy, 0f));
    }

    /// <summary>Shows the content from its pivot side: the start position.</summary>
    public void ResetPosition()
    {
        InvalidateBounds();
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
    }

    /// <summary>Keeps the content within view after it changed.</summary>
    public void UpdatePosition()
    {
        InvalidateBounds();
        RestrictWithinBounds();
    }

    /// <summary>Scrolls by delta (one unit is one wheel step); not when the content fits and disableDragIfFits.</summary>
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy || delta == 0f) return;
        if (disableDragIfFits && Fits()) return;
        Vector3 move = canMoveVertically ? new Vector3(0f, delta * ScrollPixels, 0f) : new Vector3(-delta * ScrollPixels, 0f, 0f);
        MoveRelative(move);
        RestrictWithinBounds();
    }

    bool Fits()
    {
        Rect b = bounds, v = view;
        return (!canMoveHorizontally || b.width <= v.width) && (!canMoveVertically || b.height <= v.height);
    }

    /// <summary>Moves the content back so that the view doesn't go past its ends.</summary>
    internal void RestrictWithinBounds()
    {
        Rect b = bounds, v = view;
        float dx = 0f, dy = 0f;
        if (canMoveHorizontally)
        {
            if (b.width <= v.width) dx = Pivoted(b.xMin, b.width, v.xMin, v.width, NGUIMath.GetPivotOffset(contentPivot).x);
            else if (v.xMin < b.xMin) dx = b.xMin - v.xMin;
            else if (v.xMax > b.xMax) dx = b.xMax - v.xMax;
        }
        if (canMoveVertically)
        {
            if (b.height <= v.height) dy = Pivoted(b.yMin, b.height, v.yMin, v.height, NGUIMath.GetPivotOffset(contentPivot).y);
            else if (v.yMin < b.yMin) dy = b.yMin - v.yMin;
            else if (v.yMax > b.yMax) dy = b.yMax - v.yMax;
        }
        if (dx != 0f || dy != 0f) MoveRelative(new Vector3(-dx, -dy, 0f));
    }

    // How far the view must move for content smaller than it to sit at the pivot side.
    static float Pivoted(float bMin, float bSize, float vMin, float vSize, float pivot)
    {
        float contentAt = vMin + pivot * (vSize - bSize);
        return bMin - contentAt;
    }

    // A wheel scroll over the view.
    void OnScroll(float delta) { Scroll(delta); }
}

/// <summary>Hands scrolls over its object on to the scroll view it belongs to.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnScroll(float delta)
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (scrollView != null && enabled) scrollView.Scroll(delta);
    }
}

/// <summary>
/// Recycles a few items for a long list: lays its children out itemSize apart, and as the view
/// moves, carries the items that fall out of one end over to the other, telling
/// onInitializeItem which index of the list each item now shows. Horizontal indices grow to
/// the right; vertical ones go down from 0 (0, -1, -2...).
/// </summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    /// <summary>The range of indices the list has; when both are equal there is no limit.</summary>
    public int minIndex;
    public int maxIndex;
    public bool hideInactive;
    public OnInitializeItem onInitializeItem;

    List<Transform> mChildren = new List<Transform>();

    bool horizontal
    {
        get
        {
            UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
            return sv == null || sv.canMoveHorizontally;
        }
    }

    /// <summary>Orders the items by their place along the list, lays them out and fills them.</summary>
    public void SortBasedOnScrollMovement()
    {
        CollectChildren();
        bool h = horizontal;
        mChildren.Sort((a, b) => h ? a.localPosition.x.CompareTo(b.localPosition.x) : b.localPosition.y.CompareTo(a.localPosition.y));
        ResetChildPositions(h);
    }

    /// <summary>Orders the items by name, lays them out and fills them.</summary>
    public void SortAlphabetically()
    {
        CollectChildren();
        mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        ResetChildPositions(horizontal);
    }

    void CollectChildren()
    {
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeInHierarchy) mChildren.Add(t);
        }
    }

    void ResetChildPositions(bool h)
    {
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            float z = t.localPosition.z;
            t.localPosition = h ? new Vector3(i * itemSize, 0f, z) : new Vector3(0f, -i * itemSize, z);
            UpdateItem(t, i, h);
        }
    }

    void UpdateItem(Transform item, int wrapIndex, bool h)
    {
        if (onInitializeItem == null) return;
        int realIndex = Mathf.RoundToInt((h ? item.localPosition.x : item.localPosition.y) / itemSize);
        onInitializeItem(item.gameObject, wrapIndex, realIndex);
    }

    void Update() { WrapContent(); }

    /// <summary>Carries the items beyond half the strip's length from the view's centre over to the other end.</summary>
    void WrapContent()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || mChildren.Count == 0 || itemSize == 0) return;
        bool h = horizontal;
        Rect v = NGUIMath.GetRect(panel.transform);
        Vector3 centre = panel.transform.position + new Vector3(v.xMin + v.width * 0.5f, v.yMin + v.height * 0.5f, 0f) - transform.position;
        float extent = itemSize * mChildren.Count * 0.5f;
        float span = extent * 2f;
        bool limited = minIndex != maxIndex;

        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            if (t == null) continue;
            Vector3 pos = t.localPosition;
            float d = (h ? pos.x - centre.x : pos.y - centre.y);
            float shift = d < -extent ? span : d > extent ? -span : 0f;
            if (shift == 0f) continue;
            Vector3 moved = h ? new Vector3(pos.x + shift, pos.y, pos.z) : new Vector3(pos.x, pos.y + shift, pos.z);
            int realIndex = Mathf.RoundToInt((h ? moved.x : moved.y) / itemSize);
            if (limited && (realIndex < minIndex || realIndex > maxIndex)) continue;
            t.localPosition = moved;
            UpdateItem(t, i, h);
        }
    }
}

/// <summary>Centres its scroll view on one of its children.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public OnCenterCallback onCenter;
    public SpringPanel.OnFinished onFinished;

    GameObject mCentered;

    /// <summary>The child last centred on.</summary>
    public GameObject centeredObject { get { return mCentered; } }

    /// <summary>Centres on the active child nearest to the centre of the view.</summary>
    public void Recenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null) return;
        Vector3[] corners = panel.worldCorners;
        Vector3 centre = (corners[0] + corners[2]) * 0.5f;
        Transform best = null;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = Vector3.Distance(t.position, centre);
            if (d < min) { min = d; best = t; }
        }
        if (best != null) CenterOn(best);
    }

    /// <summary>Springs the view so that the target sits at its centre, then runs onCenter.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null) return;
        Transform pt = panel.cachedTransform;
        Vector3[] corners = panel.worldCorners;
        Vector3 centre = (corners[0] + corners[2]) * 0.5f;
        Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(centre);
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv != null)
        {
            if (!sv.canMoveHorizontally) offset.x = 0f;
            if (!sv.canMoveVertically) offset.y = 0f;
        }
        offset.z = 0f;
        mCentered = target.gameObject;
        SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
        if (onCenter != null) onCenter(mCentered);
    }
}

/// <summary>Moves a panel's object to a target position, easing in over frames.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public OnFinished onFinished;

    Vector3 mTarget;
    float mStrength = 10f;

    /// <summary>Starts (or retargets) the spring on the panel's object.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.mTarget = pos;
        sp.mStrength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 now = transform.localPosition;
        float k = 1f - (float)System.Math.Exp(-mStrength * Time.deltaTime);
        Vector3 next = Vector3.Lerp(now, mTarget, k);
        bool done = Vector3.Distance(next, mTarget) < 0.01f;
        if (done) next = mTarget;
        Move(next - now);
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    // Moves the object, and the panel's clip offset the other way, as a scroll view does.
    void Move(Vector3 d)
    {
        UIScrollView sv = GetComponent<UIScrollView>();
        if (sv != null)
        {
            sv.MoveRelative(d);
            return;
        }
        transform.localPosition = transform.localPosition + d;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - d.x, p.clipOffset.y - d.y);
    }
}
