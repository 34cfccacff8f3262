
/*
 * Maps a roulette type to the player's ticket count or icon name; GOLD and CASH each have their
 * own item category and icon, other types give 0 or empty.
 */
namespace Roulette.App
{
	public static class Utility
	{
		public static int GetTicketCount(eType type)
		{
			switch (type)
			{
				case eType.GOLD: return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteGoldItem);
				case eType.CASH: return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.RouletteCashItem);
			}
			return 0;
		}
		public static string GetTicketIcon(eType type)
		{
			switch (type)
			{
				case eType.GOLD: return "ROULETTE_ICON_001";
				case eType.CASH: return "ROULETTE_ICON_002";
			}
			return string.Empty;
		}
	}
}
