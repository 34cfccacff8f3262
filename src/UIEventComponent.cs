using System;
using UnityEngine;

/// <summary>
/// Runs the actions added to it, each with its own argument, when its object is clicked.
/// </summary>
public class UIEventComponent : MonoBehaviour
{
    Action onClick;

    public void AddClickAction(Action<object> action, object arg)
    {
        if (null != action)
            onClick += () => action(arg);
    }

    void OnClick()
    {
        if (null != onClick)
            onClick();
    }
}
