/*
 * Represents one selectable wheel entry: it stores the numeric value reported when the entry is
 * centered and shows its name. The two-argument Apply leaves league unchanged, and SelectCenter
 * relabels the entry in a highlight color.
 */
using UnityEngine;

public class AuctionDetailSearchListItemUI : UIBase
{
	[SerializeField]
	private UILabel label_Name;

	public int value
	{
		get;
		private set;
	}

	public int league
	{
		get;
		private set;
	}

	public string name
	{
		get;
		private set;
	}

	public void Apply(int value, string name)
	{
		this.value = value;
		this.name = name;
		UIUtil.SetLabel(this.label_Name, name, null);
	}

	public void Apply(int value, int league, string name)
	{
		this.value = value;
		this.league = league;
		this.name = name;
		UIUtil.SetLabel(this.label_Name, name, null);
	}

	public void RefreshLeague(int leage)
	{
		this.league = leage;
	}

	public void SelectCenter(string name)
	{
		UIUtil.SetLabel(this.label_Name, name, CustomColor.Color_20);
	}
}
