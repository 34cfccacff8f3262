/*
 * Holds a club box frame's title, its one-button and two-button groups, and their OK and cancel
 * buttons and labels, all found by child name in Load. Load also matches this panel's depth to the
 * nearest parent UIPanel. The OK, cancel and close handlers each run their assigned EventDelegate
 * only when one is set. Sounds are played by separate handlers, so the sound and the action are
 * two independent hooks.
 */
using UnityEngine;

public class ClubBoxBaseFrameRC : MonoBehaviour
{
    [HideInInspector]
    public EventDelegate onClose = null;

    [HideInInspector]
    public EventDelegate onOk = null;

    [HideInInspector]
    public EventDelegate onCancel = null;

    [HideInInspector]
    public UILabel label_Title = null; 

    [HideInInspector]
    //<- Body
    public GameObject go_OneBtnGroup = null;    // 1개 버튼

    [HideInInspector]
    public GameObject go_TwoBtnGroup = null;    // 2개 버튼

    [HideInInspector]
    public UIButton button_OK_1          = null;

    [HideInInspector]
    public UILabel  label_OKName_1       = null;

    [HideInInspector]
    public UIButton button_OK_2          = null;

    [HideInInspector]
    public UILabel  label_OKName_2       = null;

    [HideInInspector]
    public UIButton button_Cancel        = null;

    [HideInInspector]
    public UILabel  label_CancelName     = null;

    /// <summary>
    /// Call Load before reading any field. Each label is searched under its button's transform, and
    /// null is passed when the button was not found.
    /// </summary>
    public void Load()
    {
        label_Title             = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_TItle");

        go_OneBtnGroup          = GameObjectUtil.FindChildByName(gameObject, "OneBtnGroup");
        // Both OK buttons share the name Button_OK, so each is searched under its own group to
        // tell them apart.
        button_OK_1             = GameObjectUtil.FindChildComponentByName<UIButton>(go_OneBtnGroup.transform, "Button_OK");
        label_OKName_1          = GameObjectUtil.FindChildComponentByName<UILabel>(null != button_OK_1 ? button_OK_1.transform : null, "Label_Text");  // go_OneBtnGroup. LOOK UP

        go_TwoBtnGroup          = GameObjectUtil.FindChildByName(gameObject, "TwoBtnGroup");
        button_OK_2             = GameObjectUtil.FindChildComponentByName<UIButton>(go_TwoBtnGroup.transform,"Button_OK");
        label_OKName_2          = GameObjectUtil.FindChildComponentByName<UILabel>(null != button_OK_2 ? button_OK_2.transform : null, "Label_Text");  // go_TwoBtnGroup. LOOK UP

        button_Cancel           = GameObjectUtil.FindChildComponentByName<UIButton>(transform, "Button_Cancel");
        label_CancelName        = GameObjectUtil.FindChildComponentByName<UILabel>(null != button_Cancel ? button_Cancel.transform : null, "Label_Text");  // Button_Cancel. LOOK UP

        SetDepth();
    }

    private void SetDepth()
    {
        // Depth is copied only when both the parent panel and this object's own UIPanel exist.
        UIPanel mainPanel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
        if (null != mainPanel)
        {
            UIPanel myPanel = gameObject.GetComponent<UIPanel>();
            if (null != myPanel)
                myPanel.depth = mainPanel.depth;
        }
    }

    /// <summary>
    /// Plays no sound; OnOkSound does that separately.
    /// </summary>
    public void OnOK()
    {
        if (null != onOk)
            onOk.Execute();
    }

    public void OnCancel()
    {
        if (null != onCancel)
            onCancel.Execute();
    }

    public void OnClose()
    {
        if (null != onClose)
            onClose.Execute();
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
}
