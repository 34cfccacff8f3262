using System;
using UnityEngine;

/// <summary>
/// A button that hands its own value to a handler when clicked: Active sets it up on an object
/// (adding it when missing), with the text and colour of the object's label.
/// </summary>
public class UIActionButton : MonoBehaviour
{
    int param;
    Action<int> onAction;

    public static UIActionButton Active(GameObject target, int param, Action<int> onAction, string text = null, UIColor color = null)
    {
        if (null == target)
            return null;

        UIActionButton button = target.GetComponent<UIActionButton>();
        if (null == button)
            button = target.AddComponent<UIActionButton>();

        button.param = param;
        button.onAction = onAction;
        if (null != text || null != color)
        {
            UILabel label = target.GetComponentInChildren<UILabel>();
            if (null != label)
                UIUtil.SetLabel(label, null != text ? text : label.text, color);
        }
        return button;
    }

    public static UIActionButton Active(Component target, int param, Action<int> onAction, string text = null, UIColor color = null)
    {
        return null == target ? null : Active(target.gameObject, param, onAction, text, color);
    }

    void OnClick()
    {
        if (null != onAction)
            onAction(param);
    }
}
