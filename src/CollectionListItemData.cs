/// <summary>
/// One collection list entry: card ids, experience, enchant value and active flag.
/// </summary>
public class CollectionListItemData
{
	public int		UniqueID;
	public int		CardUID;
	public int		CardExp;
	public int		CardEnchantValue;
	public bool		IsActive;
	public int		InvenCardUID;
}
