/*
 * Fills the shared title bar of the friendly-result screen. Apply chooses the text from the UI
 * slot being shown. The result, pick and reward-view slots get the match title with both teams'
 * names and nations. The growth slot gets a roster and mode subtitle, and any other slot leaves
 * the title unchanged.
 */
using UnityEngine;
using Versus;

public class FriendShipMatchTitleUI : UIBase 
{
	[SerializeField] private GameObject goRoot_Title;
	[SerializeField] private MatchTopTitleUI goPrefab_Title;
	
	public MatchTopTitleUI uiTitle					{ get; set; }
	public override void Init()
	{
		base.Init();
		uiTitle = MakeUI<MatchTopTitleUI>(goRoot_Title, new UIResc("Match/MatchTopTitleUI", goPrefab_Title));
	}
	
	public override void Clear()
	{
		base.Clear();
	}
	
	//======================================================================
	public void Apply(VersusManager versusMgr, FriendShipMatchResultSceneUI.UI type)
	{
		// Without the title widget made in Init, Apply does nothing.
		if (null == uiTitle)
			return ;

		// Team data comes from the manager's friendly versus info, not from the match data the
		// panels use.
		VersusInfo info = versusMgr.vsFriendly;
		switch (type)
		{
		case FriendShipMatchResultSceneUI.UI.ResultView:	// 연습경기 결과
			SetResultTitle(versusMgr, info);
			break;
		case FriendShipMatchResultSceneUI.UI.RewardPick:	// 초대 아이템 리워드
			SetResultTitle(versusMgr, info);
			break;
		case FriendShipMatchResultSceneUI.UI.RewardView:	// 초대 아이템 리워드
			SetResultTitle(versusMgr, info);
			break;
		case FriendShipMatchResultSceneUI.UI.ResultGrow:	// 선수 성장
			SetGrowTitle(info);
			break;
		}
	}

	private void SetResultTitle(VersusManager versusMgr, VersusInfo info)
	{
		Versus.MatchTeam awayTeam = info.vsMatchInfo.awayTeam;
		Versus.MatchTeam homeTeam = info.vsMatchInfo.homeTeam;
		uiTitle.ApplyMainTitle(Manage.Utility.GetString(912200), CustomColor.Color_08);

		uiTitle.ApplySubTitle(awayTeam.teamName, awayTeam.nation, homeTeam.teamName, homeTeam.nation);
	}

	private void SetGrowTitle(VersusInfo info)
	{
		uiTitle.ApplyMainTitle(Manage.Utility.GetString(910924));	// 소집 선수

		// A playRoster whose byte value is 1 picks string 910926 and any other value picks 910927;
		// Action mode picks 912013 and other modes pick 912012.
		string subInfo	= Manage.Utility.GetString(((byte)(info.playRoster) == 1)?910926:910927);
		string vsMode	= Manage.Utility.GetString((info.modeType == Versus.eModeType.Action)?912013:912012);
		uiTitle.ApplySubTitle(subInfo, vsMode);		// {팀 경기} 또는 {선수 경기}
	}
}
