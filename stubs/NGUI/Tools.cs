// Stand-in for the NGUI toolkit, written from what src/ calls: not the toolkit's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Helpers for building and finding UI objects.</summary>
public static class NGUITools
{
    /// <summary>The first T on the object or on one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        // a parent that has one first, before a blank placeholder is handed a new one
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] had = t.gameObject.GetComponents<T>();
            if (had.Length > 0) return had[0];
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>A new object under parent, at its origin, carrying a new T.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.AddComponent<T>();
    }

    /// <summary>Gives the object a box collider as large as its widgets.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        UpdateWidgetCollider(go);
        return box;
    }

    /// <summary>Sizes the object's box collider to its widgets.</summary>
    public static void UpdateWidgetCollider(GameObject go)
    {
        if (go == null) return;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) return;
        Rect r = NGUIMath.CalculateRelativeRect(go.transform, go.transform);
        box.size = new Vector3(r.width, r.height, 0f);
    }
}

/// <summary>A growing list.</summary>
public class BetterList<T>
{
    readonly List<T> mList = new List<T>();

    public int size { get { return mList.Count; } }

    public T this[int i] { get { return mList[i]; } set { mList[i] = value; } }

    public void Add(T item) { mList.Add(item); }
    public bool Remove(T item) { return mList.Remove(item); }
    public void Clear() { mList.Clear(); }

    public IEnumerator<T> GetEnumerator() { return mList.GetEnumerator(); }
}

/// <summary>Time that goes on when the game's time scale is 0.</summary>
public static class RealTime
{
    static float mTime = -1f;
    static float mDelta;

    /// <summary>Unscaled seconds between the last two frames that read it.</summary>
    public static float deltaTime
    {
        get
        {
            float now = Time.unscaledTime;
            if (now != mTime)
            {
                mDelta = mTime < 0f ? 0f : now - mTime;
                mTime = now;
            }
            return mDelta;
        }
    }
}
