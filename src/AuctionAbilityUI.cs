/*
 * Shows a player's trainable stats in a row of title/value slots. Apply feeds the player into a
 * PlayerTraining instance created on demand, then writes list entry i into slot i as the stat's
 * display name and total value.
 */
using System;
using UnityEngine;

public class AuctionAbilityUI : UIBase
{
	[Serializable]
	public class AbilitySlotUI
	{
		public UILabel label_Title;

		public UILabel label_Value;

		public void Apply(string title, int value)
		{
			UIUtil.SetLabel(this.label_Title, title, null);
			UIUtil.SetLabel(this.label_Value, value.ToString(), null);
		}
	}

	[SerializeField]
	private AuctionAbilityUI.AbilitySlotUI[] abilityUIs;

	private PlayerTraining trainingData;

	public override void Init()
	{
		base.Init();
		if (this.trainingData == null)
		{
			this.trainingData = new PlayerTraining();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(PlayerBase pBase)
	{
		this.SetData(pBase);
		for (int i = 0; i < this.trainingData.list.Count; i++)
		{
			this.SetSlotUI(i, this.trainingData.list[i]);
		}
	}

	private void SetData(PlayerBase pBase)
	{
		if (this.trainingData == null)
		{
			this.trainingData = new PlayerTraining();
		}
		this.trainingData.Apply(pBase);
		this.trainingData.SetNeedPoint();
	}

	private void SetSlotUI(int index, TrainingPoint point)
	{
		// Slots match list entries by index, and a null slot or entry is skipped. The abilityUIs
		// array needs at least as many elements as the training list has entries.
		if (this.abilityUIs[index] == null || point == null)
		{
			return;
		}
		this.abilityUIs[index].Apply(Manage.Utility.GetAddStatName(point.type), point.stat.statTotalValue);
	}
}
