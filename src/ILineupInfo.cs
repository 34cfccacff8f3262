/// <summary>
/// A read-only team lineup: roster, team number and name, deck IDs, uniform, and batter and pitcher
/// arrays.
/// </summary>
public interface ILineupInfo
{
	int roster { get; }
	int teamNo { get; }
	string teamName { get; }

	TeamDeck.IDs teamDeckIDs { get; }
	int teamUniformID { get; }
	PlayerBase[] batterLineup { get; }
	PlayerBase[] pitcherLineup { get; }
}
