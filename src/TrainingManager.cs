/*
 * Singleton keeping the training slot records and the lobby data. Add appends one record per slot,
 * applying a player and starting training only when those are given, and the lookups scan the
 * records by slot index or card UID. Destroy clears both, while Cleanup clears only the slot list.
 */
using System.Collections.Generic;

public class TrainingManager : Singleton<TrainingManager>
{
    public TrainingManager()
    {
        lstData = new List<TrainingSlotData>(3);
        lobbyData = new TrainingLobbyData();
    }

    public bool isValid
    {
        get
        {
            return (0 >= lstData.Count ? false : true);
        }
    }

    public List<TrainingSlotData> lstData { get; private set; }

    public TrainingLobbyData lobbyData { get; private set; }

    public void Initialize()
    {
    }

    public void Destroy()
    {
        lstData.Clear();
        lobbyData.Clear();
    }

    public void Cleanup()
    {
        lstData.Clear();
    }

    public void Add(byte slotIndex, PlayerBase player, int trainingStep, int remainTime = 0)
    {
        TrainingSlotData data = new TrainingSlotData(slotIndex);
        if (null != player)
            data.Apply(player);
        // A step of 0 or less leaves the slot inactive and remainTime unused.
        if (0 < trainingStep)
            data.Active(trainingStep, remainTime);
        lstData.Add(data);
    }

    /// <summary>
    /// Entries stay in the list; only those not yet trained have their contents cleared, and null
    /// entries are skipped.
    /// </summary>
    public void Clean()
    {
        foreach (TrainingSlotData data in lstData)
            if (null != data && false == data.isTrained)
                data.Clear();
    }

    public TrainingSlotData GetDataBySlotIDx(byte slotIndex)
    {
        foreach (TrainingSlotData data in lstData)
            if (data.slotIndex == slotIndex)
                return data;
        return null;
    }

    public TrainingSlotData GetDataByCardUID(int UID)
    {
        foreach (TrainingSlotData data in lstData)
            if (data.cardUID == UID)
                return data;
        return null;
    }

    /// <summary>
    /// True only when no entry with this slot index was added; any entry, trained or not, gives
    /// false.
    /// </summary>
    public bool CheckLockState(byte slotIdx)
    {
        foreach (TrainingSlotData data in lstData)
            if (data.slotIndex == slotIdx)
                return false;
        return true;
    }

    public void SetTrainingLobbyData(byte trainingCount, int eventEnchantRate)
    {
        lobbyData.SetData(trainingCount, eventEnchantRate);
    }
}
