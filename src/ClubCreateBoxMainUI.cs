/*
 * The first page of club creation. It covers name, description, join type, access type, emblem and
 * back-skin previews, and the nation label. State is held in clubBaseDummy, which is reset in Init
 * and copied from setInfo in OnEnter. The join and access menus write into it. Adjust, which
 * OnExit also runs, copies the name and description from the inputs and the join and access types
 * from the dummy into setInfo. The OK button's label shows the founding cost.
 */
using UnityEngine;

using Club;

public class ClubCreateBoxMainUI : UIBase, ClubCreateBoxUI.IState
{
	public Unit.StringUIs	unit_Strings;			// String UI

	public UIInput input_Name;

	public UIInput input_Desc;

	public GameObject object_EmblemRoot;

	public GameObject object_SkinRoot;

	public Unit.ClubBaseUI unit_EmblemBase;

	public Unit.ClubBaseUI unit_SkinBase;

	public UILabel label_JoinMenu;

	public Unit.MenuListUI unit_JoinMenu;

	public UILabel label_AccessMenu;

	public Unit.MenuListUI unit_AccessMenu;

	public GameObject object_NationRoot;

	public UILabel label_Nation;

	/// <summary>
	/// Built in Init with one entry per JoinType below Max. Entry i has type i, so a menu index and
	/// its JoinType value match.
	/// </summary>
	private ClubMenuListItemUI.BaseMenuData[] joinMenuDatas;

	private ClubMenuListItemUI.BaseMenuData[] accessMenuDatas;
	

	// Dummy
	private ClubBase clubBaseDummy;
	

	public override void Init()
	{
		base.Init();

		// The ClubBase is reused across Init calls and reset by Clear().
		if (clubBaseDummy == null) { clubBaseDummy = new ClubBase(); }
		clubBaseDummy.Clear();

		ApplyString();

		// Built only when null. Clear sets the arrays to null, so the next Init rebuilds them.
		if (joinMenuDatas == null)
		{
			joinMenuDatas = new ClubMenuListItemUI.BaseMenuData[(int)JoinType.Max];
			for (int i = 0; i < joinMenuDatas.Length; ++i)
			{
				joinMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Utility.GetJoinTypeName((JoinType)i));
			}
		}

		if (accessMenuDatas == null)
		{
			accessMenuDatas = new ClubMenuListItemUI.BaseMenuData[(int)AccessType.Max];
			for (int i = 0; i < accessMenuDatas.Length; ++i)
			{
				accessMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Utility.GetAccessTypeName((AccessType)i));
			}
		}
	}

	public override void Clear()
	{
		joinMenuDatas = null;

		accessMenuDatas = null;

		// Dereferenced without a check, so Clear assumes Init has run.
		clubBaseDummy.Clear();
		clubBaseDummy = null;

		base.Clear();

	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if (clubBaseDummy != null)
		{
			clubBaseDummy.clubName			= setInfo.clubBase.clubName;
			clubBaseDummy.description		= setInfo.clubBase.description;
			clubBaseDummy.joinType			= setInfo.clubBase.joinType;
			clubBaseDummy.accessType		= setInfo.clubBase.accessType;
			// Of the emblem, only emblemKey is copied. ApplyEmblem and ApplyBackSkin then read the
			// dummy's emblem.
			clubBaseDummy.emblem.emblemKey	= setInfo.clubBase.emblem.emblemKey;
			// A nationNO of 0 counts as unset and falls back to the user's nation.
			clubBaseDummy.nationNO			= (setInfo.clubBase.nationNO != 0) ? setInfo.clubBase.nationNO : (byte)Singleton<UserBase>.Inst.nNation;
		}

		ApplyBox(ref boxUI);
		ApplyBase();
		ApplyEmblem();
		ApplyBackSkin();
		ApplyJoinMenuList();
		ApplyAccessMenuList();

		// Runs last, so the nation label reads the nationNO set above.
		SettingMLB();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// Saving on exit keeps typed text and menu choices when the user moves to another page and
		// back.
		Adjust(ref setInfo);
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// The name and description come from the inputs, not the dummy. They become null when the
		// input widget is missing.
		setInfo.clubBase.clubName		= (input_Name == null) ? null : input_Name.value;
		setInfo.clubBase.description	= (input_Desc == null) ? null : input_Desc.value;

		// JoinType.Max and AccessType.Max stand for no value when the dummy is gone.
		setInfo.clubBase.joinType		= (clubBaseDummy == null) ? JoinType.Max : clubBaseDummy.joinType;
		setInfo.clubBase.accessType		= (clubBaseDummy == null) ? AccessType.Max : clubBaseDummy.accessType;
	}

	/// <summary>
	/// Clears this page's widgets and dummy and closes both menus. setInfo is left unchanged.
	/// </summary>
	public void Reset()
	{
		if (clubBaseDummy != null)
		{
			clubBaseDummy.Clear();
		}

		if (input_Name != null)
		{
			input_Name.value = string.Empty;
		}

		if (input_Desc != null)
		{
			input_Desc.value = string.Empty;
		}

		if (unit_JoinMenu != null)
		{
			unit_JoinMenu.OnCloseMenu();
		}

		if (unit_AccessMenu != null)
		{
			unit_AccessMenu.OnCloseMenu();
		}
	}

	private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null) { return; }

		boxUI.SetTitle(970022);
		// The cost string from GetCreateMoney is formatted into string 970023 for the OK button.
		boxUI.SetOKButtonName(Manage.Utility.GetStringFormat(970023, GetCreateMoney()));
		boxUI.SetCancelButtonName(900082);
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	/// <summary>
	/// Gold is checked first, so when both costs are positive only gold is shown. If neither is
	/// positive, the result is null. For example, a gold cost of 0 and a cash cost of 500 give
	/// GetMoneyText(500) followed by string 900084. Fractions are dropped by the cast to long.
	/// </summary>
	private string GetCreateMoney()
	{
		float gold = ClubDefineTBL.GetData(ClubDefine.Found_Gold);
		float cash = ClubDefineTBL.GetData(ClubDefine.Found_Cash);

		if (0.0f < gold)
		{
			return string.Format("{0} {1}", 
				Manage.Utility.GetMoneyText((long)gold), 
				Manage.Utility.GetString(900083));
		}

		if (0.0f < cash)
		{
			return string.Format("{0} {1}",
				Manage.Utility.GetMoneyText((long)cash), 
				Manage.Utility.GetString(900084));
		}

		return null;
	}

	private void ApplyBase()
	{
		if (input_Name != null)
		{
			input_Name.defaultText = Manage.Utility.GetString(970024);

			if (!string.IsNullOrEmpty(clubBaseDummy.clubName))
			{
				input_Name.value = clubBaseDummy.clubName;
			}
			else
			{
				input_Name.value = string.Empty;
			}
		}

		if (input_Desc != null)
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
		}
	}

	private void ApplyEmblem()
	{
		// The placeholder shows only when both the icon id and the color id are 0 or less. If
		// either is set, the emblem shows.
		bool isDefaultMark = (clubBaseDummy.emblem.iconID <= 0 && clubBaseDummy.emblem.designColorID <= 0) ? true : false;
		if (object_EmblemRoot != null)
		{
			UIUtil.SetActive(object_EmblemRoot, isDefaultMark);
		}

		if (unit_EmblemBase != null)
		{
			UIUtil.SetActive(unit_EmblemBase, !isDefaultMark);
			unit_EmblemBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}

	private void ApplyBackSkin()
	{
		// A skin id of 0 or less shows the placeholder instead of the skin.
		bool isDefaultMark = (clubBaseDummy.emblem.skinID <= 0);
		if (object_SkinRoot != null)
		{
			UIUtil.SetActive(object_SkinRoot, isDefaultMark);
		}

		if (unit_SkinBase != null)
		{
			UIUtil.SetActive(unit_SkinBase, !isDefaultMark);
			unit_SkinBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}

	private void ApplyString()
	{
		if (unit_Strings == null) { return; }
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970026);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 970027);
		Unit.StringUIs.SetLabel(unit_Strings, 2, 970028);
		Unit.StringUIs.SetLabel(unit_Strings, 3, 970029);
		Unit.StringUIs.SetLabel(unit_Strings, 4, 970032);
		Unit.StringUIs.SetLabel(unit_Strings, 5, 970033);
		Unit.StringUIs.SetLabel(unit_Strings, 6, 920031);
	}

	private void ApplyJoinMenuList()
	{
		if (unit_JoinMenu == null) { return; }

		// Items are read back by index up to count after Apply, each bound to the data entry with
		// the same index.
		unit_JoinMenu.count = joinMenuDatas.Length;
		unit_JoinMenu.Apply();

		for (int i = 0; i < unit_JoinMenu.count; ++i)
		{
			ClubMenuListItemUI menuItem = unit_JoinMenu.Get<ClubMenuListItemUI>(i);
			if (menuItem != null)
			{
				menuItem.Apply(joinMenuDatas[i]);
				menuItem.onAction = OnSelectJoinType;
			}
		}

		RefreshJoinMenuList((int)clubBaseDummy.joinType);
	}

	private void RefreshJoinMenuList(int joinType)
	{
		joinType = (joinType == (int)JoinType.Signup) ? (int)JoinType.Signup : joinType;
		for (int i = 0; i < unit_JoinMenu.count; ++i)
		{
			ClubMenuListItemUI menuItem = unit_JoinMenu.Get<ClubMenuListItemUI>(i);
			if (menuItem != null)
			{
				// Because each entry's type equals its index, only the matching item is selected.
				// An id outside the array selects none.
				bool select = (joinMenuDatas[i].type == joinType) ? true : false;
				menuItem.SetSelect(select);
			}
		}

		if (label_JoinMenu != null)
		{
			string menuText = Utility.GetJoinTypeName((JoinType)joinType);
			UIUtil.SetLabel(label_JoinMenu, menuText, null );
		}
	}

	private void ApplyAccessMenuList()
	{
		if (unit_AccessMenu == null) { return; }

		unit_AccessMenu.count = accessMenuDatas.Length;
		unit_AccessMenu.Apply();

		for (int i = 0; i < unit_AccessMenu.count; ++i)
		{
			ClubMenuListItemUI menuItem = unit_AccessMenu.Get<ClubMenuListItemUI>(i);
			if (menuItem != null)
			{
				menuItem.Apply(accessMenuDatas[i]);
				menuItem.onAction = OnSelectAccessType;
			}
		}

		RefreshAccessMenuList((int)clubBaseDummy.accessType);
	}

	private void RefreshAccessMenuList(int accessType)
	{
		accessType = (accessType == (int)AccessType.Private) ? (int)AccessType.Private : accessType;
		for (int i = 0; i < unit_AccessMenu.count; ++i)
		{
			ClubMenuListItemUI menuItem = unit_AccessMenu.Get<ClubMenuListItemUI>(i);
			if (menuItem != null)
			{
				bool select = (accessMenuDatas[i].type == accessType) ? true : false;
				menuItem.SetSelect(select);
			}
		}

		if (label_AccessMenu != null)
		{
			string menuText = Utility.GetAccessTypeName((AccessType)accessType);
			UIUtil.SetLabel(label_AccessMenu, menuText, null);
		}
	}

	private void SettingMLB()
	{
		// The nation row shows only when Config.isMLB is set.
		if (!Config.isMLB)
		{
			if (object_NationRoot != null)
			{
				UIUtil.SetActive(object_NationRoot, false);
			}
			return;
		}

		if (object_NationRoot != null)
		{
			UIUtil.SetActive(object_NationRoot, true);
		}

		// 국가 표기
		ApplyNationName();
	}

	private void ApplyNationName()
	{
		if (label_Nation == null)
		{
			return;
		}

		// Unknown nation data leaves the label unchanged.
		TeamNationData data = TeamCreateNationTBL.GetTeamNationData(clubBaseDummy.nationNO);
		if (data == null)
		{
			return;
		}

		UIUtil.SetLabel(label_Nation, data.nationName);
	}

	private void OnSelectJoinType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		// Every item in this menu is given a BaseMenuData in ApplyJoinMenuList.
		ClubMenuListItemUI.BaseMenuData bmData = menuData as ClubMenuListItemUI.BaseMenuData;

		// The choice lives in the dummy and reaches setInfo only through Adjust.
		clubBaseDummy.joinType = (JoinType)bmData.type;
		RefreshJoinMenuList(bmData.type);

		if (unit_JoinMenu != null)
		{
			unit_JoinMenu.OnCloseMenu();
		}
	}

	private void OnSelectAccessType(ClubMenuListItemUI.IMenuItemData menuData)
	{
		ClubMenuListItemUI.BaseMenuData bmData = menuData as ClubMenuListItemUI.BaseMenuData;

		clubBaseDummy.accessType = (AccessType)bmData.type;
		RefreshAccessMenuList(bmData.type);

		if (unit_AccessMenu != null)
		{
			unit_AccessMenu.OnCloseMenu();
		}
	}
}
