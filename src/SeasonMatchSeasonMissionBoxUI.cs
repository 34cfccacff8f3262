/*
 * A pop-up listing cleared season missions. Open activates the box through MainUI and calls Apply.
 * Apply returns all pooled slots, then builds one pooled slot per cleared mission under the grid,
 * or shows the empty label when there are none. Back, OK and Close all close it through the static
 * Close.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMatchSeasonMissionBoxUI : UIBase
{
	// Static Member
	[SerializeField] private Unit.StringUIs	stringUIs;

	[SerializeField] private UILabel		label_None;
	[SerializeField] private UIScrollView	sv;
	[SerializeField] private UIGrid			grid;

	[SerializeField] private GameObjectPool	goPool;
	[SerializeField] private GameObject		goPrefab;

	// Member
	public override void Init()
	{
		base.Init();

		Initialize();

		// A pool is built at runtime from goPrefab when none is serialized; ClearPool and SetList
		// use goPool without a null check.
		if (null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 10);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
		return true;
	}

	public bool Initialize()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 911012);
		Unit.StringUIs.SetLabel(stringUIs, 1, 911516);
		Unit.StringUIs.SetLabel(stringUIs, 2, 911517);
		Unit.StringUIs.SetLabel(stringUIs, 3, 912082);
		Unit.StringUIs.SetLabel(stringUIs, 4, 925415);
		
		UIUtil.SetLabel(label_None, 911518);

		return true;
	}

	public void Apply(Season.MissionManager missionMgr)
	{
		ClearPool();

		// The empty label is shown first, so a null list leaves it visible; SetList hides it only
		// when there are entries.
		UIUtil.SetActive(label_None, true);

		if (null != missionMgr.lstClear)
		{
			SetList(missionMgr.lstClear);
		}
	}

	private void SetList(List<Season.MissionClear> lst)
	{
		if (lst.Count <= 0)
		{
			UIUtil.SetActive(label_None, true);
		}
		else
		{
			UIUtil.SetActive(label_None, false);
			
			for (int i = 0; i < lst.Count; ++i)
			{
				GameObject goSlot = goPool.AddChild(grid.gameObject);
				if (null != goSlot)
				{
					SeasonMatchSeasonMissionItemUI ui = goSlot.GetComponent<SeasonMatchSeasonMissionItemUI>();
					if (null != ui)
					{
						ui.Apply(lst[i]);
					}

					// The grid is repositioned after each slot is added, and the scroll view is
					// reset once after all of them so the list starts at its beginning.
					grid.Reposition();
				}
			}

			sv.ResetPosition();
		}
	}
	
	private void ClearPool()
	{
		// The grid is repositioned only when Remove reports that slots were returned.
		if (goPool.Remove(grid.gameObject))
		{
			grid.Reposition();
		}
	}

	public static SeasonMatchSeasonMissionBoxUI Open(Season.MissionManager missionMgr)
	{
		var ui = MainUI.ActiveUI<SeasonMatchSeasonMissionBoxUI>(
			UI.SeasonMatchSeasonMissionBoxUI, new UIResc("Season/SeasonMatchSeasonMissionBoxUI"));
		if (null != ui)
		{
			ui.Apply(missionMgr);
		}
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchSeasonMissionBoxUI>(UI.SeasonMatchSeasonMissionBoxUI);
	}

	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Close();
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
	}
}
