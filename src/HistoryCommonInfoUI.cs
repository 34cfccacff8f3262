/*
 * Shows the rank and record tab header of the versus history box, along with the player's progress
 * toward the match count for the default reward. A tab click plays a sound, sets the matching
 * toggle and passes the tab to onTabChange.
 */
using UnityEngine;

using Versus;

public class HistoryCommonInfoUI : UIBase
{
	public dgOnTabChange onTabChange;
	[SerializeField] private UIToggle[] uiToggleTab;
	
	[SerializeField] private UILabel label_RankTab;
	[SerializeField] private UILabel label_RecordTab;
	[SerializeField] private UILabel label_MinTitle;
	[SerializeField] private UILabel label_MinCount;

	public override void Init()
	{
		base.Init();
		
		UIUtil.SetLabel(label_RankTab,	912022);			// 랭킹
		UIUtil.SetLabel(label_RecordTab,912023);			// 기록
		UIUtil.SetLabel(label_MinTitle, 912024);			// 랭크경기(참여 / 기준 Match)
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	private bool	Initialize()
	{
		return true;
	}

	public void Apply(Versus.eModeType eType)
	{
		VersusDefineData defineData	= VersusDefineTBL.GetData();
		VersusInfo		vsInfo		= Singleton<VersusManager>.Inst.GetVersusInfo(eType);
		// Without define data or versus info for the mode, the label keeps its previous text.
		if (null == defineData || null == vsInfo)
			return ;

		string strLabel	= string.Empty;
		UIColor color = new UIColor();

		// The comparison is strictly greater: with 10 required, 10 played still shows "10/10" in
		// white, and only 11 switches to string 912025 in gold.
		if (vsInfo.matchTotalCount > defineData.playCountForDefaultReward)
		{				
			strLabel = Manage.Utility.GetString(912025);

			color  = CustomColor.Color_12; // 황금색
		}
		else
		{

			strLabel	= string.Format("{0}/{1}", vsInfo.matchTotalCount, defineData.playCountForDefaultReward);
			color = CustomColor.Color_07; // 백색
		}
		
		UIUtil.SetLabel(label_MinCount, strLabel, color);

 	}
	
	//====================================================================
	public void OnClickRankTab()
	{
		OnSelectToggle(VersusHistoryBoxUI.eTabType.RankTab);
	}
	
	public void OnClickRecordTab()
	{
		OnSelectToggle(VersusHistoryBoxUI.eTabType.RecordTab);
	}
	
	public void OnSelectToggle(VersusHistoryBoxUI.eTabType eTab)
	{	// 버튼 클릭시
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		
		SetToggleUI(eTab);
		if(onTabChange != null)	onTabChange(eTab);
	}

	public void SetToggleUI(VersusHistoryBoxUI.eTabType eTab)
	{
		// The toggle array must be ordered like eTabType because the enum value is used as the
		// index.
		uiToggleTab[(int)eTab].value	= true;
	}
}
