/*
 * In Awake it loads and instantiates a BoxBaseFrameRC frame, attaches it, registers the serialized
 * close event and sets the title from titleStringID. SetTitleStringID only stores the ID, so it
 * changes the shown title only if called before Load runs.
 */
using UnityEngine;

public class BoxBaseFrameUI : MonoBehaviour
{
    [SerializeField] EventDelegate CloseEvent;
    [SerializeField] int titleStringID;

    BoxBaseFrameRC BaseFrameRC;

    public UILabel Title { get { return BaseFrameRC.Title; } }

    void Awake() 
    {
        Load();
    }

    void Load()
    {
        if(null == BaseFrameRC)
        {
            GameObject InstObject = Resources.Load("BoxUI/BoxBaseFrameRC") as GameObject;
            BaseFrameRC = GameObject.Instantiate(InstObject).GetComponent<BoxBaseFrameRC>();

            GameObjectUtil.AttachObject(gameObject, BaseFrameRC.gameObject);

            BaseFrameRC.onClose.Add(CloseEvent);
            
            UIUtil.SetLabel(Title, titleStringID);
        }
    }

    public void SetTitleStringID(int stringID)
    {
        titleStringID = stringID;
    }

    // 스트링 있는 걸 주자.
    public void SetTitleString(string title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }

    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }
}
