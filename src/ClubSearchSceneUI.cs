/*
 * Hosts the club search screen's two sub-UIs, the club list and a create button, in slots sized by
 * UIType.Max. Apply picks the create button's caption, action and guide mark from whether the
 * player already belongs to a club, then applies the club list. Refresh only refreshes the list.
 */
using Club;
using System;
using UnityEngine;

public class ClubSearchSceneUI : UIManager
{
	private GuideMarkUI uiGuide = null;

	public ClubSearchClubListUI uiClubList { get; private set; }
	public ClubMenuButtonUI uiCreate { get; private set; }

	public SearchInfo searchInfo {
		get { return Singleton<ClubManager>.Inst.searchInfo; }
	}

	public Action onMoveMainScene { get; set; }

	public enum UIType
	{
		ClubList,
		Create,
		Max
	}

	// UI Method
	public override void Init()
	{
		// Slots must be allocated before base.Init and before Active fills them by UIType index.
		NewBases((int)UIType.Max);
		base.Init();

		uiClubList = Active<ClubSearchClubListUI>((int)UIType.ClubList, new UIResc("ClubListUI"));
		uiCreate = Active<ClubMenuButtonUI>((int)UIType.Create, new UIResc("CreateUI"));

		uiGuide = GameObjectUtil.FindChildInComponent<GuideMarkUI>(transform);
	}

	public override void Clear()
	{
		base.Clear();
	}

	// Apply Method
	public void Apply()
	{
		if( uiCreate != null)
		{
			// A member gets a button that moves to the club house through onMoveMainScene; a
			// non-member gets one that opens the create box in its first state with an empty
			// ClubBase.
			if( Singleton<ClubManager>.Inst.isJoin )
			{
				uiCreate.Apply(new ClubMenuButtonUI.SearchScene(970177, OnMoveClubHouse));
				if (true == uiGuide) { uiGuide.Apply(92, 8); }
			}
			else
			{
				uiCreate.Apply(new ClubMenuButtonUI.SearchScene(970176, OnOpenCreateBox));
				if (true == uiGuide) { uiGuide.Apply(92, 7); }
			}
		}
		if( uiClubList != null)
		{
			uiClubList.Apply();
		}
	}

	public void Refresh()
	{
		if( uiClubList != null )
		{
			uiClubList.Refresh();
		}
	}

	private void OnOpenCreateBox()
	{
		ClubCreateBoxUI.SetInfo setInfo = new ClubCreateBoxUI.SetInfo();
		setInfo.clubBase = new ClubBase();
		setInfo.state = ClubCreateBoxUI.State.CreateMain;
		ClubCreateBoxUI.Open(setInfo);
	}

	private void OnMoveClubHouse()
	{
		if( onMoveMainScene != null )
		{
			onMoveMainScene();
		}
	}

	public void OnOpenDetailSearch()
	{

	}
}
