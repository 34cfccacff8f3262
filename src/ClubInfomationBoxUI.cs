/*
 * Shows a club information popup with the club header and three tabs: a level-up table, an occupy
 * rank reward table and a third tab that fills nothing. Open activates it through MainUI. Apply
 * stores SetInfo, fills the header and opens startTab. Every tab switch selects the frame tab,
 * clears and hides all scroll views, then fills only the chosen one from the level-up, buff or
 * reward tables.
 */
using UnityEngine;

public class ClubInfomationBoxUI : UIBase
{
	#region static function

	/// <summary>
	/// 1회에 한개만 열수 있다. 팝업된 UI가 실행되고 나머지는 OnPause하도록 한다.
	/// </summary>
	public static ClubInfomationBoxUI Open (SetInfo setInfo)
	{
		ClubInfomationBoxUI uiBox	= MainUI.ActiveUI<ClubInfomationBoxUI> (UI.ClubInfomationBoxUI, new UIResc ("Club/BoxUI/ClubInfomationBoxUI"), true, false);
		if (null != uiBox)
			uiBox.Apply (setInfo);

		return uiBox;
	}

	public static void Close ()
	{
		ClubInfomationBoxUI uiBox	= MainUI.GetUI<ClubInfomationBoxUI> (UI.ClubInfomationBoxUI);
		if (null != uiBox)
		{
			uiBox.OnClose ();
		}
	}
	#endregion

	#region member variables
	[SerializeField]	Unit.StringUIs	unit_Strings	= null;    
	[SerializeField]	ClubBoxBaseFrameUI frame_BoxUI	= null;
	// ClubBase
	[SerializeField]	Unit.ClubBaseUI	unit_ClubBase	= null;
	[SerializeField]	UILabel			label_ClubMember= null;
	// 스크롤뷰 0 : 레벨업 스크롤 뷰, 1 : 영예의 전당 스크롤뷰, 2 : 보상
	[SerializeField]	Unit.ScrollViewUI[] unit_ScrollViews= null;
	[SerializeField]	UILabel			label_None		= null;
	// 정보
	SetInfo			setInfo							= null;
	#endregion

	#region functions
	
	public override bool Shuts ()
	{
		OnClose ();
		return true;
	}
	
	
	public void Apply (SetInfo setInfo)
	{
		if ( setInfo == null )
			return ;
		
		this.setInfo = setInfo;

		ApplyMyClubBase ();

		// Only 0, 1 and 2 open a tab; any other startTab leaves the tabs and scroll views as they
		// were.
		switch ( setInfo.startTab )
		{
		case 0 : 	OnLevelUpTab ();			break;
		case 1 :	OnWarClubRwdTab ();			break;
		case 2 :	OnWarPersonRwdTab ();		break;
		}
	}
	
	void ApplyStrings ()
	{
	}
	// do : 클럽기본정보셋팅
	void ApplyMyClubBase ()
	{
		if ( unit_ClubBase != null )
			unit_ClubBase.Apply (setInfo.myClubBase);

		if ( label_ClubMember != null )
		{
			// Two formatted strings joined by a space: the level through 970249 and the current
			// member count through 970059.
			string s=string.Format("{0} {1}",
				Manage.Utility.GetStringFormat (970249, setInfo.myClubBase.level),
				Manage.Utility.GetStringFormat (970059, setInfo.myClubBase.curMemberCnt));
			UIUtil.SetLabel ( label_ClubMember, s);
		}
	}
	// 스크롤 뷰를 리셋
	void ResetScrollView ()
	{
		if (unit_ScrollViews == null)
			return ;
		for (int i=0; i<unit_ScrollViews.Length; ++i)
		{
			if ( unit_ScrollViews[i] != null )
			{
				unit_ScrollViews[i].RemoveAll ();
				unit_ScrollViews[i].SetActive (false);
			}
		}
	}
	// 스크롤뷰를 셋팅
	void ApplyScrollView (int idx)
	{
		// Index 2 has no content, so after OnTab(2) every scroll view stays hidden.
		if ( unit_ScrollViews == null || unit_ScrollViews.Length <= idx)
			return ;
		
		switch (idx)
		{
		case 0 : 	ApplyLevelUpSV (ref unit_ScrollViews[0]);		break;		// 레벨업 정보 스크롤뷰
		case 1 :	ApplyOccupyRwdSV (ref unit_ScrollViews[1]);		break;		// 영예의 전당 보상 스크롤뷰
		case 2 :	break;		// 개인 보상 스크롤뷰
		}
	}

	void ApplyLevelUpSV (ref Unit.ScrollViewUI sv)
	{
		if ( sv == null )
			return ;	
		UIUtil.SetActive (label_None, false);
		sv.SetActive (true);			
		sv.RemoveAll ();
		
		// Table levels are 1-based, so i from 0 to maxLevel-1 asks for levels 1 to maxLevel. A
		// missing level, buff list or item stops the loop and skips Reposition.
		for (int i=0;i<Singleton<ClubLevelUpTBL>.Inst.maxLevel;++i)
		{
			ClubLevelUpData data=ClubLevelUpTBL.GetData (i+1);
			if ( data == null )
				return ;
			System.Collections.Generic.List<ClubBuffData>list=ClubBuffTBL.GetLevelBuff (data.level);
			if ( list == null )
				return ;

			ClubInfoItemUI item=sv.AddItem<ClubInfoItemUI> ();
			if (item == null )
				return ;

			item.Apply (data,list);
		}		
		sv.Reposition ();
		sv.ResetPosition ();
	}

	void ApplyOccupyRwdSV (ref Unit.ScrollViewUI sv)
	{
		if (sv == null)
			return;
		UIUtil.SetActive (label_None, false);
		sv.SetActive (true);
		sv.RemoveAll ();

		System.Collections.Generic.List<ClubOccupyRankRewardData> list = ClubOccupyRankRewardTBL.GetList ();

		// Loops up to the table's length and indexes the list from GetList, so that list must hold
		// at least that many entries.
		for (int i = 0 ; i < Singleton<ClubOccupyRankRewardTBL>.Inst.length ; ++i)
		{
			ClubInfoItemUI item	= sv.AddItem<ClubInfoItemUI> ();
			if (item == null)
				return;
			item.Apply (list[i]);
		}
		sv.Reposition ();
		sv.ResetPosition ();
	}
	
	void ActiveTab( int idx )
	{
		if ( frame_BoxUI != null )
			frame_BoxUI.OnSelectTab (idx, true);
	}
	// 클럽혜택 창 닫기
	public void OnClose ()
	{		
		SetActive (false);
	}
	
	public void OnLevelUpTab ()
	{	// 레벨업 정보
		OnTab (0);
	}
	
	
	public void OnWarClubRwdTab ()
	{	// 영예의 전당 보상
		OnTab (1);
	}
	
	
	public void OnWarPersonRwdTab ()
	{	// 영예의 전당 개인 보상
		OnTab (2);
	}
	
	void OnTab (int idx)
	{
		// Order matters: the reset hides every view before ApplyScrollView shows the chosen one.
		ActiveTab (idx);
		ResetScrollView ();
		ApplyScrollView (idx);
	}
	#endregion
	#region struct (class)

	/// <summary>
	/// startTab picks the opening tab (0, 1 or 2). myClubBase must be set, since ApplyMyClubBase
	/// reads it directly.
	/// </summary>
	public class SetInfo
	{
		public Club.ClubBase	myClubBase	= null;
		public int				startTab	= 0;
	}
	#endregion
}
