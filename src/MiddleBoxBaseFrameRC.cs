/*
 * Holds a frame prefab's title label and close callbacks. Start matches its panel depth to the
 * nearest parent panel, and OnClose runs every registered callback.
 */
using UnityEngine;
using System.Collections.Generic;


public class MiddleBoxBaseFrameRC : MonoBehaviour
{
	public UILabel					label_Title;

	[HideInInspector]
	public List<EventDelegate>		onClose = new List<EventDelegate>();

	void Awake()
	{
	}

	void Start()
	{
		// The search starts from the parent so that this object's own UIPanel is not picked as the
		// parent panel.
		UIPanel up = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
		if (null != up)
		{
			gameObject.GetComponent<UIPanel>().depth = up.depth;
		}
	}
	
	public void OnClose()
	{
		EventDelegate.Execute(onClose);
	}
}
