/*
 * One training slot row with three exclusive views: locked when there is no slot data, empty when
 * the slot has no training, and active otherwise. Setup initialises the sub-panels, wires the
 * embedded item list back to this row and creates the player card once. Apply then stores the slot
 * data and picks the view. Each button forwards this row's slotIndex through its own callback,
 * leaving the work to whoever assigned it. While a slot's timer runs, a coroutine refreshes the
 * active view twice a second.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class TrainingListItemUI : UIBase
{
	public delegate void OnClick(byte slotIndex);

	public OnClick onClickUnLock;
	public OnClick onClickPlayerSlot;
	public OnClick onClickTrainingStart;
	public OnClick onClickSelectPlayer;
	public OnClick onClickTrainingComplete;
	public OnClick onClickOpenItemList;
	public TrainingHelpItemListUI.dgOnClickUseItem onClickUseItem;
	public OnClick onClickTrainingCancel;
	public dgOnUIEventArg1 onPlayerDetail;

	/// <summary>
	/// Groups the inspector references for the empty view. Setup fills its labels only when the
	/// button reference is set.
	/// </summary>
	[Serializable]
	public class EmptySlot
	{
		[SerializeField] GameObject root;

		[SerializeField] UIButton btn_SelectPlayer;
		[SerializeField] UILabel label_SelectPlayer;
		[SerializeField] UILabel label_Guide;

		public void Setup()
		{
			if (null == btn_SelectPlayer)
			{
				return;
			}

			UIUtil.SetLabel(label_SelectPlayer, 925609);
			UIUtil.SetLabel(label_Guide, 925607);
		}

		public void SetActive(bool active)
		{
			if( null != root )
			{
				UIUtil.SetActive(root, active);
			}
		}
	}

	[Serializable]
	public class LockSlot
	{
		[SerializeField] GameObject root;

		[SerializeField] UIButton btn_UnLock;
		[SerializeField] UILabel label_UnLock;
		[SerializeField] UILabel label_LcoDesc;

		public void Setup()
		{
			if (null == btn_UnLock)
			{
				return;
			}

			UIUtil.SetLabel(label_UnLock, 925610);
			UIUtil.SetLabel(label_LcoDesc, 925608);
		}

		public void SetActive(bool active)
		{
			if( null != root )
			{
				UIUtil.SetActive(root, active);
			}
		}

		/// <summary>
		/// The unlock button's enabled state and its colour follow the same flag.
		/// </summary>
		public void EnableUnLockBtn(bool enable)
		{
			UIUtil.SetButton(btn_UnLock, enable, 925610, enable ? CustomColor.Color_07 : CustomColor.Color_10);
		}
	}

	[SerializeField] EmptySlot emptySlot;
	[SerializeField] TrainingActiveSlotUI activeSlot;
	[SerializeField] LockSlot lockSlot;
	[SerializeField] GameObject btn_Clear;

	public TrainingHelpItemListUI itemList;

	[SerializeField] GameObject cardPrefab;
	[SerializeField] GameObject cardPos;

	[SerializeField] GameObject Btn_selectPlayer;
	[SerializeField] UILabel label_BtnSelectDesc;

	CardUI selectedPlayer;

	public byte slotIndex { get; private set; }
	public TrainingSlotData data { get; private set; }
	public List<ItemData> lstItem { get; private set; }
	

	public void Setup(byte slotIndex)
	{
		if (null != emptySlot)
		{
			emptySlot.Setup();
		}

		if (null != activeSlot)
		{
			activeSlot.Init();
		}

		if (null != lockSlot)
		{
			lockSlot.Setup();
		}

		if( null != itemList )
		{
			itemList.Init();
		}

		this.slotIndex = slotIndex;

		// Cancel from the item list closes it back to the active view, and item use is raised
		// again as this row's onClickUseItem.
		itemList.onClickCancel = OnClick_CloseItemList;
		itemList.onClickItemUse = OnClick_UseItem;

		Init_SelectPlayer();
	}

	public void Adjust_Player(PlayerBase pb)
	{
		if( null == pb )
			return;

		selectedPlayer.Adjust(pb);
	}

	void Init_SelectPlayer()
	{
		if( null == selectedPlayer )
		{
			// Created only while no card exists, then placed at the card anchor with zero offset
			// and unit scale.
			GameObject obj = GameObject.Instantiate(cardPrefab);
			obj.transform.parent = cardPos.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;

			if( null != obj )
			{
				selectedPlayer = obj.GetComponent<CardUI>();
				if( null != selectedPlayer )
				{
					selectedPlayer.onPressEvent = OnPlayerDetail;
				}
			}
		}
	}

	void Setup_State()
	{
		emptySlot.SetActive(false);
		activeSlot.SetActive(false);
		lockSlot.SetActive(false);
		itemList.SetActive(false);

		UIUtil.SetLabel(label_BtnSelectDesc, 925606);
		UIUtil.SetActive(selectedPlayer.gameObject, false);
		UIUtil.SetActive(Btn_selectPlayer, false);
		UIUtil.SetActive(btn_Clear, false);
	}

	void SetActiveSlotState(int type)
	{
		// All panels, including the item list, are hidden first so at most one view shows. Types
		// other than 0 to 2 leave everything hidden.
		SetAcitveAll(false);

		switch(type)
		{
		case 0:	// empty slot
			if (null != emptySlot)
			{
				emptySlot.SetActive(true);
			}
			break;

		case 1:	// active slot
			if (null != activeSlot)
			{
				activeSlot.SetActive(true);
			}
			break;

		case 2:	// lock slot
			if (null != lockSlot)
			{
				lockSlot.SetActive(true);
			}
			break;

		default:
			{}
			break;
		}
	}

	void SetAcitveAll(bool active)
	{
		emptySlot.SetActive(active);
		activeSlot.SetActive(active);
		lockSlot.SetActive(active);
		itemList.SetActive(active);
	}

	public void Adjust_Item(List<ItemData> lstItem)
	{
		// Only stores the list; nothing is redrawn until the next Apply.
		this.lstItem = lstItem;
	}

	public void Apply(TrainingSlotData data, List<ItemData> lstItem)
	{
		this.data = data;
		this.lstItem = lstItem;

		Apply_SlotState(data);
		Apply_SelectPlayer(data);
	}

	void Apply_SlotState(TrainingSlotData data)
	{
		// Setup_State hides every view, the card, the select button and the clear button, so each
		// branch below only turns on what it needs.
		Setup_State();

		activeSlot.Clear();
		if( null == data )
		{
			lockSlot.SetActive(true);
			// Unlock is enabled only when the previous slot is not locked.
			lockSlot.EnableUnLockBtn(!CheckPrevSlotLockState());
		}
		else
		{
			if( data.isEmpty )
			{
				emptySlot.SetActive(true);
			}
			else
			{
				activeSlot.SetActive(true);
				UIUtil.SetActive(btn_Clear, true);
				activeSlot.Apply(data);

				if( 0 < data.expireTimer.totalSeconds )
				{
					// Started by name with the slot as its argument. It polls only while the timer
					// has seconds left.
					StartCoroutine("CheckTrainingState", data);
				}
			}
		}
	}

	bool CheckPrevSlotLockState()
	{
		// For slot 0 or 1, the previous-slot check is skipped and the slot counts as unlocked
		// (false).
		return 0 >= slotIndex - 1 ? false : Singleton<TrainingManager>.Inst.CheckLockState((byte)(slotIndex - 1));
	}

	void Apply_SelectPlayer(TrainingSlotData data)
	{
		// The card area shows in every state. For a slot with data, the card appears when a player
		// is set, and the select button appears otherwise.
		UIUtil.SetActive(cardPos, true);
		if( null == selectedPlayer )
			return;

		if( null == data )
			return;

		if( null != data.player )
		{
			UIUtil.SetActive(selectedPlayer.gameObject, true);

			selectedPlayer.Apply(data.player);
		}
		else
		{
			UIUtil.SetActive(Btn_selectPlayer, true);
		}
	}

	IEnumerator CheckTrainingState(TrainingSlotData slot)
	{
		// The active view is reapplied every half second. When the slot or its cost is missing, it
		// waits one more frame and checks again.
		while(0 < slot.expireTimer.totalSeconds)
		{
			yield return new WaitForSeconds(0.5f);

			if( null != slot && null != slot.cost )
			{
				activeSlot.Apply(slot);
			}
			else
			{
				yield return 0;
			}
		}
	}

	public void OpenItemList()
	{
		// Only slots with training open the list. It replaces the active view and the card, and
		// Apply resets its counts for this slot.
		if( null == data )	return;
		if( data.isEmpty )	return;

		activeSlot.SetActive(false);
		itemList.SetActive(true);
		itemList.Apply(data);
		UIUtil.SetActive(cardPos, false);
	}

	public void CloseItemList()
	{
		if( null == data )	return;
		if( data.isEmpty )	return;

		itemList.SetActive(false);
		activeSlot.SetActive(true);
		UIUtil.SetActive(cardPos, true);
	}

	public void OnClick_PlayerSlot()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickPlayerSlot )
		{
			onClickPlayerSlot(slotIndex);
		}
	}

	public void OnClick_SelectPlayer()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickSelectPlayer )
		{
			onClickSelectPlayer(slotIndex);
		}
	}

	public void OnClick_Unlock()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickUnLock )
		{
			onClickUnLock(slotIndex);
		}
	}

	public void OnClick_OpenItemList()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickOpenItemList )
		{
			onClickOpenItemList(slotIndex);
		}
	}

	public void OnClick_TrainingStart()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickTrainingStart )
		{
			onClickTrainingStart(slotIndex);
		}
	}

	public void OnClick_TrainingComplete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickTrainingComplete )
		{
			onClickTrainingComplete(slotIndex);
		}
	}

	public void OnClick_CloseItemList()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);

		CloseItemList();
	}

	/// <summary>
	/// Called by the embedded item list. The slot index it passes is forwarded unchanged.
	/// </summary>
	public void OnClick_UseItem(byte slotIndex, List<ItemData> lstItem)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickUseItem )
		{
			onClickUseItem(slotIndex, lstItem);
		}
	}

	public void OnClick_TrainingCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onClickTrainingCancel )
		{
			onClickTrainingCancel(slotIndex);
		}
	}

	/// <summary>
	/// Raised by the player card's press event, which Init_SelectPlayer sets.
	/// </summary>
	void OnPlayerDetail(int id)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if( null != onPlayerDetail )
		{
			onPlayerDetail(id);
		}
	}
}
