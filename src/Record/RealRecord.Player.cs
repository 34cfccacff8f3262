/// <summary>
/// RealRecord built from a player card: his ids and the table's real-world figures.
/// </summary>
public partial class RealRecord
{
    public RealRecord(PlayerBase player)
    {
        uID = player.uniqueID;
        subID = player.playerID;
        teamID = player.teamID;
        enchant = (byte)player.playerEnchant;

        PlayerData data = PlayerTBL.GetData(player.playerID);
        if (data != null && data.baseRecord != null)
        {
            for (int i = 0; i < values.Length && i < data.baseRecord.Length; ++i)
                values[i] = data.baseRecord[i];
        }
    }
}
