/*
 * UIBase is the base component for UI objects, with overridable Init, Clear, Shuts and activation
 * hooks. MakeUI instantiates the object from a UIResc, finds or optionally adds a T component,
 * attaches it under the parent, then calls Init and SetActive; each failure logs an error, pauses
 * the editor through Debug.Break and returns null.
 */
using UnityEngine;

public class UIBase : MonoBehaviour 
{
    public UIBase() { }

    public bool isStatic { get; private set; }
	public bool isActive { get { return gameObject.activeSelf; } }

	public virtual void Init()  {}
	public virtual void Clear() {}

	public virtual bool Shuts() {
		return false;
	}
	
	public virtual void SetStatic( bool value )	{
		isStatic = value;
	}

	public virtual void SetActive(bool value) {
		gameObject.SetActive( value );
	}

    public static T MakeUI<T>(GameObject uiParent, UIResc uiResc, bool _active = true, bool _addComponent = false, bool rescaleByRootSize = true) where T : UIBase
    {
        if (null == uiParent)
        {
            Debug.LogError("[UI] parent isn't exists!");
            Debug.Break();
            return null;
        }

        GameObject goUI = GameObject.Instantiate(uiResc.GetObject());
        if (null == goUI)
        {
            Debug.LogError("[UI] object instant is failed!");
            Debug.Break();
            return null;
        }

        T objUI = goUI.GetComponent<T>();
        if (null == objUI)
        {
            if (_addComponent)
            {
                objUI = goUI.AddComponent<T>();
            }
        }
        if (null == objUI)
        {
            Debug.LogError("[UI] component isn't exists!");
            Debug.Break();
            return null;
        }

        // Attaching is skipped when the instance already sits under uiParent.
        if (GameObjectUtil.IsParentObject(uiParent, goUI) == false)
        {
            Vector3 scale = goUI.transform.localScale;
            GameObjectUtil.AttachObjectEx(uiParent, goUI, true);
            // Without rescaling the instance keeps the prefab's own scale, not the parent's.
            if (!rescaleByRootSize)
                goUI.transform.localScale = scale;
        }

        // Init runs while the instance still has the prefab's active state, before SetActive
        // applies _active.
        objUI.Init();
        objUI.SetActive(_active);

        return objUI;
    }

}
