/// <summary>
/// Numbers equipment kinds in two bands: 11 to 19 for batter gear and 21 to 26 for pitcher gear,
/// with Uniform at 1. Max is 27, one past PitcherBubblegum. The members after Max are aliases of
/// existing values, so they share those numbers and can't appear as separate switch cases.
/// </summary>
public enum EquipType
{
    Uniform			= 1,
	Bat				= 11,
	BatterGlove		= 12,
	ElbowGuard		= 13,
	AnkleGuard		= 14,
	BatterGoggles	= 15,
	BatterDefGlove	= 16,
	BatterSpikes	= 17,
	BatterNecklace	= 18,
	BatterGuard		= 19,
	PitcherGoggles	= 21,
	PitcherGlove	= 22,
	PitcherSpikes	= 23,
	PitcherNecklace	= 24,
	PitcherRosinbag	= 25,
    PitcherBubblegum= 26,
    Max,

    /// <summary>
    /// The names the equip slots (PitcherEquipType, BatterEquipType) match the table's types by.
    /// </summary>
    Goggles         = PitcherGoggles,
    Necklace        = PitcherNecklace,
    Glove           = PitcherGlove,
    RosinBag        = PitcherRosinbag,
    Spike           = PitcherSpikes,
    Breabub         = PitcherBubblegum,
    Hostor          = BatterGoggles,
    BattingGlove    = BatterGlove,
    Socks           = BatterDefGlove,
    Lash            = BatterSpikes,
    Mask            = BatterGuard,
    Protector       = ElbowGuard,
    Instep          = AnkleGuard,
}
