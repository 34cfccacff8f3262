/*
 * Shows the club member list with a filter menu and a sort menu, plus a row for the local member.
 * SetInfo builds the visible list on every read of customMembers: it copies the members held by
 * the ClubManager singleton, filters them by filterType and sorts them by sortType. Picking a menu
 * item goes through OnFilter or OnSort, which update SetInfo and then rebuild every MemberListUI
 * row from customMembers. Init must run before Apply or Refresh, because it creates setInfo and
 * the item pool and hands that pool to the member list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubMainMemberUI : UIBase
{
	// class init
	[UnityEngine.SerializeField] private ClubMemberControllItemUI	myUserItem;
	[UnityEngine.SerializeField] private MemberListUI				uiMemberList;

	// prefab
	[UnityEngine.SerializeField] private UIBase prefab_Item;
	// assets ui
	[UnityEngine.SerializeField] private Unit.MenuListUI	unit_FilterMenu;
	[UnityEngine.SerializeField] private Unit.MenuListUI	unit_SortMenu;

	[UnityEngine.SerializeField] private UILabel	label_FiterType;
	[UnityEngine.SerializeField] private UILabel	label_SortType;
	
	// callback
	public System.Action<ClubMemberControllMenuType, int>	onMemeberControll;

	/// <summary>
	/// The numeric values double as the menu item data, and Init uses the same order for the sort
	/// menu slots, from slot 0 for High_WeekExp to slot 5 for Low_Overall.
	/// </summary>
	public enum MemberSortType
	{
		High_WeekExp = 0,
		Low_WeekExp,
		High_AccExp,
		Low_AccExp,
		High_Overall,
		Low_Overall,
	}

	/// <summary>
	/// Keeps the filter and sort choice, and rebuilds the list it hands out from manager data on
	/// each read, so every read costs a copy, a filter and a sort.
	/// </summary>
	public class SetInfo
	{
		public ClubMemberLevel		filterType	{get; private set;}
		public MemberSortType		sortType	{get; private set;}

		private List<Club.User> makeMembers;

		public SetInfo()
		{
			// filterType has not been set yet, so the first list is filtered by the enum's default
			// value of zero and then sorted by High_AccExp.
			makeMembers = Club.Utility.FliterList(lstMembers, filterType);
			SetSort(MemberSortType.High_AccExp);
		}
		
		public Club.User myInfo
		{
			get {
				return Singleton<ClubManager>.Inst.myMemberInfo;
			}
		}

		public Club.Users members
		{
			get {
				return Singleton<ClubManager>.Inst.members;
			}
		}

		/// <summary>
		/// Returns a new list on every access, so filtering and sorting work on a copy rather than
		/// on the manager's Users; a null or empty Users gives an empty list.
		/// </summary>
		private List<Club.User> lstMembers
		{
			get {
				List<Club.User> lstMembers = new List<Club.User>();

				if(members != null && 0 < members.length)
				{
					for(int i = 0; i < members.length; ++i)
					{
						lstMembers.Add(members[i]);
					}
				}

				return lstMembers;
			}
		}
		
		public List<Club.User> customMembers
		{
			get {
				// Rebuilds from current manager data and reapplies the stored sort, so the caller
				// gets a list that reflects both choices.
				makeMembers = Club.Utility.FliterList(lstMembers, filterType);
				SetSort(sortType);

				return makeMembers;
			}
		}

		public void SetFilter(int type)
		{
			SetFilter((ClubMemberLevel)type);
		}

		public void SetFilter(ClubMemberLevel type)
		{
			filterType = type;
			// Filtering starts again from the full copy each time, so switching filters never
			// narrows a list that is already filtered; the current sort is then reapplied.
			makeMembers = Club.Utility.FliterList(lstMembers, filterType);
			SetSort(sortType);
		}
		
		public void SetSort(int type)
		{
			SetSort((MemberSortType)type);
		}

		public void SetSort(MemberSortType type)
		{
			// The type is stored even when no case matches, for example an int outside 0 to 5, and
			// the list then keeps its filtered order.
			sortType = type;
			
			// Each pair maps to one Club.Utility.SortType, with true for the High variant and
			// false for the Low one, and MultiCompare works on makeMembers.
			switch(sortType)
			{
			case MemberSortType.High_WeekExp:
				Club.Utility.MultiCompare(makeMembers, Club.Utility.SortType.WeekExp, true);
				break;
			case MemberSortType.Low_WeekExp:
				Club.Utility.MultiCompare(makeMembers, Club.Utility.SortType.WeekExp, false);
				break;
			case MemberSortType.High_AccExp:
				Club.Utility.MultiCompare(makeMembers, Club.Utility.SortType.AccExp, true);
				break;
			case MemberSortType.Low_AccExp:
				Club.Utility.MultiCompare(makeMembers, Club.Utility.SortType.AccExp, false);
				break;
			case MemberSortType.High_Overall:
				Club.Utility.MultiCompare(makeMembers, Club.Utility.SortType.Overall, true);
				break;
			case MemberSortType.Low_Overall:
				Club.Utility.MultiCompare(makeMembers, Club.Utility.SortType.Overall, false);
				break;
			}
		}
	}


	#region MemberItem
	//===================================
	// class MemberListUI
	//===================================
	[System.Serializable]
	public class MemberListUI
	{
		public List<ClubMemberControllItemUI>	lstMemberItems	{get; private set;}

		public UIScrollView	uiScrollView;
		public UIGrid		uiGrid;

		public GameObjectPool	goPool		{get; private set;}
		public List<Club.User>	clubMembers	{get; private set;}

		// callback
		public System.Action<ClubMemberControllMenuType, int>	onControll;

		/// <summary>
		/// True once Init has received a non-null pool; without it Apply adds no rows.
		/// </summary>
		private bool isPool
		{
			get { return (goPool != null) ? true : false; }
		}
		
		private List<Club.User> lstTempMembers = new List<Club.User>();
		


		// function
		//====================================
		public bool Init(GameObjectPool _itemPool)
		{
			// params check
			if(null == _itemPool)
			{
				return false;
			}

			goPool = _itemPool;
			
			return true;
		}

		/// <summary>
		/// Rebuilds the rows from a Users collection: it clears the old rows, calls SortByRankAsc
		/// on the passed collection, and adds each member that yields a ClubMemberControllItemUI to
		/// both clubMembers and lstMemberItems.
		/// </summary>
		public void Apply(Club.Users members)
		{
			ClearPool();

			if(members != null &&
			   1 <= members.length && isPool)
			{
				members.SortByRankAsc();

				for(int i = 0; i < members.length; ++i)
				{
					// A row whose object or component is missing is skipped, so the lists can end
					// up shorter than members.length.
					GameObject goItem = goPool.AddChild(uiGrid.gameObject);
					
					if(null != goItem)
					{
						var memberItem = goItem.GetComponent<ClubMemberControllItemUI>();
						
						if(null != memberItem)
						{
							memberItem.Init();
							memberItem.Apply(members[i]);
							memberItem.onControll = OnControll;

							clubMembers.Add(members[i]);
							lstMemberItems.Add(memberItem);
						}
					}
					
					uiGrid.Reposition();
				}
			}
			
			// Runs even when no rows were added, so an empty list still scrolls back to its start.
			uiScrollView.ResetPosition();
		}

		/// <summary>
		/// Builds rows the same way as the Users overload, but keeps the given order and records
		/// rows only in lstMemberItems; the outer class calls this overload with
		/// SetInfo.customMembers.
		/// </summary>
		public void Apply(List<Club.User> lstUser)
		{
			ClearPool();

			if(lstUser != null &&
			   1 <= lstUser.Count &&
			   isPool)
			{
				foreach(var lstItem in lstUser)
				{
					GameObject goItem = goPool.AddChild(uiGrid.gameObject);
					
					if(null != goItem)
					{
						var memberItem = goItem.GetComponent<ClubMemberControllItemUI>();
						
						if(null != memberItem)
						{
							memberItem.Init();
							memberItem.Apply(lstItem);
							memberItem.onControll = OnControll;

							lstMemberItems.Add(memberItem);
						}
					}
					
					uiGrid.Reposition();
				}
			}
			
			uiScrollView.ResetPosition();
		}

		/// <summary>
		/// Prepares for a rebuild: it re-enables the scroll view and calls goPool.Remove for the
		/// grid, flagging the grid to reposition when that returns true. It then creates both lists
		/// on first use and empties them.
		/// </summary>
		private void ClearPool()
		{
			uiScrollView.enabled = true;
			
			if(goPool.Remove(uiGrid.gameObject))
			{
				uiGrid.repositionNow = true;
			}
			
			if(clubMembers == null)
			{
				clubMembers = new List<Club.User>();
			}
			
			if(lstMemberItems == null)
			{
				lstMemberItems = new List<ClubMemberControllItemUI>();
			}
			
			clubMembers.Clear();
			lstMemberItems.Clear();
		}
		
		private void OnControll(ClubMemberControllMenuType menuType, int userKey)
		{
			if(null != onControll)
			{
				onControll(menuType, userKey);
			}
		}

		public void ApplySort(MemberSortType sort)
		{
			switch(sort)
			{
			case MemberSortType.High_WeekExp:

				break;

			case MemberSortType.Low_WeekExp:

				break;
				
			case MemberSortType.High_AccExp:

				break;
				
			case MemberSortType.Low_AccExp:

				break;
				
			case MemberSortType.High_Overall:

				break;
				
			case MemberSortType.Low_Overall:

				break;
			}

			clubMembers.Sort();
		}

		/// <summary>
		/// Shows or hides the existing rows without rebuilding them. None shows every row, each of
		/// the four levels shows only the rows whose current user has exactly that authLevel, and
		/// any other value changes nothing.
		/// </summary>
		public void ApplyFilter(ClubMemberLevel filter)
		{
			if(clubMembers != null &&
			   1 <= clubMembers.Count)
			{
				switch(filter)
				{
				case ClubMemberLevel.None:
					foreach(var it in lstMemberItems)
					{
						it.SetActive(true);
					}
					break;

				case ClubMemberLevel.Manager:
				case ClubMemberLevel.HeadCoach:
				case ClubMemberLevel.Coach:
				case ClubMemberLevel.Athlete:
					foreach(var it in lstMemberItems)
					{
						it.SetActive(it.currUser.authLevel == filter);
					}
					break;
				}
			}
		}
	}

	#endregion


	// get/set
	//=======================================================
	public SetInfo setInfo	{get; private set;}


	// Object Pools
	public GameObjectPool	goPool	{get; private set;}


	// function
	//=======================================================
	public override void Init ()
	{
		base.Init ();

		// The SetInfo constructor reads the ClubManager members at this point.
		setInfo = new SetInfo();
		
		// init prefab pool
		goPool = GameObjectPool.MakeComponent(gameObject,
		                                      UIManager.LoadOBJ(new UIResc(prefab_Item)),
		                                      10, 10);


		// fillter init
		unit_FilterMenu.Apply();
		
		// Menu slot indexes follow the order of these calls, so slot 0 is None and slot 4 is
		// Athlete; reordering the calls changes which slot triggers which filter.
		int fIdx = 0;
		InitFilterItem(fIdx++, ClubMemberLevel.None);
		InitFilterItem(fIdx++, ClubMemberLevel.Manager);
		InitFilterItem(fIdx++, ClubMemberLevel.HeadCoach);
		InitFilterItem(fIdx++, ClubMemberLevel.Coach);
		InitFilterItem(fIdx++, ClubMemberLevel.Athlete);


		// sort init
		unit_SortMenu.Apply();
		
		int sIdx = 0;
		InitSortItem(sIdx++, MemberSortType.High_WeekExp);
		InitSortItem(sIdx++, MemberSortType.Low_WeekExp);
		InitSortItem(sIdx++, MemberSortType.High_AccExp);
		InitSortItem(sIdx++, MemberSortType.Low_AccExp);
		InitSortItem(sIdx++, MemberSortType.High_Overall);
		InitSortItem(sIdx++, MemberSortType.Low_Overall);


		// my user init
		myUserItem.Init();
		myUserItem.onControll = OnControll;
		
		// member list init
		uiMemberList.Init(goPool);
		uiMemberList.onControll = OnControll;
	}


	/// <summary>
	/// Draws the list from the data already held, then asks the server for a member sync.
	/// </summary>
	public void Apply()
	{	
		Refresh();
		
		Net.GProtocol.OnSend_R_CLUB_MEMBER_SYNC();
	}

	public void Refresh()
	{
		myUserItem.Apply(setInfo.myInfo);
		uiMemberList.Apply(setInfo.customMembers);

		SetOptionName();
	}


	private void InitFilterItem(int index, ClubMemberLevel type)
	{
		var item = unit_FilterMenu.Get<ClubMenuListItemUI>(index);
		
		if(null != item)
		{
			item.Apply(new ClubMenuListItemUI.BaseMenuData((int)type, GetFilterName(type)));
			item.onAction = OnFilter;
		}
	}

	private void InitSortItem(int index, MemberSortType type)
	{
		var item = unit_SortMenu.Get<ClubMenuListItemUI>(index);
		
		if(null != item)
		{
			item.Apply(new ClubMenuListItemUI.BaseMenuData((int)type, GetSortName(type)));
			item.onAction = OnSort;
		}
	}
	

	private void OnFilter(ClubMenuListItemUI.IMenuItemData iMenu)
	{
		if(null != unit_FilterMenu)
		{
			unit_FilterMenu.OnCloseMenu();
		}
		
		var selectMenu = iMenu as ClubMenuListItemUI.BaseMenuData;
		setInfo.SetFilter(selectMenu.type);
		ApplyFilter();
	}

	private void OnSort(ClubMenuListItemUI.IMenuItemData iMenu)
	{
		if(null != unit_SortMenu)
		{
			unit_SortMenu.OnCloseMenu();
		}

		var selectMenu = iMenu as ClubMenuListItemUI.BaseMenuData;
		setInfo.SetSort(selectMenu.type);
		ApplySort();
	}


	/// <summary>
	/// Maps each filter to its localized label by string id; any other value gives an empty string.
	/// </summary>
	private string GetFilterName(ClubMemberLevel filter)
	{
		switch(filter)
		{
		case ClubMemberLevel.None:		// 전체
			return Manage.Utility.GetString(970308); 
		case ClubMemberLevel.Manager:	// 마스터
			return Manage.Utility.GetString(970309);
		case ClubMemberLevel.HeadCoach:	// 총괄
			return Manage.Utility.GetString(970310);
		case ClubMemberLevel.Coach:		// 코치
			return Manage.Utility.GetString(970311);
		case ClubMemberLevel.Athlete:	// 선수
			return Manage.Utility.GetString(970312);
		}
		
		return string.Empty;
	}
	
	private string GetSortName(MemberSortType sort)
	{
		switch(sort)
		{
		case MemberSortType.High_WeekExp:		return Manage.Utility.GetString(970314); // 공헌도순
		case MemberSortType.Low_WeekExp:		return Manage.Utility.GetString(970313); // 역공헌도순
		case MemberSortType.High_AccExp:		return Manage.Utility.GetString(970316); // 총공헌도순
		case MemberSortType.Low_AccExp:			return Manage.Utility.GetString(970315); // 역총공헌도순
		case MemberSortType.High_Overall:		return Manage.Utility.GetString(970318); // 전투력순
		case MemberSortType.Low_Overall:		return Manage.Utility.GetString(970317); // 역전투력순
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// Updates the labels first, then rebuilds the list from customMembers, which already carries
	/// the new filter and the current sort.
	/// </summary>
	private void ApplyFilter()
	{
		SetOptionName();

		uiMemberList.Apply(setInfo.customMembers);
	}
	
	/// <summary>
	/// Works the same way as ApplyFilter; the new sort is already stored in setInfo, so the rebuild
	/// picks it up.
	/// </summary>
	private void ApplySort()
	{
		SetOptionName();

		uiMemberList.Apply(setInfo.customMembers);
	}
	
	
	private void OnControll(ClubMemberControllMenuType menuType, int userKey)
	{
		if(null != onMemeberControll)
		{
			onMemeberControll(menuType, userKey);
		}
	}
	

	private void SetOptionName()
	{
		UIUtil.SetLabel(label_FiterType, GetFilterName(setInfo.filterType));
		UIUtil.SetLabel(label_SortType, GetSortName(setInfo.sortType));
	}
}
