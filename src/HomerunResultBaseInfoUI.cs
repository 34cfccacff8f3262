/*
 * Draws the header of the homerun result screen. It sets fixed title, description and OK button
 * texts, and builds a MatchTopTitleUI under goRoot_title from goPrefab_title during Init.
 * ApplyBaseInfo does nothing until that title exists. It then sets the main line and, only when
 * the manager has base info, a subtitle formatted from the current year and the weekly index.
 */
using UnityEngine;
using Manage;

public class HomerunResultBaseInfoUI : UIBase
{
	#region Variables
	[SerializeField]
	private UILabel label_RewardTitle;
	[SerializeField]
	private UILabel label_RewardDesc;
	[SerializeField]
	private UILabel label_ButtonOK;
	[SerializeField]
	private GameObject goRoot_title;
	[SerializeField]
	private GameObject goPrefab_title;


	public MatchTopTitleUI uiTitle { get; set; }

	#endregion

	#region Init / Clear
	public override void Init()
	{
		base.Init();

		uiTitle = UIBase.MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc("Match/MatchTopTitleUI", goPrefab_title), true);

		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void SetDefaultUI()
	{
		UIUtil.SetLabel(label_RewardTitle, 914023);
		UIUtil.SetLabel(label_RewardDesc, 914032);
		UIUtil.SetLabel(label_ButtonOK, 900081);
	}
	#endregion


	#region Apply UI

	public void ApplyBaseInfo()
	{
		if (null == uiTitle)
		{
			return;
		}
		
		SetMainTitle();
		SetSubTitle();
	}


	private void SetMainTitle()
	{
		uiTitle.ApplyMainTitle(Manage.Utility.GetString(914021), CustomColor.Color_08);
	}
	private void SetSubTitle()
	{
		Homerun.BaseInfo baseInfo = Singleton<HomerunManager>.Inst.GetBaseInfo();
		if (baseInfo == null)
		{
			return;
		}
		// The year comes from the device's local clock at refresh time; only the week number comes
		// from base info.
		System.DateTime nowTime = System.DateTime.Now;
		uiTitle.ApplySubTitle(string.Format(Manage.Utility.GetString(912002), nowTime.Year, baseInfo.weeklyIndex), Manage.Utility.GetString(914022));
	}
	#endregion
}
