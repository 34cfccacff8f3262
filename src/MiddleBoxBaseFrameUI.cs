/*
 * Loads the MiddleBoxBaseFrameRC prefab once, in Awake, and attaches it under this object. It
 * registers the serialized close event with that prefab and sets the title from a string ID; the
 * setters then write straight to the prefab's label.
 */
using UnityEngine;

public class MiddleBoxBaseFrameUI : MonoBehaviour 
{
	[SerializeField]	EventDelegate				closeEvent;

	[SerializeField]	int							titleStringID;

	MiddleBoxBaseFrameRC						baseFrameRC;

	public UILabel label_Title
	{
		get { return baseFrameRC.label_Title; }
	}

	void Awake ()
	{
		Load ();
	}
	
	void Load()
	{
		if(null == baseFrameRC)
		{
			GameObject obj = Resources.Load("BoxUI/MiddleBoxBaseFrameRC") as GameObject;
			baseFrameRC = Instantiate ( obj ).GetComponent<MiddleBoxBaseFrameRC>();
			GameObjectUtil.AttachObject(gameObject, baseFrameRC.gameObject);
			baseFrameRC.onClose.Add(closeEvent);

			// Only the ID present when Awake runs is used, so SetTitleStringID changes the shown
			// title only if it is called before Awake.
			UIUtil.SetLabel(label_Title, titleStringID);
		}
	}

	public void SetTitleStringID(int stringID) 
	{
		titleStringID = stringID;

	}

	public void SetTitleString(string title)
	{
		UIUtil.SetLabel(baseFrameRC.label_Title , title);
	}

	public void SetTitleString(int title)
	{
		UIUtil.SetLabel(baseFrameRC.label_Title , title);
	}

}
