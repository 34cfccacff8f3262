/*
 * Builds localized season labels from string-table IDs: round and series names, inning halves,
 * post-season stage names, result titles and pitcher slot labels. Several methods branch on the
 * league configuration, adding a league prefix under MLB and other wording under KBO or CPBL.
 * Unmatched values fall back to "-", "--", 0 or an empty string depending on the method.
 */
using Season;
using Match;

namespace Season.App
{
	internal static class Utility
	{
		public static string GetSeasonRoundName(int noRound)
		{
			return Manage.Utility.GetStringFormat(911621, noRound);
		}
		public static string GetSeasonSeriesName(SeasonSeries series)
		{
			switch (series)
			{
				case SeasonSeries.PennantRace: return Manage.Utility.GetString(911038);
				case SeasonSeries.PostSeason_C: return Manage.Utility.GetString(911039);
				case SeasonSeries.PostSeason_B: return Manage.Utility.GetString(911040);
				case SeasonSeries.PostSeason_A: return Manage.Utility.GetString(911041);
				case SeasonSeries.PostSeason_S: return Manage.Utility.GetString(911042);
			}
			return "-";
		}
		public static string GetSeasonInningTypeName(int inning, InningType inningType)
		{
			// Any InningType other than Top gets string 910021; Top gets 910020.
			return Manage.Utility.GetStringFormat(911043, inning, InningType.Top != inningType ? Manage.Utility.GetString(910021) : Manage.Utility.GetString(910020));
		}
		/// <summary>
		/// Returns a string ID in short or long form; PennantRace and any other non-post-season
		/// value give 0.
		/// </summary>
		public static int GetPostSeasonSeriseTypeNameID(SeasonSeries type, bool isShortName)
		{
			if (isShortName)
			{
				switch (type)
				{
					case SeasonSeries.PostSeason_C: return 900416;
					case SeasonSeries.PostSeason_B: return 900417;
					case SeasonSeries.PostSeason_A: return 900418;
					case SeasonSeries.PostSeason_S: return 900419;
				}
			}
			else
			{
				switch (type)
				{
					case SeasonSeries.PostSeason_C: return 911039;
					case SeasonSeries.PostSeason_B: return 911040;
					case SeasonSeries.PostSeason_A: return 911041;
					case SeasonSeries.PostSeason_S: return 911042;
				}
			}
			return 0;
		}
		/// <summary>
		/// Named like the ID overload but returns text. Under MLB, stages C, B and A get a league
		/// prefix: league 1 gives 900402 and any other value 900403. S never gets a prefix.
		/// </summary>
		public static string GetPostSeasonSeriseTypeNameID(SeasonSeries type, int league)
		{
			string ALName = string.Empty;
			if (Config.isMLB)
			{
				if (1 == league) ALName = Manage.Utility.GetString(900402);		// MLB
				else ALName = Manage.Utility.GetString(900403);					// MLB
			}
			switch (type)
			{
				case SeasonSeries.PostSeason_C: return ALName + Manage.Utility.GetString(900416);			// C
				case SeasonSeries.PostSeason_B: return ALName + Manage.Utility.GetString(900417);			// B
				case SeasonSeries.PostSeason_A: return ALName + Manage.Utility.GetString(900418);			// A
				case SeasonSeries.PostSeason_S:	return Manage.Utility.GetString(900419);
			}
			return string.Empty;
		}
		public static string GetSeasonResultTitle(SeasonSeries type, int userLeague)
		{
			string strText = string.Empty;
			// Relies on enum order: PostSeason_C and every value declared before it take the
			// regular-season title, league-prefixed under MLB; later values take 900423.
			if (type <= SeasonSeries.PostSeason_C)
			{
				if (Config.isMLB)
				{
					int ALName = 0;
					if (1 == userLeague) ALName = 900402;					// MLB
					else ALName = 900403;									// MLB
					strText = string.Format("{0} {1}", Manage.Utility.GetString(ALName), Manage.Utility.GetString(900422));
				}
				else strText = Manage.Utility.GetString(900422);
			}
			else
			{
				strText = Manage.Utility.GetString(900423);
			}
			return strText;
		}
		public static string GetPostSeasonSeriseResultName(int rank, int league)
		{
			string result = string.Empty;
			// The int rank is read as a SeasonSeries value; a rank matching no case returns an
			// empty string, as do C, B and A when neither MLB nor KBO is set.
			switch ((SeasonSeries)rank)
			{
				case SeasonSeries.PostSeason_C:
					if (Config.isMLB) result = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
					else if (Config.isKBO) result = Manage.Utility.GetStringFormat(900414, 5);
					break;
				case SeasonSeries.PostSeason_B:
					if (Config.isMLB) result = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
					else if (Config.isKBO) result = Manage.Utility.GetStringFormat(900414, 4);
					break;
				case SeasonSeries.PostSeason_A:
					// Under MLB, A and S name the stage whose enum value is one below their own
					// (rank - 1).
					if (Config.isMLB) result = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
					else if (Config.isKBO) result = Manage.Utility.GetStringFormat(900414, 3);
					break;
				case SeasonSeries.PostSeason_S:
					if (Config.isMLB) result = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
					else if (Config.isKBO || Config.isCPBL) result = string.Format("{0} {1}", Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911726));
					break;
				case SeasonSeries.SeriesResult:
					// SeriesResult falls back to the non-MLB wording for every other
					// configuration.
					if (Config.isMLB) result = Manage.Utility.GetStringFormat(911203, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, league));
					else result = string.Format("{0} {1}", Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911725));
					break;

			}
			return result;
		}
		public static string GetLineupItemPitcherName(int slotIndex)
		{
			// Slots 0 to 4 share one label, slots 5 to 10 each have their own, and any other index
			// gives "--".
			switch (slotIndex)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4: return Manage.Utility.GetString(900026);
				case 5: return Manage.Utility.GetString(900034);
				case 6: return Manage.Utility.GetString(900035);
				case 7: return Manage.Utility.GetString(900036);
				case 8: return Manage.Utility.GetString(900037);
				case 9: return Manage.Utility.GetString(900038);
				case 10: return Manage.Utility.GetString(900028);
			}
			return "--";
		}
	}
}
