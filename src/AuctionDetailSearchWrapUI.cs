/*
 * Builds three centering wheels, for player kind, year and team, from list items taken from one
 * GameObjectPool, using value ranges read from MarketSearchTBL. Init must run before any SetWrap
 * call because it creates the pool. When a wheel centers an item, that item's value is passed out
 * through onCenterType, onCenterYear or onCenterTeam. The AL and NL toggles rebuild the team wheel
 * with either every team or one league's teams, and selectLeague records which league is shown.
 */
using UnityEngine;

public class AuctionDetailSearchWrapUI : UIBase
{
	[SerializeField]
	private UIWrapContent wrap_Type;

	[SerializeField]
	private UIWrapContent wrap_Year;

	[SerializeField]
	private UIWrapContent wrap_Team;

	[SerializeField]
	private UIScrollView sv_Team;

	[SerializeField]
	private UIGrid grid_Team;

	[SerializeField]
	private UIToggle toggle_AL;

	[SerializeField]
	private UIToggle toggle_NL;

	[SerializeField]
	private GameObject projectMLB_goTeam;

	[SerializeField]
	private GameObject projectOther_goTeam;

	/// <summary>
	/// While this is true, SetWrapTeam skips the scroll-view reset. It is cleared after the first
	/// team build.
	/// </summary>
	public bool isFirstSort = true;

	public GameObjectPool goPool
	{
		get;
		private set;
	}

	public dgOnUIEventArg1 onCenterType
	{
		get;
		set;
	}

	public dgOnUIEventArg1 onCenterYear
	{
		get;
		set;
	}

	public dgOnUIEventArg1 onCenterTeam
	{
		get;
		set;
	}

	public int selectLeague
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		this.goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc("PlayerRecruit/AuctionDetailSearchListItemUI")), 30, 30);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void SetWrapType()
	{
		int value = 0;
		int value2 = 0;
		// Kind ids in the range that have no kind data are skipped. This wheel has no leading 0
		// entry.
		this.GetTBLValue("PlayerKind", out value, out value2);
		for (int i = value; i <= value2; i++)
		{
			PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(i);
			if (kindData != null)
			{
				GameObject gameObject = this.goPool.AddChild(this.wrap_Type.gameObject);
				if (null != gameObject)
				{
					this.SetListItem(gameObject, kindData.kindID, Manage.Utility.GetString(kindData.stringID));
				}
			}
		}
		this.wrap_Type.GetComponent<UICenterOnChild>().onCenter = new UICenterOnChild.OnCenterCallback(this.SelectType);
		this.wrap_Type.SortAlphabetically();
	}

	public void SetWrapYear()
	{
		int value = 0;
		int value2 = 0;
		this.GetTBLValue("Year", out value, out value2);
		// The leading entry has value 0 and the object name "0", which sorts before any four-digit
		// name.
		this.SetFirstListItem(this.wrap_Year.gameObject);
		for (int i = value; i <= value2; i++)
		{
			GameObject gameObject = this.goPool.AddChild(this.wrap_Year.gameObject);
			if (null != gameObject)
			{
				this.SetListItem(gameObject, i, i.ToString());
			}
		}
		this.wrap_Year.GetComponent<UICenterOnChild>().onCenter = new UICenterOnChild.OnCenterCallback(this.SelectYear);
		this.wrap_Year.SortAlphabetically();
	}

	public void SetWrapTeam()
	{
		this.selectLeague = 0;
		this.toggle_AL.value = true;
		this.toggle_NL.value = true;
		int value = 0;
		int value2 = 0;
		this.GetTBLValue("Team", out value, out value2);
		// This leading entry has value 0, which the search box treats as every team of
		// selectLeague. The wheel is centered on this entry further down.
		GameObject gameObject = this.SetFirstListItemForTeam(this.wrap_Team.gameObject);
		this.grid_Team.Reposition();
		for (int i = value; i <= value2; i++)
		{
			TeamGroupData teamGroupData = Manage.Utility.GetTeamGroupData(i);
			if (teamGroupData != null)
			{
				GameObject gameObject2 = this.goPool.AddChild(this.wrap_Team.gameObject);
				if (null != gameObject2)
				{
					// Under MLB only, the short team name is fetched with 1 as GetString's second
					// argument; RefreshTeam always passes 1.
					if (Config.isKBO || Config.isCPBL)
					{
						this.SetListItem(gameObject2, teamGroupData.teamGroupNo, Manage.Utility.GetString(teamGroupData.teamNameShortNo));
					}
					else if (Config.isMLB)
					{
						this.SetListItem(gameObject2, teamGroupData.teamGroupNo, Manage.Utility.GetString(teamGroupData.teamNameShortNo, 1));
					}
				}
			}
			this.grid_Team.Reposition();
		}
		// On rebuilds, the scroll view is reset, its content pivot is centered and it is reset
		// again.
		if (!this.isFirstSort)
		{
			this.sv_Team.ResetPosition();
			this.sv_Team.contentPivot = UIWidget.Pivot.Center;
			this.sv_Team.ResetPosition();
		}
		this.wrap_Team.SortAlphabetically();
		this.wrap_Team.GetComponent<UICenterOnChild>().onCenter = new UICenterOnChild.OnCenterCallback(this.SelectTeam);
		this.wrap_Team.GetComponent<UICenterOnChild>().CenterOn(gameObject.transform);
		this.isFirstSort = false;
		// Only one of the two team panels is shown, chosen by the same config flags that choose
		// the labels.
		if (Config.isKBO || Config.isCPBL)
		{
			UIUtil.SetActive(this.projectMLB_goTeam, false);
			UIUtil.SetActive(this.projectOther_goTeam, true);
		}
		else if (Config.isMLB)
		{
			UIUtil.SetActive(this.projectMLB_goTeam, true);
			UIUtil.SetActive(this.projectOther_goTeam, false);
		}
	}

	private void SelectType(GameObject center)
	{
		AuctionDetailSearchListItemUI component = center.GetComponent<AuctionDetailSearchListItemUI>();
		if (this.onCenterType != null)
		{
			this.onCenterType(component.value);
		}
	}

	private void SelectYear(GameObject center)
	{
		AuctionDetailSearchListItemUI component = center.GetComponent<AuctionDetailSearchListItemUI>();
		if (this.onCenterYear != null)
		{
			this.onCenterYear(component.value);
		}
	}

	private void SelectTeam(GameObject center)
	{
		AuctionDetailSearchListItemUI component = center.GetComponent<AuctionDetailSearchListItemUI>();
		if (this.onCenterTeam != null)
		{
			this.onCenterTeam(component.value);
		}
	}

	private void SetFirstListItem(GameObject root)
	{
		GameObject gameObject = this.goPool.AddChild(root);
		if (null != gameObject)
		{
			gameObject.name = "0";
			AuctionDetailSearchListItemUI component = gameObject.GetComponent<AuctionDetailSearchListItemUI>();
			if (null != component)
			{
				component.Apply(0, Manage.Utility.GetString(900401));
			}
		}
	}

	private GameObject SetFirstListItemForTeam(GameObject root)
	{
		GameObject gameObject = this.goPool.AddChild(root);
		if (null != gameObject)
		{
			gameObject.name = "0";
			AuctionDetailSearchListItemUI component = gameObject.GetComponent<AuctionDetailSearchListItemUI>();
			if (null != component)
			{
				component.Apply(0, Manage.Utility.GetString(900401));
			}
			return component.gameObject;
		}
		return null;
	}

	private void SetListItem(GameObject go, int value, string name)
	{
		// Values are zero-padded to four digits so that alphabetical sorting matches numeric
		// order. For example, 7 becomes "0007" and sorts before "0012", whereas "7" would sort
		// after "12".
		go.name = value.ToString("0000");
		AuctionDetailSearchListItemUI component = go.GetComponent<AuctionDetailSearchListItemUI>();
		if (null != component)
		{
			component.Apply(value, name);
		}
	}

	private void SetListItem(GameObject go, int value, int league, string name)
	{
		go.name = value.ToString("0000");
		AuctionDetailSearchListItemUI component = go.GetComponent<AuctionDetailSearchListItemUI>();
		if (null != component)
		{
			component.Apply(value, league, name);
		}
	}

	private void GetTBLValue(string tblName, out int min, out int max)
	{
		// A missing table entry leaves min and max at 0, so the callers' loops still run once, for
		// value 0.
		min = 0;
		max = 0;
		MarketSearchData data = MarketSearchTBL.GetData(tblName);
		if (data != null)
		{
			min = data.minRange;
			max = data.maxRange;
		}
	}

	public void OnClickAL()
	{
		this.CheckToggle(this.toggle_AL, this.toggle_NL, 1, 2);
	}

	public void OnClickNL()
	{
		this.CheckToggle(this.toggle_NL, this.toggle_AL, 2, 1);
	}

	/// <summary>
	/// At least one toggle must stay on, so if both are off, select is turned back on. If both are
	/// on, the full team list is rebuilt with selectLeague 0. If only one is on, that toggle's
	/// league is loaded. For example, with AL on and NL switched off, OnClickNL runs with AL as
	/// other, so RefreshTeam gets league 1.
	/// </summary>
	private void CheckToggle(UIToggle select, UIToggle other, int selectLeague, int otherLeague)
	{
		if (!select.value && !other.value)
		{
			select.value = true;
			return;
		}
		if (select.value && other.value)
		{
			this.goPool.Remove(this.wrap_Team.gameObject);
			this.SetWrapTeam();
			return;
		}
		if (select.value && !other.value)
		{
			this.RefreshTeam(this.wrap_Team.gameObject, selectLeague);
			return;
		}
		if (!select.value && other.value)
		{
			this.RefreshTeam(this.wrap_Team.gameObject, otherLeague);
			return;
		}
	}

	private void RefreshTeam(GameObject obj, int league)
	{
		// selectLeague is set before the list is built, so a later SelectTeam in the search box
		// reads the new league.
		this.selectLeague = league;
		this.goPool.Remove(obj);
		GameObject gameObject = this.SetFirstListItemForTeam(obj);
		this.grid_Team.Reposition();
		System.Collections.Generic.List<TeamGroupData> teamListByLeague = TeamGroupTBL.GetTeamListByLeague(league);
		foreach (TeamGroupData current in teamListByLeague)
		{
			GameObject gameObject2 = this.goPool.AddChild(obj);
			if (null != gameObject2)
			{
				// These items also store their league, unlike the items built by SetWrapTeam.
				this.SetListItem(gameObject2, current.teamGroupNo, current.teamLeague, Manage.Utility.GetString(current.teamNameShortNo, 1));
			}
			this.grid_Team.Reposition();
		}
		this.sv_Team.contentPivot = UIWidget.Pivot.Center;
		this.sv_Team.ResetPosition();
		this.wrap_Team.SortAlphabetically();
		this.wrap_Team.GetComponent<UICenterOnChild>().onCenter = new UICenterOnChild.OnCenterCallback(this.SelectTeam);
		this.wrap_Team.GetComponent<UICenterOnChild>().CenterOn(gameObject.transform);
	}
}
