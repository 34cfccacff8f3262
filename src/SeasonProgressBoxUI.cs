/*
 * A season progress box with Rank, Schedule and ActionPoint tabs, plus a SeasonInit panel. Open
 * activates the box through MainUI. Apply then refreshes the three tab panels and shows the one
 * whose toggle is checked. SetState hides all four panels before showing one. toggleState
 * remembers the last tab picked through the On* handlers, so OnSeasonCancel can bring that tab
 * back after the SeasonInit panel has been shown.
 */
using UnityEngine;

public class SeasonProgressBoxUI : UIBase
{
	/// <summary>
	/// The enum order matches the toggle array: toggle[i] stands for (Type)i.
	/// </summary>
	enum Type
	{
		Rank,
		Schedule,
		ActionPoint,
		SeasonInit,
	}
	[SerializeField]UILabel[]		label = null;
	[SerializeField]SeasonProgressRankUI RankUI = null;
	[SerializeField]SeasonActionPointInfoUI ActionPointUI = null;
	[SerializeField]SeasonScheduleUI	scheduleUI = null;
	[SerializeField]SeasonInitUI SeasonInitUI = null;
	[SerializeField]UIToggle[]		toggle = null;

	public System.Action	onSeasonExit = null;

	/// <summary>
	/// This holds Rank, the enum's zero value, until a tab handler sets it.
	/// </summary>
	Type toggleState;

	public static SeasonProgressBoxUI Open()
	{
		SeasonProgressBoxUI ui = MainUI.ActiveUI<SeasonProgressBoxUI>(UI.SeasonProgressBoxUI, new UIResc("Season/SeasonProgressBoxUI/SeasonProgressBoxUI"));
		
		if(ui != null)
			ui.Apply();
		
		return ui;
	}

	public void Awake()
	{
		UIUtil.SetLabel(label[0], 954007, UIColor.WHITE);

		UIUtil.SetLabel(label[1], 911501, UIColor.WHITE);
		UIUtil.SetLabel(label[2], 911016, UIColor.WHITE);
		UIUtil.SetLabel(label[3], 911502, UIColor.WHITE);
	}

	public override void Init()
	{
		base.Init();
	}
	public override void Clear()
	{
		base.Clear();
	}
	/// <summary>
	/// Returns true after playing the cancel sound and hiding the box.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	}

	public void Apply()
	{
		SeasonInfo seasonInfo = Singleton<SeasonManager>.Inst.seasonInfo;
		RankUI.Apply();
		ActionPointUI.Apply(seasonInfo);

		scheduleUI.Apply();

		// If several toggles are checked, the last one wins. If none is checked, the panels keep
		// their current visibility.
		for (int i = 0; i < toggle.Length; ++i) {
			if (toggle[i].value) {
				SetState((Type)i);
			}
		}
	}
	public void OnClose()
	{
		SetActive(false);
	}

	/// <summary>
	/// Restores the remembered tab. For example, with toggleState ActionPoint (2) it shows that
	/// panel and checks toggle[2]. If the array is shorter than that index, nothing changes.
	/// </summary>
	void OnSeasonCancel()
	{
		for (int i = 0; i < toggle.Length; ++i)
		{
			if (i == (int)toggleState)
			{
				SetState((Type)i);
				toggle[i].value = true;
				break;
			}
		}
	}

	/// <summary>
	/// Nothing happens beyond the sound unless the opener has assigned onSeasonExit.
	/// </summary>
	void OnSeasonInit()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onSeasonExit != null) {
			onSeasonExit();
		}
	}

	/// <summary>
	/// toggleState is left alone here, so a cancel goes back to the tab that was shown before.
	/// </summary>
	public void OnSeasonExit()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		
		SetState(Type.SeasonInit);
	}
	public void OnRank()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetState(Type.Rank);
		toggleState = Type.Rank;
	}
	public void OnSchedule()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetState(Type.Schedule);
		toggleState = Type.Schedule;
	}
	public void OnActionPoint()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetState(Type.ActionPoint);
		toggleState = Type.ActionPoint;
	}

	void SetState(Type type)
	{
		RankUI.gameObject.SetActive(false);
		ActionPointUI.gameObject.SetActive(false);
		scheduleUI.gameObject.SetActive(false);
		SeasonInitUI.gameObject.SetActive(false);
		switch (type)
		{
		case Type.Rank:
			RankUI.gameObject.SetActive(true);
			break;
		case Type.Schedule:
			scheduleUI.gameObject.SetActive(true);
			break;
		case Type.ActionPoint:
			ActionPointUI.gameObject.SetActive(true);
			break;
		case Type.SeasonInit:
			SeasonInitUI.gameObject.SetActive(true);
			break;
		}
	}
}
