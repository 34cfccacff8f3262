/*
 * Stores an event value and shows it in label_Name by formatting it into the text from
 * Manage.Utility.GetString(925550).
 */
using UnityEngine;

public class PlayerEnchantEventUI : MonoBehaviour
{
	[SerializeField]
	private UILabel label_Name = null;

	//------------------------------------------------------

	public void Setup(int eventValue)
	{
		this.eventValue = eventValue;
		UIUtil.SetLabel(label_Name, string.Format(Manage.Utility.GetString(925550), eventValue));
	}

	public int eventValue { get; private set; }
}
