using System.Collections.Generic;

/// <summary>
/// 선수카드 관리자: the user's player cards, as the load and the card replies build them, and the
/// size of the card bag (invenCount) the server grants. The scenes pick cards from here by roster
/// and by batter/pitcher through the PlayerBaseList filters.
/// </summary>
public class CardManager : Singleton<CardManager>
{
    public PlayerBaseList cards { get; private set; }
    public int invenCount { get; private set; }

    public int cardCount { get { return cards.cardCount; } }

    public CardManager()
    {
        cards = new PlayerBaseList();
    }

    public void Cleanup()
    {
        cards.Cleanup();
    }

    public void ResetInvenCount(int count)
    {
        invenCount = count;
    }

    public PlayerBase BuildCard(int uniqueID, int playerID, int enchant)
    {
        return cards.BuildCard(uniqueID, playerID, enchant);
    }

    public PlayerBase RemoveCard(int uniqueID)
    {
        return cards.RemoveCard(uniqueID);
    }

    public PlayerBase FindCard(int uniqueID)
    {
        return cards.FindCard(uniqueID);
    }

    public PlayerBase FindCard2CardID(int playerID)
    {
        return cards.FindCard2CardID(playerID);
    }

    public List<PlayerBase> GetPlayers() { return cards.GetPlayers(PlayerBaseList.IsPlayer); }
    public List<PlayerBase> GetBatters() { return cards.GetPlayers(PlayerBaseList.IsBatter); }
    public List<PlayerBase> GetPitchers() { return cards.GetPlayers(PlayerBaseList.IsPitcher); }

    // 로스터에 포함된 선수: any roster, or the given one
    public List<PlayerBase> GetRosterPlayers() { return cards.GetPlayers(PlayerBaseList.IsRosterPlayer); }
    public List<PlayerBase> GetRosterPlayers(int roster) { return cards.GetPlayers(PlayerBaseList.IsPlayer, roster); }
    public List<PlayerBase> GetRosterBatters() { return cards.GetPlayers(PlayerBaseList.IsRosterBatter); }
    public List<PlayerBase> GetRosterBatters(int roster) { return cards.GetPlayers(PlayerBaseList.IsBatter, roster); }
    public List<PlayerBase> GetRosterPitchers() { return cards.GetPlayers(PlayerBaseList.IsRosterPitcher); }
    public List<PlayerBase> GetRosterPitchers(int roster) { return cards.GetPlayers(PlayerBaseList.IsPitcher, roster); }

    // 로스터에 포함되지 않은 선수: in no roster, or outside the given one
    public List<PlayerBase> GetNonRosterPlayers() { return cards.GetPlayers(PlayerBaseList.IsNonRostetPlayer); }
    public List<PlayerBase> GetNonRosterPlayers(int roster) { return cards.GetPlayers(PlayerBaseList.IsPlayer, roster, false); }
    public List<PlayerBase> GetNonRosterBatters() { return cards.GetPlayers(PlayerBaseList.IsNonRostetBatter); }
    public List<PlayerBase> GetNonRosterBatters(int roster) { return cards.GetPlayers(PlayerBaseList.IsBatter, roster, false); }
    public List<PlayerBase> GetNonRosterPitchers() { return cards.GetPlayers(PlayerBaseList.IsNonRostetPitcher); }
    public List<PlayerBase> GetNonRosterPitchers(int roster) { return cards.GetPlayers(PlayerBaseList.IsPitcher, roster, false); }

    // 자동편성: the roster's cards the optimizer may use
    public List<PlayerBase> GetUsableAutoOptimazerBatters(int roster) { return cards.GetPlayers(PlayerBaseList.IsUsableAutoOptimazerBatter, roster); }
    public List<PlayerBase> GetUsableAutoOptimazerPitchers(int roster) { return cards.GetPlayers(PlayerBaseList.IsUsableAutoOptimazerPitcher, roster); }
}
