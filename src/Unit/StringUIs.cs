/*
 * Holds an array of labels and sets one of them by index, either from a text number resolved by
 * Manage.Utility.GetString or from a plain string. The static SetLabel wrappers log an error
 * whenever the label cannot be set.
 */
using UnityEngine;

namespace Unit
{
	[System.Serializable]
	public class StringUIs
	{
		[SerializeField] UILabel[] labels = null;

		/// <summary>
		/// Label slots by name; each screen numbers its own labels from 0.
		/// </summary>
		public enum UI
		{
			/// <summary>
			/// Values overlap by design: Empty, NotRound and MoveRound are 0, TotalStars and
			/// StartRound are 1, and TeamInfo and AutoMode are 2.
			/// </summary>
			Empty = 0, TotalStars, TeamInfo,
			NotRound = 0,
			MoveRound = 0, StartRound, AutoMode,
		}

		/// <summary>
		/// The array starts with every slot null until the labels are assigned.
		/// </summary>
		public StringUIs(int count)
		{
			labels = new UILabel[count];
		}

		#region BASE FUNC

		public bool	Apply(int index, int numText)
		{
			return Apply(index, Manage.Utility.GetString(numText));
		}

		public bool	Apply(int index, string strText)
		{
			if (labels == null)
			{
				return false;
			}

			// Returns false for a missing array or a bad index; a null label slot still counts as
			// success.
			if (index < 0 || labels.Length <= index)
			{
				return false;
			}

			UIUtil.SetLabel(labels[index], strText);

			return true;
		}

		#endregion

		#region for static

		public static bool SetLabel(StringUIs ui, int index, int numText)
		{
			if (ui != null && ui.Apply(index, numText))
			{
				return true;	
			}
			// The text is looked up again only to include it in the log message.
			Debug.LogErrorFormat("[StringUIs] set label failed! : {0}.{1}.{2}", index, numText, Manage.Utility.GetString(numText));
			return false;
		}

		public static bool SetLabel(StringUIs ui, int index, string strText)
		{
			if (ui != null && ui.Apply(index, strText))
			{
				return true;	
			}
			Debug.LogErrorFormat("[StringUIs] set label failed! : {0}.{1}", index, strText);
			return false;
		}

		#endregion
	}
}
