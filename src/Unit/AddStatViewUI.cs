/*
 * Shows extra stat names and values. Each inspector row links a PlayerAddStat type to a name label
 * and a value label. Names are filled in Init, and values come from an array indexed by the stat
 * type's integer value.
 */
using UnityEngine;
using Manage;

namespace Unit
{
	public class AddStatViewUI : UIBase
	{
		[System.Serializable]
		public class AddStatUI
		{
			public PlayerAddStat	statType;
			public UILabel			uiStatName;
			public UILabel			uiStatValue;
		}

		[SerializeField]
		AddStatUI[] uiAddStats;

		public override void Init()
		{
			base.Init ();

			ApplyStatName ();
		}

		public override void Clear()
		{
			base.Clear ();
		}

		public void ApplyStatName()
		{
			foreach (AddStatUI ui in uiAddStats) {
				if (null != ui.uiStatName) {
					ui.uiStatName.text = Manage.Utility.GetAddStatName (ui.statType);
				}
			}
		}

		public void ApplyStatValue(int[] addStat)
		{
			foreach (AddStatUI ui in uiAddStats) {
				if (null != ui.uiStatValue) {
					// The array must reach the largest statType used. For example, statType 2 with
					// addStat[2] = 5 shows "+5".
					ui.uiStatValue.text = string.Format ("+{0}", addStat [(int)ui.statType]);
				}
			}
		}

		public void ClearStatValue()
		{
			foreach (AddStatUI ui in uiAddStats) {
				if (null != ui.uiStatValue) {
					// "-" marks a value that is not there yet.
					ui.uiStatValue.text = "-";
				}
			}
		}
	}

}
