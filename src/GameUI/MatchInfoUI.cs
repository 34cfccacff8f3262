/*
 * Fills a match info panel from a GameModeInfo: mode text, away and home values, and the stadium
 * name looked up by its ID.
 */
using UnityEngine;

using Match;
using Manage;

namespace GameUI
{
	#region // Class : MatchInfoUI

	public class MatchInfoUI : UIBase
	{
		[SerializeField] private UILabel	label_ModeInfo;
		[SerializeField] private UILabel	label_StadiumName;

		[SerializeField] private UILabel	label_AwayValue;
		[SerializeField] private UILabel	label_HomeValue;

		/// <summary>
		/// Does nothing for a null modeInfo. An unknown stadium ID leaves the stadium label empty
		/// instead of failing.
		/// </summary>
		public void Apply(GameModeInfo modeInfo, int stadiumId)
		{
			if( null == modeInfo ) return;

			StadiumData stadium = Manage.Utility.GetStadiumData(stadiumId);

			UIUtil.SetLabel(label_StadiumName, ( null == stadium ) ? string.Empty : stadium.name);

			UIUtil.SetLabel(label_ModeInfo, modeInfo.modeString);

			UIUtil.SetLabel(label_AwayValue, modeInfo.awayString);
			UIUtil.SetLabel(label_HomeValue, modeInfo.homeString);
		}
	}
	#endregion // Class : MatchInfoUI
} // namespace GameUI
