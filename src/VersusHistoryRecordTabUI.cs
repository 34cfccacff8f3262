/*
 * Three-tab switcher for the history, pitcher and batter views: Apply marks the current tab and
 * recolours the titles, and clicks are passed to onChangeRecordTab only when they pick a different
 * tab.
 */
using UnityEngine;


public class VersusHistoryRecordTabUI : UIBase
{
	public enum eTabType
	{
        History = 0,
        Pitcher,
        Batter,
		Max
	}


	[SerializeField] UIToggle[] uiToggleTab = null;
	[SerializeField] UILabel[]  uiToggleTitle = null;


	public dgOnIndexEvent onChangeRecordTab;


	int currentTab = 0;


	public override void Init()
	{
		base.Init();
		SetTitleTabText();
	}


	public override void Clear()
	{
		base.Clear ();
	}


	public void Apply(eTabType eTab)
	{
		currentTab = (int)eTab;
		SetTitleColor(eTab);
	}


	private void SetTitleTabText()
	{
		SetTitleLabel( uiToggleTitle[0], 911300);
		SetTitleLabel( uiToggleTitle[1], 911301);
		SetTitleLabel( uiToggleTitle[2], 911302);
	}


	void SetTitleLabel(UILabel ui, int stringID)
	{
		UIUtil.SetLabel(ui, stringID, null);
	}


	void SetTitleColor(eTabType eKind)
	{
		for(int i=0; i<uiToggleTitle.Length; ++i)
		{
			// The tab matching eKind gets Color_20 and every other title gets Color_10; toggles
			// are then turned on only where the title ended up in Color_20.
			UIColor t = CustomColor.Color_10;

			if((int)eKind == i)
			{
				t = CustomColor.Color_20;
			}

			uiToggleTitle[i].color = t;

			Color selectedColor = CustomColor.Color_20;
			if(selectedColor == uiToggleTitle[i].color) uiToggleTab[i].value = true;
		}
	}


	public void OnClickTeamRecordTab()
	{
		OnChangeTab((int)eTabType.History);
	}


	public void OnClickPitcherTab()
	{
		OnChangeTab((int)eTabType.Pitcher);
	}


	public void OnClickBatterTab()
	{
		OnChangeTab((int)eTabType.Batter);
	}


	private void OnChangeTab(int tab)
	{
        // The sound plays before the checks, so clicks while disabled or on the current tab still
        // sound; currentTab changes only through Apply.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (this.enabled == false) return;
		if(currentTab == tab) return;

		if(onChangeRecordTab != null) onChangeRecordTab(tab);
	}
}
