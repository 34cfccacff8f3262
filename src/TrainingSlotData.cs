/*
 * Tracks one training slot: the player card in it, its enchant step, the training step and the
 * cost row for that card kind and enchant. Apply loads a card at step 1 with the timer idle.
 * Active sets the step and remaining time, Finish raises the player's enchant, and Cancel resets
 * the player's training flag and clears the slot. isTraining and isComplete both need isActive and
 * differ only by whether the timer has expired.
 */
using UnityEngine;

public class TrainingSlotData
{
	ExpireTimer xExpireTimer;

	public TrainingSlotData(byte slotIndex)
	{
		this.slotIndex = slotIndex;
		xExpireTimer = new ExpireTimer();
		Clear();
	}

	public byte slotIndex { get; private set; }
	public int cardUID { get; private set; }
	public int enchantStep { get; private set; }
	public int trainingStep { get; private set; }
	public int trainingStepMax { get { return null != data ? data.trainingMaxCount : 1; } }

	public PlayerBase player { get; private set; }
	public TrainingCostData data { get; private set; }
	public TrainingCostData.Cost cost { get; private set; }

	public ExpireTimer expireTimer { get { return xExpireTimer; } }
	public bool isActive { get; private set; }
	/// <summary>
	/// Also true once the step is above 1, even when the slot is not active.
	/// </summary>
	public bool isTrained { get { return isActive || 1 < trainingStep; } }
	public bool isTraining { get { return (isActive && false == xExpireTimer.isExpire); } }
	public bool isComplete { get { return (isActive && true == xExpireTimer.isExpire); } }
	public bool isEmpty { get { return (0 == cardUID); } }

	public void Clear()
	{
		cardUID = 0;
		enchantStep = 0;
		trainingStep = 0;
		player = null;
		data = null;
		cost = null;
		isActive = false;
		xExpireTimer.Active(0f);
	}

	public bool Apply(PlayerBase player)
	{
		if (null != player)
		{
			this.player = player;
			cardUID = player.uniqueID;
			enchantStep = player.playerEnchant;
			trainingStep = 1;
			cost = null;
			isActive = false;
			data = TrainingCostTBL.GetData(player.cardKind, enchantStep);
			cost = (null != data) ? data.GetCost(trainingStep) : null;
			xExpireTimer.Active(0f);
		}

		return (null != data);
	}

	/// <summary>
	/// Stops at the first failure, so a rejected step leaves the timer and active flag as they
	/// were.
	/// </summary>
	public bool Active(int trainingStep, int remainTime)
	{
		if (false == AdjustStep(trainingStep))
			return false;
		if (false == AdjustTime(remainTime))
			return false;

		return true;
	}

	public bool Cancel()
	{
		if (null != player)
		{
			player.SetTrainingState(false);
		}

		Clear();
		return true;
	}

	public bool Finish(int enchant)
	{
		enchantStep = enchant;
		if (null == player)
			return false;

		// An enchant of 0 means one above the player's current value, e.g. +4 becomes +5; the cost
		// row is then reloaded for the new enchant.
		if (0 == enchantStep)
			enchantStep = player.playerEnchant + 1;
		player.playerEnchant = enchantStep;
		data = TrainingCostTBL.GetData(player.cardKind, enchantStep);
		if (null == data)
			return false;

		return true;
	}

	public bool AdjustStep(int trainingStep)
	{
		// Steps below 1 are raised to 1, e.g. 0 becomes 1.
		this.trainingStep = Mathf.Max(1, trainingStep);
		if (null == data)
			return false;

		cost = data.GetCost(this.trainingStep);
		if (null == cost)
			return false;

		return true;
	}

	public bool AdjustTime(int remainTime)
	{
		// A remaining time of 0 marks the slot inactive and leaves the timer as it was.
		isActive = (0 != remainTime);
		if (isActive)
		{
			xExpireTimer.Active(remainTime);
		}
		if (null != player)
		{
			player.SetTrainingState(isActive);
		}

		return true;
	}
}
