/*
 * Acts as the box-side component of the slide box. On Load it matches its panel depth to the
 * nearest parent panel. It shows the title and close captions and relays close and action clicks
 * to delegates that ClubSlideBoxBaseFrameUI assigns.
 */
using UnityEngine;

public class ClubSlideBoxBaseFrameRC : MonoBehaviour
{
    #region Member Variables
    [SerializeField] UILabel label_Title;
    [SerializeField] UILabel label_Close;

    public EventDelegate onClose;
    public EventDelegate onAction;
    #endregion

    // 초기화.
    public void Load()
    {
        SetDepth();
    }

    private void SetDepth()
    {
        // The search starts from the parent, so the object must be attached first;
        // ClubSlideBoxBaseFrameUI attaches it before calling Load.
        UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
        if (null != parentPanel)
        {
            UIPanel childPanel = gameObject.GetComponent<UIPanel>();
            if (null != childPanel)
            {
                // With no UIPanel on this object or above it, the depth is left unchanged.
                childPanel.depth = parentPanel.depth;
            }
        }
    }

    #region Event Handler
    // 닫기 버튼 클릭 이벤트.
    public void OnClose()
    {
        if(onClose != null)
            onClose.Execute();
    }

    public void OnAction()
    {
        if (onAction != null)
            onAction.Execute();
    }
    #endregion

    #region Set
    // 제목 설정.
    public void SetTitle(int stringID)
    {
        SetTitle(Manage.Utility.GetString(stringID));
    }

    // 제목 설정.
    public void SetTitle(string title)
    {
        UIUtil.SetLabel(label_Title, title);
    }

    public void SetLabelClose(int stringID)
    {
        SetLabelClose(Manage.Utility.GetString(stringID));
    }

    public void SetLabelClose(string title)
    {
        UIUtil.SetLabel(label_Close, title);
    }
    #endregion
}
