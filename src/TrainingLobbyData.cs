/*
 * Holds a training count and an event enchant rate, set together by SetData; Clear resets only the
 * count.
 */
using UnityEngine;

public class TrainingLobbyData
{
	public TrainingLobbyData()
	{
		Clear();
	}

	public byte trainingCount { get; private set; }
	public int eventEnchantRate { get; private set; }

	public void Clear()
	{
		trainingCount = 0;
	}

	public void SetData(byte trainingCount, int eventEnchantRate)
	{
		this.trainingCount = trainingCount;
		this.eventEnchantRate = eventEnchantRate;
	}
}
