/*
 * Fills a set of labels with the numbers configured in the inspector when Start runs. The static
 * Apply replaces one entry's number and redraws only that label.
 */
using UnityEngine;

namespace Unit
{
	public class StaticLabelUI : UIBase
	{
		[SerializeField]
		StaticLabelItem[]			labelStatics		= null;	
		// cs only functions ----------------------------------------------

		public void Start()
		{
			Apply();
		}

		public void Apply()
		{
			if (labelStatics == null) {
				return;
			}

			foreach (var item in labelStatics) {
				item.Apply();
			}
		}

		public static void Apply(StaticLabelUI target, int idx, int No)
		{
			if (target != null && target.labelStatics != null)
			{
				// An out-of-range index or a null target is ignored without any error.
				if (idx < 0 || target.labelStatics.Length <= idx) {
					return;	
				}

				target.labelStatics[idx].Apply(No);
			}
		}

		[System.Serializable]
		public class StaticLabelItem
		{
			[SerializeField]
			int					No		= 0;
			[SerializeField]
			UILabel				labelText	= null;

			public void Apply()
			{
				UIUtil.SetLabel(labelText, No);
			}

			public void Apply(int No)
			{
				// The new number is kept, so a later full Apply shows it again.
				this.No = No;
				Apply();
			}
		}
	}
}
