/*
 * Shows the end-of-match result. For each side, exactly one of win, lose or draw is shown, decided
 * by comparing the two scores. The user row and the win effect follow the side that isUserAway
 * names.
 */
using UnityEngine;

namespace GameUI
{
	public class ResultUI : UIBase
	{
		[SerializeField]
		private UISprite sprite_AwayWin;
		[SerializeField]
		private UISprite sprite_AwayLose;
		[SerializeField]
		private UISprite sprite_AwayDraw;
		[SerializeField]
		private UISprite sprite_HomeWin;
		[SerializeField]
		private UISprite sprite_HomeLose;
		[SerializeField]
		private UISprite sprite_HomeDraw;

		[SerializeField]
		private UISprite sprite_UserWin;
		[SerializeField]
		private UISprite sprite_UserLose;
		[SerializeField]
		private UISprite sprite_UserDraw;
		[SerializeField]
		private GameObject go_WinEffect;

		/// <summary>
		/// Example: away 5, home 3 and isUserAway false give away win, home lose, user lose, and
		/// the win effect off.
		/// </summary>
		public void Apply(int awayScore, int homeScore, bool isUserAway)
		{
			UIUtil.SetActive (sprite_AwayWin, awayScore > homeScore);
			UIUtil.SetActive (sprite_AwayLose, awayScore < homeScore);
			UIUtil.SetActive (sprite_AwayDraw, awayScore == homeScore);
			UIUtil.SetActive (sprite_HomeWin, homeScore > awayScore);
			UIUtil.SetActive (sprite_HomeLose, homeScore < awayScore);
			UIUtil.SetActive (sprite_HomeDraw, homeScore == awayScore);

			if (isUserAway) {
				UIUtil.SetActive (go_WinEffect, awayScore > homeScore);
				UIUtil.SetActive (sprite_UserWin, awayScore > homeScore);
				UIUtil.SetActive (sprite_UserLose, awayScore < homeScore);
				UIUtil.SetActive (sprite_UserDraw, awayScore == homeScore);
			} else {
				UIUtil.SetActive (go_WinEffect, homeScore > awayScore);
				UIUtil.SetActive (sprite_UserWin, homeScore > awayScore);
				UIUtil.SetActive (sprite_UserLose, homeScore < awayScore);
				UIUtil.SetActive (sprite_UserDraw, homeScore == awayScore);
			}
		}

		/// <summary>
		/// Each of these setters toggles one user sprite and leaves the other two as they are, so
		/// callers must clear the others themselves.
		/// </summary>
		public void SetUserWin(bool bWin)
		{
			UIUtil.SetActive (sprite_UserWin, bWin); 
		}

		public void SetUserLose(bool bLose)
		{
			UIUtil.SetActive (sprite_UserLose, bLose);
		}

		public void SetUserDraw(bool bDraw)
		{
			UIUtil.SetActive (sprite_UserDraw, bDraw);
		}
	}
}
