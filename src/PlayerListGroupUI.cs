/*
 * Shows a list of player cards with sorting, single or multiple selection and an "all check"
 * toggle, and reports clicks, checks and detail requests through delegate properties. Init builds
 * the sort header entries and the card pool and must run before Apply. Apply rebuilds every card
 * from a player list, then sorts it and lays out the grid. Selection state lives on each
 * ListTypePlayerCardUI, and the count and UID queries read it from playerCards. PlayerListSortType
 * wraps one sort header button and shows its highlight colour and its up or down arrow.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerListGroupUI : UIBase
{
	[SerializeField] private UIToggle		toggle_AllCheck;
	[SerializeField] private UIScrollView	sv_PlayerCardList;
	[SerializeField] private UIGrid			grid_PlayerCardList;
	[SerializeField] private GameObjectPool	pool_PlayerCard;
	[SerializeField] private UIBase			prefab_PlayerCard;

	[SerializeField] private GameObject[] uiSortList;
	/// <summary>
	/// Built by SetStaticUI in the same order as Type, from Team at 0 to Lock at 11, so
	/// SortBarListActive can index it with (int)type.
	/// </summary>
	private PlayerListSortType[] uiSortTypeList;

	[SerializeField] private GameObject infoGroupA;
	[SerializeField] private GameObject infoGroupB;
	[SerializeField] private UIButton btn_ChaingeInfoGroup;
	[SerializeField] private UISprite sprite_ActiveInfoBtn;	
	/// <summary>
	/// Switches between TypeA and TypeB in OnClickCardInfoGroup; Apply_CardInfoGroup pushes it to
	/// the header groups and to every card.
	/// </summary>
	private ListTypePlayerCardUI.CardInfoGroup cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeA;

	/// <summary>
	/// Cards in display order; slot numbers are reassigned from this order after each sort.
	/// </summary>
	private List<ListTypePlayerCardUI>	playerCards		= new List<ListTypePlayerCardUI>();

	private bool						isUseSelect		= true;	// 선수 카드를 선택할 수 있는가?
	private bool						isUseMultiSelect = false;	// 다중 선택이 가능한가?
	private bool						isUseAllSelect	= false;	// 전체 체크 버튼을 사용할 것인가 (다중선택전용)

	public	dgOnClickCard		onClickPlayerCard	{ get; set; }
	public	dgOnUIEvent			onCheckPlayerCard	{ get; set; }	
	public	dgOnUIEventArg3		onAllCheck			{ get; set; }	// bool
	public  dgOnUIEventArg1		onClickDetail		{ get; set; }	// int

	public Type	sortType;	
	/// <summary>
	/// Holds the direction of the last Sort call; true means the ascending comparer result was
	/// reversed.
	/// </summary>
	public bool sortLesser	{ get; private set; }
	/// <summary>
	/// Set by Init and cleared by the first OnSort, so that first sort always runs ascending
	/// whatever sortType was before.
	/// </summary>
	public bool isInitialize{ get; private set; }

	/// <summary>
	/// Counts the managed cards, not the checked ones.
	/// </summary>
	public int invenTotalCount{ get{ return playerCards.Count; } }	//가방크기 체크용

	public enum Type
	{
		None = -1,
		Team,
		Year,			//고1
		Name,
		OverRall,
		Enchant,		//6강
		Position,		//FW
		Level,			//60레벨
		Recharter,		// 재계약시
		TrainingPoint,	// 훈련 포인트
		Equip,			// 장착장비갯수순
		SkillCount,		// 스킬 수
		Lock,
		Checked,
		Max,
	}

	// uid, 체크했나 여부.
	public	delegate void	dgOnClickCard(int uID, bool check);

	public override void Init()
	{
		base.Init();

		SetStaticUI();

		sortType		= Type.OverRall;
		isInitialize	= true;

		if (pool_PlayerCard == null)
		{
			pool_PlayerCard = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("PlayerCard/ListTypePlayerCardUI", prefab_PlayerCard)), 10, 5);
		}
	}

	public override void Clear()
	{
		// Only the card click callback is dropped here; the other callbacks stay assigned.
		onClickPlayerCard = null;

		playerCards.Clear();

		base.Clear();
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_Desc_Select", 922012);	//? 선택하세요.

		int i = 0;

		// uiSortList needs at least 12 entries, because all twelve indexes below are assigned.
		uiSortTypeList = new PlayerListSortType[uiSortList.Length];
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[0], Manage.Utility.GetString(925804)); // 팀
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[1], Manage.Utility.GetString(925805)); // 학년
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[2], Manage.Utility.GetString(925806)); // 이름
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[3], Manage.Utility.GetString(925807)); // 오버롤
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[4], Manage.Utility.GetString(925808)); // 강화
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[5], Manage.Utility.GetString(925809)); // 포지션
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[6], Manage.Utility.GetString(925810)); // 레벨
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[7], Manage.Utility.GetString(925811)); // 재계약
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[8], Manage.Utility.GetString(925812)); // 훈련 포인트
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[9], Manage.Utility.GetString(925814)); // 착용장비 수
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[10], Manage.Utility.GetString(925815)); // 스킬 수
		uiSortTypeList[i++] = new PlayerListSortType(uiSortList[11], Manage.Utility.GetString(925813)); // 유산여부
	}

	public void Apply(List<PlayerBase> playerList, bool useSelect, bool startSelect = false, bool useMultiSelect = false, bool useAllSelect = false, bool bDetail = false)
	{
		// The select flags are set after clearing and before AddPlayer, because AddPlayer reads
		// isUseSelect to decide whether to wire card callbacks.
		ClearPlayers();
			
		isUseSelect		= useSelect;
		isUseAllSelect	= useAllSelect;
		isUseMultiSelect = useMultiSelect;

		SetAllCheckBtnState(isUseAllSelect && startSelect);

		if (null != playerList)
		{
			foreach (PlayerBase data in playerList)
			{
				AddPlayer(data, startSelect, bDetail);
				grid_PlayerCardList.Reposition();
			}
		}

		// Passing true makes OnSort keep the current direction instead of flipping it; see the
		// trace in OnSort.
		OnSort(sortType, true);

		grid_PlayerCardList.Reposition();
		sv_PlayerCardList.ResetPosition();

		// Scrolling is turned on only when the grid holds more than 6 children; with 6 or fewer
		// cards the view stays fixed.
		sv_PlayerCardList.enabled = grid_PlayerCardList.transform.childCount > 6;
		Apply_CardInfoGroup(cardInfoGroup);
	}	

	// sync player list
	public void Adjust(List<PlayerBase> playerList)
	{
		if (null == playerList) return;

		foreach (ListTypePlayerCardUI card in playerCards)
		{
			foreach (PlayerBase data in playerList)
			{
				if (data.uniqueID == card.playerBase.uniqueID)
				{
					card.Apply(data);
					break;
				}
			}
		}
	}

	// sync player
	public void Adjust(PlayerBase pb)
	{
		if (null == pb) return;
		
		foreach (ListTypePlayerCardUI card in playerCards)
		{
			if (card.playerBase.uniqueID == pb.uniqueID)
			{
				card.Apply(pb);
				break;
			}
		}
	}

	public void SetAllCheckBtnState(bool state)
	{
		if (null != toggle_AllCheck)
		{
			toggle_AllCheck.Set(state, true);
		}
	}

	public void SetChildCheckBtnState(bool state)
	{
		foreach (ListTypePlayerCardUI card in playerCards)
		{
			card.SetCheckActive(state);
		}
	}

	// 만들어진 카드를 관리에 추가
	public void AddPlayer(PlayerBase player, bool useStartCheck = false, bool bDetail = true)
	{
		// A null player is skipped, so it does not take a slot number.
		if (player == null)	{ return; }
		
		GameObject card = pool_PlayerCard.AddChild(grid_PlayerCardList.gameObject);

		if (card != null)
		{
			ListTypePlayerCardUI pCard = card.GetComponent<ListTypePlayerCardUI>();
			if (pCard != null)
			{
				pCard.Apply(player);
				// The slot number is the card's index in add order, for example 0 for the first
				// card and 3 for the fourth; Sort renumbers the cards later.
				pCard.SetSlotNo(playerCards.Count);		//AddPlayer순서대로... SetSlotNo
				pCard.SetCheckActive(useStartCheck);
				pCard.SetDetailActive(bDetail);
				// With selection off, the card gets no click or detail handler, so clicks on it
				// never reach OnClickPlayerCard.
				if (isUseSelect)
				{
					pCard.onClickUID = OnClickPlayerCard;
					pCard.onClickDetail = OnClickPlayerDetail;
				}

				playerCards.Add(pCard);
			}
		}
	}

	// 관리되는 카드를 지우기
	public void ClearPlayers()
	{
		if (playerCards != null)
		{
			playerCards.Clear();
		}

		// The grid is repositioned only when the pool reports that it removed something.
		if (pool_PlayerCard.Remove(grid_PlayerCardList.gameObject))
		{
			grid_PlayerCardList.Reposition();
		}
	}
	
	public void Sort(Type type, bool lesser = false)
	{
		sortType = type;
		sortLesser = lesser;

		if (0 < playerCards.Count)
		{
			// Every comparer is ascending, and descending order comes only from the Reverse below.
			// Type.Max has no case, so the list keeps its current order.
			switch (sortType)
			{
			case Type.None:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByPlayerID);break;
			case Type.Checked:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByChecked);break;
			case Type.Team:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByTeam);break;
			case Type.Year:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByYear);break;
			case Type.Name:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByName);break;
			case Type.OverRall:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByOverRall);break;
			case Type.Enchant:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByEnchant);break;
			case Type.Level:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByLevel);break;
			case Type.Position:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByPosition);break;
			case Type.Recharter:	playerCards.Sort(ListTypePlayerCardUI.AscCompareByRecharter);break;
			case Type.TrainingPoint: playerCards.Sort(ListTypePlayerCardUI.AscCompareByPrice);break;
			case Type.Equip:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByEquipCount);break;
			case Type.SkillCount:	playerCards.Sort(ListTypePlayerCardUI.AscCompareBySkill); break;
			case Type.Lock:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByLocked);break;
			}

			if (sortLesser)
			{
				playerCards.Reverse();
			}

			// Slots are renumbered 0..n-1 in the new list order before the grid is told to
			// reposition with alphabetic sorting.
			int i = 0;
			foreach (ListTypePlayerCardUI card in playerCards)
			{
				card.SetSlotNo(i++);
				grid_PlayerCardList.Reposition();
			}
		}

		if (null != grid_PlayerCardList)
		{
			grid_PlayerCardList.sorting = UIGrid.Sorting.Alphabetic;
		}

		if (null != sv_PlayerCardList)
		{
			sv_PlayerCardList.ResetPosition();
		}

		if (null != grid_PlayerCardList)
		{
			grid_PlayerCardList.repositionNow = true;
		}
	}

	private void Apply_CardInfoGroup(ListTypePlayerCardUI.CardInfoGroup group)
	{
		// The header visibility follows the field, while the cards get the parameter; both callers
		// pass the field.
		switch (cardInfoGroup)
		{
		case ListTypePlayerCardUI.CardInfoGroup.TypeA:
			UIUtil.SetActive(infoGroupA, true);
			UIUtil.SetActive(infoGroupB, false);
			UIUtil.SetActive(sprite_ActiveInfoBtn, false);
			break;

		case ListTypePlayerCardUI.CardInfoGroup.TypeB:
			UIUtil.SetActive(infoGroupA, false);
			UIUtil.SetActive(infoGroupB, true);
			UIUtil.SetActive(sprite_ActiveInfoBtn, true);
			break;
		}

		foreach(ListTypePlayerCardUI  card in playerCards)
		{
			card.SetInfoGroup(group);
		}
	}

	public bool GetSelPlayerUIDs(out List<int> uIDs)
	{
		// The list is always created, even when the method returns false because no card is
		// checked.
		uIDs = new List<int>(playerCards.Count);

		foreach (ListTypePlayerCardUI uI in playerCards)
		{
			if (uI.isChecked)
			{
				uIDs.Add(uI.uniqueID);
			}
		}

		return 0 < uIDs.Count;
	}

	public int GetSelPlayerCount()
	{
		int selCount = 0;
		foreach (ListTypePlayerCardUI uI in playerCards)
		{
			if (uI.isChecked)
			{
				selCount++;
			}
		}

		return selCount;
	}

	/// <summary>
	/// When locked is true, this counts checked cards that are locked; when false, it counts
	/// checked cards that are not locked.
	/// </summary>
	public int GetSelPlayerLuckCount(bool locked = true)
	{
		int selCount = 0;
		foreach (ListTypePlayerCardUI uI in playerCards)
		{
			if (uI.isChecked)
			{
				if (uI.isLocked)
				{
					if (locked)
					{
						selCount++;
					}
				}

				if (!uI.isLocked)
				{
					if (!locked)
					{
						selCount++;
					}
				}
			}
		}

		return selCount;
	}

	public int GetSelPlayerRosterCount()
	{
		int selCount = 0;
		foreach (ListTypePlayerCardUI uI in playerCards)
		{
			if (uI.isChecked)
			{
				if (true == uI.isRoster)
				{
					selCount++;
				}
			}
		}

		return selCount;
	}	

	public int GetSelPlayerRecharterCount()
	{
		int selCount = 0;
		foreach (ListTypePlayerCardUI uI in playerCards)
		{
			if (uI.isChecked)
			{
				// check 재계약
				if (true == uI.isRecharter)
				{
					selCount++;
				}
			}
		}

		return selCount;
	}

	private ListTypePlayerCardUI FindPlayerCard(int uID)
	{
		foreach (ListTypePlayerCardUI card in playerCards)
		{
			if (card.uniqueID == uID)
			{
				return card;
			}
		}

		return null;
	}

	private void OnClickPlayerCard(int uID)
	{
		// 다중 선택이면 여러 개를 선택할 수 있고,
		// 그게 아니면 하나만 선택되게 한다

		if (isUseMultiSelect)
		{
			SelectCard_Radio(uID);
		}
		else
		{
			SelectCard_Toggle(uID);
		}

		// 전체체크 스위치 끄기
		SetAllCheckBtnState(false);

		if (onClickPlayerCard != null)
		{
			// The state passed to the callback is read after the selection change, so it is the
			// card's new check state.
			ListTypePlayerCardUI card = FindPlayerCard(uID);

			if (card != null)
			{
				onClickPlayerCard.Invoke(uID, card.isChecked);
			}
		}
	}

	public void SelectCard_Radio(int uID)
	{
		foreach (ListTypePlayerCardUI card in playerCards)
		{
			if (card.uniqueID == uID)
			{
				// Flips only the card whose uniqueID matches and leaves the other cards as they
				// are. An unknown uID changes nothing.
				card.SetCheckActive(!card.isChecked);
				break;
			}
		}
	}

	// 내가 누른 것만 체크하고, 나머지는 해제
	private void SelectCard_Toggle(int uID)
	{
		foreach (ListTypePlayerCardUI card in playerCards)
		{
			// Every card is written, so after this exactly one card is checked when uID matches
			// and none is checked when it does not.
			card.SetCheckActive(card.uniqueID == uID ? true : false);
		}
	}
	
	private void OnCheckPlayerCard()
	{
		foreach (ListTypePlayerCardUI card in playerCards)
		{
			// One unchecked card is enough to turn the all-check toggle off. The toggle is never
			// turned on here.
			if (!card.isChecked)
			{
				toggle_AllCheck.value = false;
				break;
			}
		}

		if (onCheckPlayerCard != null)
		{
			onCheckPlayerCard.Invoke();
		}
	}

	public void OnClickSoundOk() { }
	public void OnClickSoundChoice() { }
	public void OnClickPlayerDetail(int uID)
	{
		if (onClickDetail != null)
		{
			onClickDetail.Invoke (uID);
		}
	}

	public void OnClickAllCheck()
	{
		AppSound.PlayUISound (UIEffectSound.MenuSelect);

		// The click sound plays even when all-select is disabled. The cards only follow the toggle
		// when isUseAllSelect is set.
		if (!isUseAllSelect)	{ return; }

		SetChildCheckBtnState(toggle_AllCheck.value);

		if (onAllCheck != null)
		{
			onAllCheck.Invoke(toggle_AllCheck.value);
		}
	}

	/// <summary>
	/// Sets every card and the toggle to the same state and always notifies onAllCheck, whatever
	/// isUseAllSelect is.
	/// </summary>
	public void AllCheck(bool active)
	{
		foreach (ListTypePlayerCardUI card in playerCards)
		{
			card.SetCheckActive(active);
		}

		SetAllCheckBtnState(active);

		if (onAllCheck != null)
		{
			onAllCheck.Invoke(active);
		}
	}

	public void OnClickSortTeam()			{ OnSort(Type.Team); }
	public void OnClickSortYear()			{ OnSort(Type.Year); }
	public void OnClickSortName()			{ OnSort(Type.Name); }
	public void OnClickSortOverRall()		{ OnSort(Type.OverRall); }
	public void OnClickSortEnchant()		{ OnSort(Type.Enchant); }
	public void OnClickSortLevel()			{ OnSort(Type.Level); }
	public void OnClickSortPosition()		{ OnSort(Type.Position); }
	public void OnClickSortRecharter()		{ OnSort(Type.Recharter); }
	public void OnClickSortTrainingPoint()	{ OnSort(Type.TrainingPoint); }
	public void OnClickSortEquipCount()		{ OnSort(Type.Equip); }
	public void OnClickSortSkillCount()		{ OnSort(Type.SkillCount); }
	public void OnClickSortLock()			{ OnSort(Type.Lock); }

	/// <summary>
	/// Trace: after Init, Apply calls OnSort(OverRall, true), so sortLesser flips and isInitialize
	/// is cleared, and lessser stays false, giving ascending. Clicking OverRall again gives lessser
	/// = !false = true, so the order reverses, and a third click brings it back to ascending.
	/// Clicking another type sorts it ascending. A later Apply first flips sortLesser, and lessser
	/// = !flipped then restores the previous direction.
	/// </summary>
	public void OnSort(Type type, bool isListRefresh = false)
	{
		if (type == Type.None)
		{
			return ;
		}

		bool lessser = false;

		if (isListRefresh)
		{
			sortLesser = !sortLesser;
		}

		if (!isInitialize)
		{
			if (sortType == type)
			{
				lessser = !sortLesser;
			}
		}
		else
		{
			isInitialize = false;
		}

		Sort (type, lessser);
		SortBarListActive(type, lessser);
	}

	public void SortBarListActive(Type type, bool lesser)
	{
		foreach (PlayerListSortType uI in uiSortTypeList)
		{
			uI.Apply(false);
		}

		// The type must map to a built header index, 0 to 11. OnSort rejects None (-1) before this
		// is called.
		uiSortTypeList[(int)type].Apply(true, lesser);
	}

	public void OnClickCardInfoGroup()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// Toggles between the two groups on each click; any other value stays unchanged but is
		// still reapplied.
		switch (cardInfoGroup)
		{
		case ListTypePlayerCardUI.CardInfoGroup.TypeA:
			cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeB;
			break;

		case ListTypePlayerCardUI.CardInfoGroup.TypeB:
			cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeA;
			break;
		}

		Apply_CardInfoGroup(cardInfoGroup);
	}
}

public class PlayerListSortType
{
	public UILabel		uiName	{ get; private set; }
	public UISprite		uiArrowUp { get; private set; }
	public UISprite		uiArrowDown { get; private set; }

	public GameObject	gameObject  { get; private set; }
	public Transform	transform
	{
		get
		{
			if (gameObject != null)
				return gameObject.transform;

			return null;
		}
	}

	//-----------------------------------------------------------

	public PlayerListSortType(GameObject root, string btnName)
	{
		gameObject = root;
		// The label, if found, gets the header text, and both arrows start hidden until Apply
		// selects this header.
		uiName = GameObjectUtil.FindChildInComponent<UILabel>(transform);
		
		if (uiName != null)
		{
			UIUtil.SetLabel(uiName, btnName, CustomColor.Basic_SubTitle);
		}

		uiArrowUp = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_ArrowUp");
		if (uiArrowUp != null)			uiArrowUp.gameObject.SetActive(false);

		uiArrowDown = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_ArrowDown");
		if (uiArrowDown != null)		uiArrowDown.gameObject.SetActive(false);
	}

	public void Apply(bool bActive, bool bLesser = false)
	{
		SetColor(bActive);
		SetArrowActive(bActive, bLesser);
	}

	private void SetColor(bool bActive)
	{
		if (bActive)
		{	
			uiName.color		= CustomColor.Color_12;
			uiArrowUp.color		= CustomColor.Color_12;
			uiArrowDown.color	= CustomColor.Color_12;
		}
		else
		{
			// Inactive headers reset only the label colour, because their arrows are hidden by
			// SetArrowActive.
			uiName.color = CustomColor.Basic_SubTitle;
		}
	}

	private void SetArrowActive(bool bActive, bool bLesser)
	{
		bool up = true;

		// Reversed order (bLesser true) shows the up arrow, ascending order shows the down arrow,
		// and an inactive header shows neither.
		if (null != uiArrowUp)			uiArrowUp.gameObject.SetActive(bActive && up == bLesser);
		if (null != uiArrowDown)		uiArrowDown.gameObject.SetActive(bActive && !(up == bLesser));
	}
}
