/*
 * Fills a club panel from a Club.ClubBase. Three sub-panels hold the base labels, the emblem and
 * the detail text. Apply calls each setter in turn, and each setter skips a missing sub-panel or
 * widget. SetClubNation is the exception, because it checks only the nation sprite.
 */
using UnityEngine;

namespace Unit
{
	public class ClubBaseUI : UIBase
	{
		[SerializeField]
		protected UnitSub.ClubBase			clubBaseUI;
		[SerializeField]
		protected UnitSub.ClubEmblem		clubEmblemUI;
		[SerializeField]
		protected UnitSub.ClubDetail		clubDetailUI;

		/// <summary>
		/// club must be non-null. club.emblem must be non-null too, because it is read directly for
		/// the stadium and win count, even though SetClubEmblem itself accepts null.
		/// </summary>
		public void Apply(Club.ClubBase club)
		{
			SetClubName (club.clubName);
			SetClubLevel (club.level);
			SetClubAccEXp (club.clubExp);
			SetClubActionPoint (club.actionPoint);
			SetClubOverall (club.overall);
			SetClubMemCount (club.curMemberCnt);
			SetClubNation(club.nationNO, true);
			SetClubMaxMemCount(club.maxMemberCnt);
			SetClubEmblem (club.emblem);

			SetClubStadiumOwner (club.emblem.stadiumID);
			SetClubOccupyWinCount (club.emblem.winCount);

			SetClubDescription (club.description);
			SetClubCreateTime (club.createTime);
		}

		public void SetClubName(string name)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_ClubName) {
				UIUtil.SetLabel (clubBaseUI.label_ClubName, name);
			}
		}

		public void SetClubLevel(int level)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_ClubLevel) {
				UIUtil.SetLabel (clubBaseUI.label_ClubLevel, level);
			}
		}

		public void SetClubActionPoint(long actionPoint)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_Exp) {
				// Action points are shown in the label_Exp label as money-formatted text followed
				// by "P".
				UIUtil.SetLabel (clubBaseUI.label_Exp, string.Format("{0}P", Manage.Utility.GetMoneyText(actionPoint)));
			}
		}

		public void SetClubAccEXp (long exp)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_AccExp) {
				UIUtil.SetLabel (clubBaseUI.label_AccExp, string.Format("{0}P", Manage.Utility.GetMoneyText(exp)));
			}
		}

		public void SetClubOverall(int overall)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_ClubOverall) {
				UIUtil.SetLabel (clubBaseUI.label_ClubOverall, overall);
			}
		}

		public void SetClubMemCount(uint count)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_ClubMemCount) {
				UIUtil.SetLabel (clubBaseUI.label_ClubMemCount, count.ToString());
			}
		}

		public void SetClubMaxMemCount(uint count)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_ClubMaxMemCount) {
				UIUtil.SetLabel (clubBaseUI.label_ClubMaxMemCount, count.ToString());
			}
		}

		public void SetClubNation(int nationNO, bool bPixelPerfect = false)
		{
			// Outside the MLB config the nation is forced to 0, which shows the placeholder.
			if (!Config.isMLB) {
				nationNO = 0;
			}

			if (clubBaseUI.sprite_Nation != null) {
				if (nationNO == 0)
				{
					// For no nation, the sprite is set to "-" and narrowed to width 2.
					UIUtil.SetSprite (clubBaseUI.sprite_Nation, "-", true);
					clubBaseUI.sprite_Nation.width = 2;
				}
				else  
				{
					Manage.Utility.SetNationIcon (clubBaseUI.sprite_Nation, nationNO, true);
					// Apply passes true, so a nation icon is sized to its pixel dimensions.
					if (bPixelPerfect) {
						clubBaseUI.sprite_Nation.MakePixelPerfect ();
					}
				}
			}
		}

		public void SetRanking(int ranking)
		{
			if (clubBaseUI != null && null != clubBaseUI.label_Ranking) {
				UIUtil.SetLabel (clubBaseUI.label_Ranking, ranking.ToString());
			}
		}

		public void SetClubEmblem(Club.Emblem emblem)
		{
			if (emblem == null) {
				return;
			}

			SetClubEmblemIcon (emblem.iconID);
			SetClubEmblemBGColor (emblem.designColorID);
			SetClubEmblemBGDesign (emblem.designID);
			SetClubEmblemBGSkin (emblem.skinID);
		}

		public void SetClubEmblemIcon(byte iconID)
		{
			if (clubEmblemUI == null || null == clubEmblemUI.texture_Icon) {
				return;
			}

			// Icon ID 0 means no icon, and the texture is cleared with null.
			Texture2D tex = iconID > 0 ? Club.Utility.GetEmblemIcon (iconID) : null;
			UIUtil.SetTexture (clubEmblemUI.texture_Icon, tex);
		}

		public void SetClubEmblemBGColor(byte bgColorID)
		{
			if (clubEmblemUI == null || null == clubEmblemUI.sprite_Color) {
				return;
			}

			// Color ID 0 falls back to white.
			Color color = bgColorID != 0 ? Club.Utility.GetEmblemBGColor(bgColorID) : Color.white;
			UIUtil.SetColor(clubEmblemUI.sprite_Color, color);
		}

		public void SetClubEmblemBGDesign(byte bgDesignID)
		{
		}

		public void SetClubEmblemBGSkin(byte skinID) 
		{
			if (clubEmblemUI == null || null == clubEmblemUI.texture_BG) {
				return;
			}

			// Skin ID 0 clears the background texture.
			Texture2D tex = skinID > 0 ? Club.Utility.GetEmblemBGSKin(skinID) : null;
			UIUtil.SetTexture (clubEmblemUI.texture_BG, tex);
		}

		public void SetClubStadiumOwner(int stadiumID)
		{
			if (clubEmblemUI == null || null == clubEmblemUI.sprite_Crown) {
				return;
			}

			// The crown shows only when stadiumID is positive.
			UIUtil.SetActive (clubEmblemUI.sprite_Crown, 0 < stadiumID ? true : false);
		}

		public void SetClubOccupyWinCount(int winCount)
		{
			if (clubEmblemUI == null || null == clubEmblemUI.grid_Wins) {
				return;
			}

			// The grid shows one mark fewer than the win count. For example, winCount 3 shows
			// children 0 and 1, and a winCount of 1 or less shows none.
			int showCount = winCount - 1;
			for (int i = 0; i < clubEmblemUI.grid_Wins.transform.childCount; i++) {
				Transform child = clubEmblemUI.grid_Wins.transform.GetChild (i);
				if (child != null) {
					UIUtil.SetActive (child.gameObject, i < showCount ? true : false);
				}
			}

			// The grid is laid out again after the children's visibility changes.
			clubEmblemUI.grid_Wins.Reposition ();
		}

		public void SetClubDescription(string desc)
		{
			if (clubDetailUI != null && null != clubDetailUI.label_ClubDesc) {
				UIUtil.SetLabel (clubDetailUI.label_ClubDesc, desc);
			}
		}

		public void SetClubCreateTime(System.DateTime time)
		{
			if (clubDetailUI != null && null != clubDetailUI.label_CreateTime) {
				UIUtil.SetLabel (clubDetailUI.label_CreateTime,
					string.Format ("{0}. {1}. {2}", time.Year, time.Month, time.Day));
			}
		}
	}

}
