using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of instances of one prefab, kept on the object that owns the list it fills: AddChild
/// hands out an instance under a parent (making more when none is free), Remove takes back the
/// instances under a parent, Delete destroys them.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
    [SerializeField] GameObject prefab;
    [SerializeField] int initCount;
    [SerializeField] int addCount = 1;

    List<GameObject> free = new List<GameObject>();
    List<GameObject> used = new List<GameObject>();

    /// <summary>
    /// Adds a pool of prefab to owner, with maxCapacity instances made at once and capacity more
    /// each time it runs out.
    /// </summary>
    public static GameObjectPool MakeComponent(GameObject owner, GameObject prefab, int maxCapacity = 1, int capacity = 1)
    {
        if (null == owner || null == prefab)
            return null;

        GameObjectPool pool = owner.AddComponent<GameObjectPool>();
        pool.prefab = prefab;
        pool.initCount = maxCapacity;
        pool.addCount = Mathf.Max(1, capacity);
        pool.Init();
        return pool;
    }

    public void Init()
    {
        while (free.Count + used.Count < initCount)
            Make();
    }

    void Make()
    {
        GameObject go = GameObject.Instantiate(prefab);
        go.name = prefab.name;
        GameObjectUtil.AttachObject(gameObject, go);
        go.SetActive(false);
        free.Add(go);
    }

    /// <summary>
    /// A free instance, put under parent and shown.
    /// </summary>
    public GameObject AddChild(GameObject parent)
    {
        if (0 == free.Count)
        {
            for (int i = 0; i < addCount; ++i)
                Make();
        }

        GameObject go = free[free.Count - 1];
        free.RemoveAt(free.Count - 1);
        used.Add(go);

        GameObjectUtil.AttachObjectEx(null != parent ? parent : gameObject, go, true);
        go.SetActive(true);
        return go;
    }

    List<GameObject> Under(GameObject target)
    {
        List<GameObject> found = new List<GameObject>();
        if (null == target)
            return found;

        used.RemoveAll(go => null == go);
        foreach (GameObject go in used)
        {
            if (GameObjectUtil.IsParentObject(target, go))
                found.Add(go);
        }
        return found;
    }

    /// <summary>
    /// Takes back the instances at or under target, hidden, to be handed out again; true when
    /// there were any.
    /// </summary>
    public bool Remove(GameObject target)
    {
        List<GameObject> found = Under(target);
        foreach (GameObject go in found)
        {
            used.Remove(go);
            go.SetActive(false);
            GameObjectUtil.AttachObject(gameObject, go);
            free.Add(go);
        }
        return 0 < found.Count;
    }

    /// <summary>
    /// Destroys the instances at or under target, taken out of their parents at once (Destroy
    /// ends them only after the frame), so a parent's child count drops as callers expect.
    /// </summary>
    public void Delete(GameObject target)
    {
        foreach (GameObject go in Under(target))
        {
            used.Remove(go);
            go.transform.parent = null;
            Destroy(go);
        }
    }
}
