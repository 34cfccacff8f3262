/*
 * Shows one nation in the nation grid. Apply stores the nation data, sets its icon and lights the
 * highlight. The list then calls SetSelect on each entry so only the matching ID stays lit. A
 * click reports the ID through onclick.
 */
using UnityEngine;
using System;

public class NationItemUI : UIDragScrollView {
	#region Serializable Fields
	[SerializeField]
	UISprite sprite_nation;
	[SerializeField]
	GameObject select;
	#endregion

	# region Private Field
	TeamNationData data;
	#endregion

	#region public field
	public Action<int> onclick;

	#endregion
	#region Public Functions

	public void Apply(TeamNationData _data) {
		this.data = _data;

		Manage.Utility.SetNationIcon(sprite_nation, this.data.nationID, true);
		select.SetActive(true);
	}

	public void OnClick() {
		onclick(this.data.nationID);
	}

	public void SetSelect(int nationID) {
		select.SetActive(this.data.nationID == nationID ? true : false);
	}
	
	#endregion
}
