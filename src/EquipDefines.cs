/// <summary>
/// The equip screen's slots: one a kind, in the slot order of PitcherEquipType and BatterEquipType,
/// so MAX is the number of slots. The player screen also turns them into stat bits (Bit32Flag)
/// over PlayerBase.StatusCategory, where CAP stands on the Equip bit.
/// </summary>
public enum EQUIP_TYPE
{
	GLOVE			= 0,	// PlayerBase.StatusCategory.Training
	BATSHOES		= 1,	// .Enchant
	CAP				= 2,	// .Equip
	PITCHERSHOES	= 3,	// .Deck

	MAX				= PitcherEquipType.max,
}

/// <summary>
/// The shop's sub-tabs of the item category by what the goods are bought with.
/// </summary>
public static class GOODS_TYPE
{
	public const int CASH = 1;	// ShopPopUp.SUBCATEGORY_ITEM_1
}

/// <summary>
/// An equipment's id in EquipListTBL, as an item's effect value names it.
/// </summary>
public enum EQUIP_ITEM_ID
{
}
