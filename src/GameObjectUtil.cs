/*
 * Helpers for walking and changing a Unity transform hierarchy. The recursive searches check the
 * node they are given before its children, go depth first in child order, and stop at the first
 * match. That match can be the starting object itself. FindChildInComponents instead collects
 * every match below the root into a caller-owned list. AddChild, AttachObject and AttachObjectEx
 * parent an object and reset its local transform, and AttachObjectEx then copies the parent's
 * layer through SetLayer.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameObjectUtil
{
    /// <summary>
    ///  子项处理委托类型定义
    /// </summary>
    public delegate void ChildHandler(GameObject child);

    /// <summary>
    ///  迭代当前物体的所有子物体
    /// </summary>
    public static void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        // The root object itself is never passed to the handler; only its children and, when
        // recursive, their descendants are.
        DoIterate(gameObject, childHandler, recursive);
    }
 
    /// <summary>
    ///  迭代当前物体的所有子物体
    /// </summary>
    private static void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        int i = 0;
        Transform childTrans = null;
        // Visits children in index order and handles each child's subtree straight after that
        // child (pre-order). For example, with A holding B (which holds C) and then D, the handler
        // sees B, C, D. childCount is read again on every pass.
        for(i = 0; i < gameObject.transform.childCount; i++)
        {
            childTrans = gameObject.transform.GetChild(i);
            childHandler(childTrans.gameObject);

            if(recursive)
            {
                DoIterate(childTrans.gameObject, childHandler, true);
            }
        }
    }

    /// <summary>
    /// Returns null when no object in the hierarchy has the name, including go itself.
    /// </summary>
    public static GameObject FindChildByName(GameObject go, string findname)
    {
        Transform trans = FindChildByName(go.transform, findname);
        if (trans != null)
            return trans.gameObject;

        return null;
    }


    public static Transform FindChildByName(Transform rootObj, string findname)
    {
        // The node is checked before its children, so when several objects share the name, the one
        // earliest in depth-first order wins. This can be the root itself.
        if (rootObj.name == findname)
        {
            return rootObj;
        }


        Transform child;
        foreach (Transform obj in rootObj)
        {
            child = FindChildByName(obj, findname);
            if (child != null)
            {
                return child;
            }
        }

        return null;
    }

    public static T FindChildComponentByName<T>(this Transform rootObj, string findname) where T : Component
    {
        // The search stops at the first object with the name even if it has no T, so a deeper
        // object with the same name and a T is never reached.
        if (rootObj.name == findname)
        {
            return rootObj.GetComponent<T>();
        }


        foreach (Transform obj in rootObj)
        {
            T comp = FindChildComponentByName<T>(obj, findname);
            if (comp != null)
                return comp;
        }

        return null;
    }

    public static T FindChildInComponent<T>(this Transform root) where T : Component
    {
        // A T on the root itself is returned before any child is searched.
        T comp = root.GetComponent<T>();

        if (comp != null)
            return comp;

        foreach (Transform obj in root)
        {
            T find = FindChildInComponent<T>(obj);
            if (find != null)
                return find;
        }

        return null;
    }

    /// <summary>
    /// The root's own component is not added, and the list is appended to, not cleared. Each
    /// child's descendants are added before the child, so A holding B, with both having T, yields
    /// B, A.
    /// </summary>
    public static void FindChildInComponents<T>(Transform root, List<T> list) where T : Component
    {
        foreach (Transform obj in root)
        {
            FindChildInComponents(obj, list);

            T find = obj.GetComponent<T>();
            if(find != null)
                list.Add(find);
        }
    }

    public static GameObject AddChild(Transform rootObj, GameObject prefab)
    {
        // The copy is created unparented and then parented, and only its local position and scale
        // are reset afterwards. Its rotation is left as instantiated.
        GameObject go = GameObject.Instantiate(prefab);

        go.transform.parent        = rootObj;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale    = Vector3.one;

        return go;
    }
    public static T AddChild<T>(Transform rootObj, GameObject prefab) where T:Component
    {
        // An existing T anywhere under rootObj is returned and no prefab is instantiated.
        // Otherwise the result is searched only in the new instance, and it is null if the prefab
        // has no T.
        T comp = FindChildInComponent<T>(rootObj);
        if (null != comp)
            return comp;
        GameObject go   = AddChild(rootObj, prefab);
        return FindChildInComponent<T>(go.transform);
    }
    public static void SetLayer(GameObject go, int layer, bool child)
    {
        // The null check also ends each recursive call.
        if (null == go)
            return;

        go.layer = layer;
        // When child is true, the layer is applied to the whole subtree, depth first.
        if (child)
        {
            foreach (Transform obj in go.transform)
                SetLayer(obj.gameObject, layer, child);
        }
    }

    public static bool IsParentObject(GameObject goParent, GameObject goChild)
    {
        Transform child  = goChild.transform;
        Transform parent = goParent.transform;

        // Walks up from goChild through its ancestors, so this is also true when both arguments
        // are the same object.
        while (null != child)
        {
            if (parent == child)
                return true;

            child = child.parent;
        }

        return false;
    }

    public static bool AttachObject(GameObject goParent, GameObject goChild)
    {
        if (null == goParent || null == goChild)
            return false;

        // After parenting, the local position, rotation and scale are reset so the child sits
        // exactly at the parent's origin.
        goChild.transform.parent        = goParent.transform;
        goChild.transform.localPosition = Vector3.zero;
        goChild.transform.localRotation = Quaternion.identity;
        goChild.transform.localScale    = Vector3.one;

        return true;
    }
    public static bool AttachObjectEx(GameObject goParent, GameObject goChild,bool childLayer = true)
    {
        if (!AttachObject(goParent, goChild))
            return false;

        // Descendants are left untouched when goChild already has the parent's layer, even if
        // their own layers differ.
        if (goParent.layer != goChild.layer)
            GameObjectUtil.SetLayer(goChild, goParent.layer, childLayer);

        return true;
    }
}
