/*
 * Holds the player picked for the equipment screen and, on request, the roster that player belongs
 * to, then loads that screen; ClearSelPlayer resets both.
 */
using System.Text;
using Net;

namespace TeamManage.App
{
	internal static class Utility
	{
		public static int rosterNo { get; private set; }
		public static PlayerBase selPlayer { get; private set; }
		public static int selectUID { get { return null == selPlayer ? 0 : selPlayer.uniqueID; } }
		public static bool isSelPlayer { get { return null != selPlayer; } }
		public static int noneRosterNo { get { return 0; } }
		public static int defRosterNo { get { return 1; } }
		public static int maxRosterNo { get { return 2; } }
		public static void ChangeToEquipment(int uID, bool bCheckRosterNo = false)
		{
			PlayerBase kCard = Singleton<CardManager>.Inst.FindCard(uID);
			if (null != kCard)
			{
				selPlayer = kCard;
				// Without the flag, rosterNo keeps whatever the previous selection left.
				if (bCheckRosterNo) rosterNo = GetRosterNo();
				AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.EquipManage, true);
			}
			else MessageUI.Active(string.Format(Manage.Utility.GetString(929226, uID), 1.5f), -1.0f, true, false, null, true);
		}
		private static int GetRosterNo()
		{
			if (isSelPlayer	&& selPlayer.IsIncludeToRoster())
			{
				// Checks rosters 1 and 2 in order and returns the first that holds the player; 0
				// means none.
				for(int i=defRosterNo; i<=maxRosterNo; i++)
				{
					if (selPlayer.IsIncludeToRoster(i)) return i;
				}
			}
			return noneRosterNo;
		}
		public static void ClearSelPlayer() { rosterNo = noneRosterNo; selPlayer = null; }
		/// <summary>
		/// True while a player stays selected, that is until ClearSelPlayer runs.
		/// </summary>
		public static bool IsChangeOtherScene() { return isSelPlayer; }
    }
}
