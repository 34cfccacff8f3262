/*
 * Keeps a frame's UIPanel depth equal to its nearest parent panel on Start, and runs its onClose
 * delegate list when OnClose is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class SmallBoxBaseFrameRC : MonoBehaviour
{
    public UILabel Title;

    [HideInInspector]
    public List<EventDelegate> onClose = new List<EventDelegate>();

    void Awake()
    {
    }

    void Start()
    {
        UIPanel frmParent = NGUITools.FindInParents<UIPanel>(this.transform.parent.gameObject);
        if (frmParent) GetComponent<UIPanel>().depth = frmParent.depth;
    }

    public void OnClose()
    {
        EventDelegate.Execute(onClose);
    }
}
