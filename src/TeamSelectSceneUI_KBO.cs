/*
 * Team-choice panel with two views, a start view and the team list, shown through StateGroup by
 * index. The league button or SetDefaultTeam switches to the list, rebuilds it from the
 * team-creation table and replays the description fade. The list centres one item at a time, and
 * OnCenter marks it. Tapping a centred item sends its group number through TeamSelectAction.
 */
using UnityEngine;
using Unit;
using System.Collections.Generic;
using System;

public class TeamSelectSceneUI_KBO : TeamSelectUI {

	enum State {
		Start = 0,
		Team
	};

	#region Serializable Fields

	[SerializeField]
	Unit.StringUIs stringUIs;

	[SerializeField]
	GameObject[] StateGroup;

	[SerializeField]
	UIGrid grid;

	[SerializeField]
	UIScrollView scroll;

	[SerializeField]
	GameObjectPool	pool;

	[SerializeField]
	UISprite	sprite_desc;

	[SerializeField]
	UILabel		label_desc;
	#endregion

	TeamGroupData CurrentSelectteamData;
	#region Override Functions
	public override void Init() {
		base.Init();

		Unit.StringUIs.SetLabel(stringUIs, 0, 920007);
		Unit.StringUIs.SetLabel(stringUIs, 1, 920008);
		Unit.StringUIs.SetLabel(stringUIs, 2, 920003);

		SetState(State.Start);

		grid.GetComponent<UICenterOnChild>().onCenter = OnCenter;
	}

	public override bool Shuts() {
		// Returns false without running a back handler, unlike the other step panels.
		return false;
	}

	public override void Clear() { base.Clear(); }
	#endregion

	#region Private Functions
	void SetState(State state) {
		for (int i = 0; i < StateGroup.Length; i++)
			StateGroup[i].SetActive(i == (int)state ? true : false);
	}

	public override void SetDefaultTeam(int teamNo) {
		base.SetDefaultTeam(teamNo);
		SetState(State.Team);
		RefreshTeamList();
		RefreahCtrlDesc();
	}

	//--Event
	public void OnKoreanLeague() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetState(State.Team);
		RefreshTeamList();
		RefreahCtrlDesc();
	}

	void RefreshTeamList() {
		pool.Remove(grid.gameObject);
		List<TeamCreateData> teamList = TeamCreateListTBL.GetDataList();

		for (int i = 0; i < teamList.Count; i++) {
			TeamGroupData data = TeamGroupTBL.GetData(teamList[i].teamNo);
			GameObject item = pool.AddChild(grid.gameObject);
			item.GetComponent<TeamCreateListItem>().Apply(data, OnSelectTeam, teamList[i].teamlogo);
		}
		grid.Reposition();
		scroll.ResetPosition();

		// After rebuilding, the wrap content re-sorts its children and the centring recalculates
		// which item sits in the middle.
		grid.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();
		grid.GetComponent<UICenterOnChild>().Recenter();
	}

	void RefreahCtrlDesc() {
		UIUtil.SetActive(label_desc, true);
		TweenAlpha alpha1 = label_desc.gameObject.GetComponent<TweenAlpha>();
		if(null != alpha1) {
			alpha1.ResetToBeginning();
			alpha1.enabled = true;
		}

		UIUtil.SetActive(sprite_desc, true);
		TweenAlpha alpha2 = sprite_desc.gameObject.GetComponent<TweenAlpha>();
		if(null != alpha2) {
			alpha2.ResetToBeginning();
			alpha2.enabled = true;
		}
	}

	void OnCenter( GameObject centeredObject ) {
		if (centeredObject == null)
			return;

		CurrentSelectteamData = centeredObject.GetComponent<TeamCreateListItem>().teamData;
		// Every item is shrunk to 0.9 and uncentred, then only the centred one is restored to full
		// size and highlighted.
		for (int i = 0; i < grid.transform.childCount; i++) {
			grid.GetChild(i).GetComponent<TeamCreateListItem>().Center(false);
			grid.GetChild(i).transform.localScale = new Vector3(0.9f, 0.9f, 1f);//버그 처리
		}
			

		centeredObject.GetComponent<TeamCreateListItem>().Center(true);
		centeredObject.transform.localScale = new Vector3(1f, 1f, 1f);//버그 처리
	}

	void OnSelectTeam(TeamGroupData data) {
		CurrentSelectteamData = data;
		TeamSelectAction(CurrentSelectteamData.teamGroupNo);
	}
	#endregion
}
