/*
 * Collects the tab items under the tab frame and initializes them, showing only the requested
 * number. The owner can then attach click events, set captions and toggle selection by zero-based
 * index; indexes at or beyond the item count are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ClubBoxTabFrameRC : MonoBehaviour
{
    #region Member Variables
    [HideInInspector] public List<ClubBoxTabItemUI> tabs;
    
    [HideInInspector] public UIGrid                 grid;
    #endregion
    
    // 초기화.
    public void Load(int count)
    {
        // The grid is looked up as a child with the same name as this object.
        grid = GameObjectUtil.FindChildComponentByName<UIGrid>(transform, gameObject.name);     
    
        GameObjectUtil.FindChildInComponents(transform, tabs);        
        if(tabs == null || tabs.Count <= 0)
            return;

        for (int i=0; i<tabs.Count; ++i)
        {
            if(tabs[i] != null)
                tabs[i].Load();
            
            // With count 3 and five items, items 0 to 2 are shown and items 3 and 4 hidden.
            UIUtil.SetActive(tabs[i], i < count);
        }
    }
    
    public void RegistEvent(int idx, EventDelegate onTab)
    {
        if(tabs == null || tabs.Count <= idx)
            return;
            
        tabs[idx].onTab = onTab;
    }
    
    public void SetTabName(int idx, string _name)
    {
        if(tabs == null || tabs.Count <= idx)
            return;
            
        if(tabs[idx].toggle != null)
        {
            tabs[idx].toggle.text = _name;
        }
    }
    
    public void OnSelectTab(int idx, bool bSelect =true)
    {
        if(tabs == null || tabs.Count <= idx)
            return;        
            
        if(tabs[idx].toggle != null)
        {
            tabs[idx].toggle.Set(bSelect, true);
        }        
    }
}
