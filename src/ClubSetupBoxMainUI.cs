/*
 * Implements the main state of the club create box by editing a working ClubBase copy that backs
 * the name, description, emblem, skin, join and access menus, price and optional nation sections.
 * OnEnter copies fields from setInfo.clubBase into the copy, records the caller's authority level,
 * then redraws every section. Adjust copies name and description from the inputs, and join and
 * access types from the copy, back into setInfo. Each editable control is enabled or disabled for
 * that authority level through its collider or the menu's enable flag. Init must run before
 * OnEnter so the working copy and the menu data exist.
 */
using Club;
using Unit;
using UnityEngine;

public class ClubSetupBoxMainUI : UIBase, ClubCreateBoxUI.IState
{
	public StringUIs unit_Strings;

	public UIInput input_Name;
	public UIInput input_Desc;
	public GameObject object_EmblemRoot;
	public GameObject object_SkinRoot;
	public ClubBaseUI unit_EmblemBase;
	public ClubBaseUI unit_SkinBase;
	public UILabel label_JoinMenu;
	public MenuListUI unit_JoinMenu;
	public UILabel label_AccessMenu;
	public MenuListUI unit_AccessMenu;

	public UILabel label_Price;
	public UITexture texture_BuyMethod;

	public GameObject	object_NationRoot;
	public UILabel label_Nation;

	/// <summary>
	/// Menu entries whose type is the enum index, three join types and two access types; they are
	/// built once in Init and rebuilt after Clear.
	/// </summary>
	ClubMenuListItemUI.BaseMenuData[] joinMenuDatas = null;
	ClubMenuListItemUI.BaseMenuData[] accessMenuDatas = null;

	/// <summary>
	/// Working copy edited by this state; setInfo.clubBase changes only in Adjust.
	/// </summary>
	ClubBase clubBaseDummy = null;

	ClubMemberLevel myAuthLevel;

	// UI Method
	public override void Init()
	{
		base.Init();

		if (clubBaseDummy == null)
		{
			clubBaseDummy = new ClubBase();
		}
		clubBaseDummy.Clear();

		ApplyString();

		if ( joinMenuDatas == null )
		{
			joinMenuDatas = new ClubMenuListItemUI.BaseMenuData[3];
			for(int i=0; i<joinMenuDatas.Length; ++i)
			{
				joinMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetJoinTypeName((JoinType)i));
			}
		}
		if ( accessMenuDatas == null )
		{
			accessMenuDatas = new ClubMenuListItemUI.BaseMenuData[2];
			for( int i=0; i<accessMenuDatas.Length; ++i )
			{
				accessMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetAccessTypeName((AccessType)i));
			}
		}
	}

	public override void Clear()
	{
		joinMenuDatas = null;
		accessMenuDatas = null;
		clubBaseDummy.Clear();
		clubBaseDummy = null;
		base.Clear();
	}

	//////////////////////////////////////////////////////////////////////////
	// IState
	//////////////////////////////////////////////////////////////////////////
	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if ( clubBaseDummy != null )
		{
			clubBaseDummy.clubName = setInfo.clubBase.clubName;
			clubBaseDummy.description = setInfo.clubBase.description;
			clubBaseDummy.joinType = setInfo.clubBase.joinType;
			clubBaseDummy.accessType = setInfo.clubBase.accessType;
			clubBaseDummy.emblem.emblemKey = setInfo.clubBase.emblem.emblemKey;

			// A nation number of 0 means unset and is replaced by the default nation.
			clubBaseDummy.nationNO = ((setInfo.clubBase.nationNO != 0) ? setInfo.clubBase.nationNO : Club.Utility.GetDefualtNationID());
		}

		// Must be set before the Apply calls below, which read it for their authority checks.
		myAuthLevel = setInfo.myAuthLevel;

		ApplyBox(ref boxUI);
		ApplyBase();
		ApplyEmblem();
		ApplyBackSkin();
		ApplyChangePrice();
		ApplyJoinMenuList();
		ApplyAccessMenuList();

		SettingMLB();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// An empty or missing input keeps the existing value, so a name cannot be cleared to empty
		// here; join and access come from the working copy, which the menus update.
		setInfo.clubBase.clubName = (input_Name != null && !string.IsNullOrEmpty(input_Name.value)) ? input_Name.value : setInfo.clubBase.clubName;
		setInfo.clubBase.description = (input_Desc != null && !string.IsNullOrEmpty(input_Desc.value)) ? input_Desc.value : setInfo.clubBase.description;
		setInfo.clubBase.joinType = (clubBaseDummy == null) ? setInfo.clubBase.joinType : clubBaseDummy.joinType;
		setInfo.clubBase.accessType = (clubBaseDummy == null) ? setInfo.clubBase.accessType : clubBaseDummy.accessType;
	}

	public void Reset()
	{
		// Clears the working copy and inputs and closes both menus without redrawing, so the views
		// refresh on the next OnEnter.
		if ( clubBaseDummy != null )
		{
			clubBaseDummy.Clear();
		}
		if (input_Name != null)
		{
			input_Name.value = string.Empty;
		}
		if ( input_Desc != null )
		{
			input_Desc.value = string.Empty;
		}
		if ( unit_JoinMenu != null )
		{
			unit_JoinMenu.OnCloseMenu();
		}
		if ( unit_AccessMenu != null )
		{
			unit_AccessMenu.OnCloseMenu();
		}
	}
	//////////////////////////////////////////////////////////////////////////
	void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if( boxUI == null )
		{
			return;
		}
		boxUI.SetTitle(970410);
		boxUI.SetOKButtonName(970411);
		boxUI.SetCancelButtonName(900082);
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	void ApplyBase()
	{
		if( input_Name != null )
		{
			input_Name.defaultText = Manage.Utility.GetString(970024);
			if(!string.IsNullOrEmpty(clubBaseDummy.clubName))
			{
				input_Name.value = clubBaseDummy.clubName;
			}
			else
			{
				input_Name.value = string.Empty;
			}

			// Auth process // 
			Collider col = input_Name.GetComponent<Collider>();
			if ( col != null )
			{
				// Disabling the collider keeps the input from being clicked when the level lacks
				// name-change authority.
				col.enabled = Club.Utility.IsAuth(ClubAuthority.isModifyName, myAuthLevel);
			}
		}
		if( input_Desc != null )
		{
			input_Desc.defaultText = Manage.Utility.GetString(970025);
			if (!string.IsNullOrEmpty(clubBaseDummy.description))
			{
				input_Desc.value = clubBaseDummy.description;
			}
			else
			{
				input_Desc.value = string.Empty;
			}

			// Auth process //
			Collider col = input_Desc.GetComponent<Collider>();
			if ( col != null )
			{
				col.enabled = Club.Utility.IsAuth(ClubAuthority.isDescription, myAuthLevel);
			}
		}
	}

	void ApplyEmblem()
	{
		// An emblem counts as empty only when both icon and color IDs are 0 or below; then the
		// placeholder root shows and the emblem view hides.
		bool bEmptyEmblem = clubBaseDummy.emblem.iconID <= 0 && clubBaseDummy.emblem.designColorID <= 0;
		if( object_EmblemRoot != null )
		{
			UIUtil.SetActive(object_EmblemRoot, bEmptyEmblem);

			// Auth process //
			Collider col = object_EmblemRoot.GetComponent<Collider>();
			if( col != null )
			{
				col.enabled = Club.Utility.IsAuth(ClubAuthority.isModifyEmblem, myAuthLevel);
			}
		}
		if( unit_EmblemBase != null )
		{
			UIUtil.SetActive(unit_EmblemBase, !bEmptyEmblem);
			unit_EmblemBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}
	void ApplyBackSkin()
	{
		// The skin is empty when skinID is 0 or below; the skin root uses the same emblem
		// authority as the emblem.
		bool bEmptySkin = clubBaseDummy.emblem.skinID > 0 ? false : true;
		if( object_SkinRoot != null )
		{
			UIUtil.SetActive(object_SkinRoot, bEmptySkin);

			// Auth process //
			Collider col = object_SkinRoot.GetComponent<Collider>();
			if( col != null )
			{
				col.enabled = Club.Utility.IsAuth(ClubAuthority.isModifyEmblem, myAuthLevel);
			}
		}
		if( unit_SkinBase != null )
		{
			UIUtil.SetActive(unit_SkinBase, !bEmptySkin);
			unit_SkinBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}

	void ApplyString()
	{
		if ( unit_Strings == null )
		{
			return;
		}
		StringUIs.SetLabel(unit_Strings, 0, 970026);
		StringUIs.SetLabel(unit_Strings, 1, 970027);
		StringUIs.SetLabel(unit_Strings, 2, 970028);
		StringUIs.SetLabel(unit_Strings, 3, 970029);
		StringUIs.SetLabel(unit_Strings, 4, 970032);
		StringUIs.SetLabel(unit_Strings, 5, 970033);
		StringUIs.SetLabel(unit_Strings, 6, 970412);
		StringUIs.SetLabel(unit_Strings, 7, 920031);
	}

	void ApplyChangePrice()
	{
		// Price comes from change table entry 1: gold is shown when positive, otherwise diamonds,
		// and when both are 0 the label and icon are left as they were.
		ClubChangeData clubChangeData = ClubChangeTBL.GetChangeData(1);

		if ( 0f < clubChangeData.GoldCount )
		{
			UIUtil.SetLabel(label_Price, clubChangeData.GoldCount.ToString());
			UIUtil.SetTexture(texture_BuyMethod, Manage.Utility.GetItemIcon("Gold_1"), false);
		}
		else if ( 0f < clubChangeData.DiaCount )
		{
			UIUtil.SetLabel(label_Price, clubChangeData.DiaCount.ToString());
			UIUtil.SetTexture(texture_BuyMethod, Manage.Utility.GetItemIcon("Dia_1"), false);
		}
	}

	void ApplyJoinMenuList()
	{
		if( unit_JoinMenu == null )
		{
			return;
		}

		// Auth process //
		bool bIsAuth = Club.Utility.IsAuth(ClubAuthority.IsJoinCondition, myAuthLevel);
		// Without join-condition authority the menu is disabled and its items are not filled, but
		// the label below still shows the current type.
		unit_JoinMenu.SetEnable(bIsAuth);

		if ( bIsAuth )
		{
			unit_JoinMenu.count = joinMenuDatas.Length;
			unit_JoinMenu.Apply();

			// Item i takes joinMenuDatas[i], so the menu count must not exceed the three entries
			// built in Init.
			for (int i = 0; i < unit_JoinMenu.count; ++i)
			{
				ClubMenuListItemUI listItemUI = unit_JoinMenu.Get<ClubMenuListItemUI>(i);
				if (listItemUI != null)
				{
					listItemUI.Apply(joinMenuDatas[i]);
					listItemUI.onAction = OnSelectJoinType;
				}
			}
		}
		RefreshJoinMenuList((int)clubBaseDummy.joinType);
	}

	void RefreshJoinMenuList(int joinType)
	{
		joinType = (joinType == (int)JoinType.Reject) ? (int)JoinType.Reject : joinType;
		for ( int i=0; i<unit_JoinMenu.count; ++i )
		{
			ClubMenuListItemUI li = unit_JoinMenu.Get<ClubMenuListItemUI>(i);
			if (li != null)
			{
				// An item is selected when its type equals the join type; joinType 2, for example,
				// selects only the third item.
				bool bSelected = joinMenuDatas[i].type == joinType;
				li.SetSelect(bSelected);
			}
		}

		if ( label_JoinMenu != null )
		{
			string strLabel = Club.Utility.GetJoinTypeName((JoinType)joinType);
			UIUtil.SetLabel(label_JoinMenu, strLabel);
		}
	}

	void ApplyAccessMenuList()
	{
		if (unit_AccessMenu == null)
		{
			return;
		}

		// Auth process //
		bool bIsAuth = Club.Utility.IsAuth(ClubAuthority.IsJoinCondition, myAuthLevel);
		// The access menu is gated by the same join-condition authority as the join menu.
		unit_AccessMenu.SetEnable(bIsAuth);

		if ( bIsAuth )
		{
			unit_AccessMenu.count = accessMenuDatas.Length;
			unit_AccessMenu.Apply();

			for (int i = 0; i < unit_AccessMenu.count; ++i)
			{
				ClubMenuListItemUI listItemUI = unit_AccessMenu.Get<ClubMenuListItemUI>(i);
				if ( listItemUI != null )
				{
					listItemUI.Apply(accessMenuDatas[i]);
					listItemUI.onAction = OnSelectAccessType;
				}
			}
		}
		RefreshAccessMenuList((int)clubBaseDummy.accessType);
	}

	void RefreshAccessMenuList(int accessType)
	{
		accessType = (accessType == (int)AccessType.Public) ? (int)AccessType.Public : accessType;
		for (int i = 0; i < unit_AccessMenu.count; ++i )
		{
			ClubMenuListItemUI li = unit_AccessMenu.Get<ClubMenuListItemUI>(i);
			if( li != null )
			{
				bool bSelected = accessMenuDatas[i].type == accessType;
				li.SetSelect(bSelected);
			}
		}

		if ( label_AccessMenu != null )
		{
			string strLabel = Club.Utility.GetAccessTypeName((AccessType)accessType);
			UIUtil.SetLabel(label_AccessMenu, strLabel);
		}
	}

	void SettingMLB()
	{
		// The nation row appears only when Config.isMLB is true; otherwise it is hidden and no
		// name is looked up.
		if (Config.isMLB == false)
		{
			if ( object_NationRoot != null )
			{
				UIUtil.SetActive(object_NationRoot, false);
			}
			return;
		}

		if ( object_NationRoot != null )
		{
			UIUtil.SetActive(object_NationRoot, true);
		}

		ApplyNationName();
	}

	void ApplyNationName()
	{
		if ( label_Nation == null )
		{
			return;
		}

		// A nation number missing from the table leaves the label unchanged.
		TeamNationData data = TeamCreateNationTBL.GetTeamNationData(clubBaseDummy.nationNO);
		if ( data == null )
		{
			return;
		}

		UIUtil.SetLabel(label_Nation, data.nationName);
	}

	// Event Method
	void OnSelectJoinType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		ClubMenuListItemUI.BaseMenuData data = menuData as ClubMenuListItemUI.BaseMenuData;

		// The choice goes only into the working copy; Adjust later copies it into setInfo.
		clubBaseDummy.joinType = (JoinType)data.type;
		RefreshJoinMenuList(data.type);
		if (unit_JoinMenu != null)
		{
			unit_JoinMenu.OnCloseMenu();
		}
	}

	void OnSelectAccessType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		ClubMenuListItemUI.BaseMenuData data = menuData as ClubMenuListItemUI.BaseMenuData;

		// Same flow as OnSelectJoinType, applied to the access type.
		clubBaseDummy.accessType = (AccessType)data.type;
		RefreshAccessMenuList(data.type);
		if ( unit_AccessMenu != null )
		{
			unit_AccessMenu.OnCloseMenu();
		}
	}
}
