/*
 * Holds one tab's toggle, found as a child named like this object, and runs the assigned onTab
 * delegate when OnClickTab is called; nothing runs until an event is registered.
 */
using UnityEngine;

public class ClubBoxTabItemUI : MonoBehaviour
{
    #region Member Variables
    [HideInInspector] public UIToggleEx toggle;
    
    [HideInInspector] public EventDelegate onTab;
    #endregion
    
    // 초기화.
    public void Load()
    {
        toggle = GameObjectUtil.FindChildComponentByName<UIToggleEx>(transform, gameObject.name);     
    }
    
    #region Event Handler
    public void OnClickTab()
    {
        if(onTab != null)
        {
            onTab.Execute();
        }
    }
    #endregion
}
