using UnityEngine;

/// <summary>
/// This script uses Localization.knownLanguages to create a popup list of available languages.
/// Attach it to a popup list; selecting an entry switches Localization.language.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake () 
	{
		mList = GetComponent<UIPopupList>();
		// The list is filled in Awake, before the onChange handler is added in Start, so setting
		// the initial value doesn't reassign the language.
		Refresh();
	}

	void Start ()
	{
		EventDelegate.Add(mList.onChange, delegate() 
        { 
            Localization.language = UIPopupList.current.value;
        });

	}

	/// <summary>
	/// Refresh the localization popup list.
	/// </summary>

	public void Refresh ()
	{
		// If no languages are known, the existing popup items are left as they are.
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
	}
}
