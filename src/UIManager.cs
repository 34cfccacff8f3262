using UnityEngine;

/// <summary>
/// A screen that holds other screens in numbered slots (the global UI enum for MainUI, each scene
/// UI's own enum for the scene UIs that derive from it). A slot is filled by creating the screen
/// from its resource, by finding it among this screen's children, or by handing over an object;
/// Active shows the screen of a slot, creating it on first use.
/// </summary>
public class UIManager : UIBase
{
    /// <summary>
    /// The manager of the persistent root UI that MainUI builds.
    /// </summary>
    public static UIManager uiMainMgr { get; set; }

    [SerializeField]
    Camera camera_UI;

    UIBase[] bases = new UIBase[0];

    public UIManager() { }

    /// <summary>
    /// The camera that draws this UI: the one set on the prefab, else the first under it.
    /// </summary>
    public Camera uiCamera
    {
        get
        {
            if (null == camera_UI)
                camera_UI = GetComponentInChildren<Camera>();
            return camera_UI;
        }
    }

    /// <summary>
    /// Makes count empty slots; screens already held are dropped from the table.
    /// </summary>
    public void NewBases(int count)
    {
        bases = new UIBase[count];
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Clears every screen held.
    /// </summary>
    public override void Clear()
    {
        foreach (UIBase ui in bases)
        {
            if (null != ui)
                ui.Clear();
        }
        base.Clear();
    }

    bool IsSlot(int index)
    {
        if (0 <= index && index < bases.Length)
            return true;

        Debug.LogErrorFormat("[UI] {0} slot {1} is out of range ({2})", name, index, bases.Length);
        return false;
    }

    public UIBase At(int index)
    {
        return (0 <= index && index < bases.Length) ? bases[index] : null;
    }

    public T At<T>(int index) where T : UIBase
    {
        return At(index) as T;
    }

    /// <summary>
    /// Puts ui in the slot, under parent (this screen when none is given), set up and shown or not.
    /// </summary>
    T Set<T>(int index, T ui, GameObject parent, bool active) where T : UIBase
    {
        if (null == ui)
            return null;

        GameObject goParent = (null != parent) ? parent : gameObject;
        if (ui.gameObject != goParent && GameObjectUtil.IsParentObject(goParent, ui.gameObject) == false)
            GameObjectUtil.AttachObjectEx(goParent, ui.gameObject, true);

        bases[index] = ui;
        ui.SetStatic(true);
        ui.Init();
        ui.SetActive(active);
        return ui;
    }

    /// <summary>
    /// Holds the screen on go (adding the component when asked and it is missing) in the slot.
    /// </summary>
    public T Add<T>(int index, GameObject go, GameObject parent = null, bool active = true, bool addComponent = false) where T : UIBase
    {
        if (null == go || !IsSlot(index))
            return null;

        T ui = go.GetComponent<T>();
        if (null == ui && addComponent)
            ui = go.AddComponent<T>();
        if (null == ui)
        {
            Debug.LogErrorFormat("[UI] {0} has no {1}", go.name, typeof(T).Name);
            return null;
        }

        return Set(index, ui, parent, active);
    }

    /// <summary>
    /// Creates the screen from its resource into the slot, hidden until it is shown. Screens
    /// placed by Add and AddByMake are the fixed ones: static, kept across MainUI.CleanUIs.
    /// </summary>
    public T AddByMake<T>(int index, UIResc resc) where T : UIBase
    {
        if (!IsSlot(index))
            return null;

        T ui = MakeUI<T>(gameObject, resc, false);
        if (null != ui)
        {
            bases[index] = ui;
            ui.SetStatic(true);
        }
        return ui;
    }

    /// <summary>
    /// Holds the child of parent (this screen when none is given) named after the resource.
    /// </summary>
    public T AddByFind<T>(int index, UIResc resc, GameObject parent = null, bool active = true, bool addComponent = false) where T : UIBase
    {
        GameObject go = Find(resc, parent);
        if (null == go)
        {
            Debug.LogErrorFormat("[UI] {0} not found under {1}", resc.uiName, name);
            return null;
        }
        return Add<T>(index, go, parent, active, addComponent);
    }

    GameObject Find(UIResc resc, GameObject parent)
    {
        if (null != resc.uiBase)
            return resc.uiBase.gameObject;

        GameObject goParent = (null != parent) ? parent : gameObject;
        return GameObjectUtil.FindChildByName(goParent, resc.uiName);
    }

    /// <summary>
    /// Shows the screen of the slot. An empty slot is filled first: with the screen object the
    /// resource holds (a child the screen keeps in a field), or the child named after the resource
    /// when find is set and there is one, else with a new screen made from the resource under
    /// parent (this screen when none is given).
    /// </summary>
    public T Active<T>(int index, UIResc resc, GameObject parent = null, bool find = false, bool addComponent = false) where T : UIBase
    {
        if (!IsSlot(index))
            return null;

        T ui = At<T>(index);
        if (null == ui)
        {
            GameObject go = (find || null != resc.uiBase) ? Find(resc, parent) : null;
            if (null != go)
                return Add<T>(index, go, parent, true, addComponent);

            ui = MakeUI<T>((null != parent) ? parent : gameObject, resc, true, addComponent);
            if (null == ui)
                return null;
            bases[index] = ui;
            return ui;
        }

        ui.SetActive(true);
        return ui;
    }

    public T Inactive<T>(int index) where T : UIBase
    {
        T ui = At<T>(index);
        if (null != ui)
            ui.SetActive(false);
        return ui;
    }

    /// <summary>
    /// Shows or hides the screen of the slot, if it holds one.
    /// </summary>
    public void SetActive(bool value, int index)
    {
        UIBase ui = At(index);
        if (null != ui)
            ui.SetActive(value);
    }

    public void SetActiveAll(bool value)
    {
        foreach (UIBase ui in bases)
        {
            if (null != ui)
                ui.SetActive(value);
        }
    }

    /// <summary>
    /// Clears and destroys the screen of the slot.
    /// </summary>
    public void Remove(int index)
    {
        UIBase ui = At(index);
        if (null == ui)
            return;

        bases[index] = null;
        ui.Clear();
        Destroy(ui.gameObject);
    }

    /// <summary>
    /// Asks every shown screen to close as the back key would; true when one did.
    /// </summary>
    public bool ShutsAll()
    {
        bool shut = false;
        foreach (UIBase ui in bases)
        {
            if (null != ui && ui.isActive && ui.Shuts())
                shut = true;
        }
        return shut;
    }

    /// <summary>
    /// The prefab of the resource, not instantiated.
    /// </summary>
    public static GameObject LoadOBJ(UIResc resc)
    {
        return resc.GetObject();
    }

    /// <summary>
    /// A new instance of the resource's prefab.
    /// </summary>
    public static GameObject MakeOBJ(UIResc resc)
    {
        GameObject prefab = resc.GetObject();
        if (null == prefab)
            return null;

        GameObject go = GameObject.Instantiate(prefab);
        go.name = prefab.name;
        return go;
    }
}
