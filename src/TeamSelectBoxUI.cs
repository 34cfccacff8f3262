/*
 * Team confirmation pop-up: Open shows it through MainUI and fills in the logo and team colour for
 * the given team number. Ok, close and the back key all hide it after calling onOk with the team
 * number and whether it was confirmed.
 */
using System;
using UnityEngine;

public class TeamSelectBoxUI : UIBase {
	#region Serializable Fields

	[SerializeField]
	UILabel[] label;

	[SerializeField]
	UISprite sprite_logo;
	[SerializeField]
	UISprite sprite_Teamcolor;
	#endregion

	#region Private Fields

	System.Action<int, bool> onOk = null;

	int teamNo;
	#endregion

	#region Public Static Functions
	public static TeamSelectBoxUI Open(int teamNo, System.Action<int, bool> onOk) {
		TeamSelectBoxUI ui = MainUI.ActiveUI<TeamSelectBoxUI>(UI.TeamSelectBoxUI, new UIResc("TeamCreate/TeamSelectBoxUI"));
		if (ui != null)
			ui.Apply(teamNo, onOk);
		return ui;
	}
	#endregion

	#region Override Functions
	public override void Init() {
		base.Init();

		UIUtil.SetLabel(label[0], 920009);
		UIUtil.SetLabel(label[1], 900081);
		UIUtil.SetLabel(label[2], 920042);
	}

	public override void Clear() { base.Clear(); }
	public override bool Shuts() {
		OnClose();
		return true;
	}
	#endregion

	#region Private Functions

	void Apply(int teamNo, System.Action<int, bool> onOk) {
		this.onOk = onOk;
		this.teamNo = teamNo;
		// The team table is keyed by ID, so the number is converted first; when no entry exists,
		// the logo and colour are left unchanged.
		TeamListData data = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO(teamNo));
		if (data != null) {
			UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo), data.teamLogo_Temp01);
			sprite_Teamcolor.color = Manage.Utility.GetTeamSymbolColor((byte)teamNo);			// 팀심볼 컬러
		}
	}
	#endregion

	#region Events Functions

	public void OnClose() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		this.onOk(teamNo, false);
		SetActive(false);
	}

	public void OnOk() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		this.onOk(teamNo, true);
		SetActive(false);
	}
	#endregion
}
