/*
 * Holds the control menu buttons for one member row and sets which ones show for a given viewer
 * and target. A chosen action is passed up through onControll with a confirm sound. Apply leaves
 * the menu hidden until OnOpen.
 */
using UnityEngine;

public class ClubMemberControllMenuUI : UIBase
{
	#region member variables

	[SerializeField]	private	UIGrid		 uiGrid					= null;
	[SerializeField]	private ClubMemberControllMenuItemUI[] controllMenuItems = null;

	public	System.Action<ClubMemberControllMenuType>	onControll	= null;

	#endregion
	#region functions

	public void Init ()
	{
		if (controllMenuItems != null && 0 < controllMenuItems.Length)
		{
			foreach (ClubMemberControllMenuItemUI item in controllMenuItems)
			{
				item.Init ();
				item.onControll = OnControll;
			}
		}
	}

	public void Apply (Club.User baseInfo, Club.User user)
	{
		if (controllMenuItems != null && 0 < controllMenuItems.Length)
		{
			foreach (ClubMemberControllMenuItemUI item in controllMenuItems)
			{
				item.Apply (baseInfo, user);
				// The callback is reassigned on each Apply as well as in Init.
				item.onControll = OnControll;
			}
		}
		// The menu starts closed after each Apply, and OnOpen shows it.
		SetActive (false);
	}

	public void OnOpen ()
	{
		AppSound.PlayUISound (UIEffectSound.MenuSelect);
		SetActive (true);
		// Lays the grid out again after Apply changed which items are visible.
		uiGrid.Reposition ();
	}

	public void OnClose ()
	{
		AppSound.PlayUISound (UIEffectSound.Cancel);
		SetActive (false);
	}

	public void OnClickOpenControllMenu ()
	{
	}
	// do : OnControll
	void OnControll (ClubMemberControllMenuType type)
	{
		AppSound.PlayUISound (UIEffectSound.Ok);
		if (null != onControll)
			onControll (type);
	}
	#endregion
}
