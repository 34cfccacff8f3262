/*
 * One row of the weekly record list: the category name, the count, and the points earned as
 * ActivePoint times count (10 points × 3 gives 30), both numbers formatted as money text.
 */
using UnityEngine;

public class TurnVersusGradeResultListItem : UIDragScrollView {
	#region SERIALIZED_FIELD

	[SerializeField] private UILabel label_title;
	[SerializeField] private UILabel label_count;
	[SerializeField] private UILabel label_point;

	#endregion

	#region UNITY_CALLBACK
	public void Awake()
	{
	}

	public void Apply(TurnVersusActivePoint data, int count)
	{
		UIUtil.SetLabel(label_title, TurnVersusActivePointTBL.GetTypeString(data.type));
		UIUtil.SetLabel(label_count, Manage.Utility.GetMoneyText(count));
		UIUtil.SetLabel(label_point, Manage.Utility.GetMoneyText(data.ActivePoint * count));
	}
	#endregion
}
