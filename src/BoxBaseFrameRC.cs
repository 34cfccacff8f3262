/*
 * Shared frame for box windows: on Start it copies the nearest parent UIPanel's depth to its own
 * panel, and OnClose plays the cancel sound and then runs every onClose delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxBaseFrameRC : MonoBehaviour
{
    public UILabel Title;

    [HideInInspector]
    public List<EventDelegate> onClose = new List<EventDelegate>();

    void Awake()
    {
    }

    void Start()
    {
        UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(this.transform.parent.gameObject);
        if (null != parentPanel)
            this.gameObject.GetComponent<UIPanel>().depth = parentPanel.depth;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        EventDelegate.Execute(onClose);
    }
}
