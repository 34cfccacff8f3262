using System.Collections.Generic;

/// <summary>
/// 룰렛 관리자: the two wheels (gold and cash) with their eight item slots as A_ROULETTE_INFO sends
/// them, the running event, the free spins left and the time to the next free spin.
/// </summary>
public class RouletteManager : Singleton<RouletteManager>
{
    Dictionary<Roulette.eType, Roulette.RouletteData> rouletteDatas = new Dictionary<Roulette.eType, Roulette.RouletteData>();

    public int rouletteIndex { get; private set; }
    public int freeRouletteCount { get; private set; }
    public ExpireTimer remainTime;
    public Roulette.RouletteEventData eventData { get; private set; }

    /// <summary>
    /// The event the server runs (a Roulette.eEventType value; 0 for none).
    /// </summary>
    public int eventValue { get; private set; }
    public bool isEventValue { get { return 0 < eventValue; } }

    public RouletteManager()
    {
        rouletteDatas.Add(Roulette.eType.GOLD, new Roulette.RouletteData(Roulette.eType.GOLD));
        rouletteDatas.Add(Roulette.eType.CASH, new Roulette.RouletteData(Roulette.eType.CASH));
        remainTime = new ExpireTimer();
        eventData = new Roulette.RouletteEventData();
    }

    public void Cleanup()
    {
        foreach (Roulette.RouletteData data in rouletteDatas.Values)
            data.Clear();
        eventData = new Roulette.RouletteEventData();
        eventValue = 0;
    }

    public void SetRouletteIndex(int index) { rouletteIndex = index; }
    public void SetFreeRouletteCount(int count) { freeRouletteCount = count; }
    public void SetFreeRemainTime(int seconds) { remainTime.Active(seconds); }

    public void SetRouletteEventValue(int value)
    {
        eventValue = value;
        eventData.eventType = (Roulette.eEventType)value;
    }

    /// <summary>
    /// The extra probability of one wheel's event.
    /// </summary>
    public void SetRouletteEventInfo(Roulette.eType type, float value)
    {
        int index = (int)type - 1;
        if (0 <= index && index < eventData.addProbEventValue.Length)
            eventData.addProbEventValue[index] = value;
    }

    public float GetRouletteEventRate(Roulette.eType type)
    {
        int index = (int)type - 1;
        if (0 <= index && index < eventData.addProbEventValue.Length)
            return eventData.addProbEventValue[index];
        return 0f;
    }

    public Roulette.eEventType GetRouletteEventType()
    {
        return eventData.eventType;
    }

    public Roulette.RouletteData GetRouletteData(Roulette.eType type)
    {
        Roulette.RouletteData data;
        return rouletteDatas.TryGetValue(type, out data) ? data : null;
    }

    /// <summary>
    /// The item on a wheel's slot (0-based), or null.
    /// </summary>
    public ItemUnitEx GetRouletteItemBySlotIndex(Roulette.eType type, byte slotIndex)
    {
        Roulette.RouletteData data = GetRouletteData(type);
        if (data == null || data.items.Length <= slotIndex)
            return null;
        return data.items[slotIndex];
    }
}
