/*
 * Loads the small frame prefab from Resources on Awake, instantiates it and attaches it under this
 * object. It then adds the inspector close event to the frame's onClose list and sets the title
 * from titleStringID. Title and both SetTitleString overloads forward to the created frame.
 */
using UnityEngine;

public class SmallBoxBaseFrameUI : MonoBehaviour
{
    [SerializeField] EventDelegate CloseEvent;
    [SerializeField] int titleStringID;

    SmallBoxBaseFrameRC BaseFrameRC;
    public UILabel Title { get { return BaseFrameRC.Title; } }

    void Awake()
    {
        Load();
    }

    private void Load()
    {
        if (BaseFrameRC == null)
        {
            GameObject preBaseFrameObj = Resources.Load("BoxUI/SmallBoxBaseFrameRC") as GameObject;
            BaseFrameRC = Instantiate(preBaseFrameObj).GetComponent<SmallBoxBaseFrameRC>();

            GameObjectUtil.AttachObject(gameObject, BaseFrameRC.gameObject);

            BaseFrameRC.onClose.Add(CloseEvent);
            UIUtil.SetLabel(Title, titleStringID);
        }
    }

    /// <summary>
    /// Only stores the ID; the label is set from it during Awake, so changing it later needs
    /// SetTitleString to take effect.
    /// </summary>
    public void SetTitleStringID(int stringID)
    {
        titleStringID = stringID;
    }

    public void SetTitleString(string title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }

    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }
}
