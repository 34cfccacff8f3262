/*
 * Name-entry panel: it shows the team logo, takes the typed name and reports back, next and
 * name-check presses to the step through its callbacks. Next does not advance by itself; it only
 * triggers a check, and ReceiveNameCheck shows the server's verdict.
 */
using System;
using UnityEngine;

public class TeamNameSelectSceneUI : UIBase {
	#region Serializable Field
	[SerializeField]
	Unit.StringUIs stringUIs;

	[SerializeField]
	UISprite sprite_team;

	[SerializeField]
	UIInput input;
	[SerializeField]
	UILabel label_nameCheck;

	[SerializeField]
	UIButton btn_next;
	#endregion

	#region Field
	public Action onback;
	public Action onNext;
	public Action<string> onTeamNameCheck;

	bool bSuccessName = false;
	#endregion
	#region Override Functions
	public override void Init() {
		Unit.StringUIs.SetLabel(stringUIs, 0, 920012);
		Unit.StringUIs.SetLabel(stringUIs, 1, 920013);
		Unit.StringUIs.SetLabel(stringUIs, 2, 920014);

		base.Init();
	}

	public override bool Shuts() {
		OnBack();
		return true;
	}

	public override void Clear() { base.Clear(); }

	#endregion

	#region Public Functions
	public void Apply(int teamNo) {
		TeamCreateData data = TeamCreateListTBL.GetData(teamNo);
		sprite_team.spriteName = data.teamlogo;

		UIUtil.SetLabel(label_nameCheck, 920011, CustomColor.Color_07);
		// bSuccessName survives between visits, so after a passed check the stored name is shown
		// again instead of the prompt.
		if (!bSuccessName) {
			UIUtil.SetLabel(input.label, 920010);
		}

		else {
			UIUtil.SetLabel(input.label, Singleton<TeamCreateManager>.Inst.teamName);
		}
		UIUtil.SetButtonEnable(btn_next, true);
	}

	public void OnBack() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		onback();
	}

	public void OnNext() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		OnTeamNameCheck();
	}

	public void OnTeamNameCheck() {
		if (onTeamNameCheck != null)
			onTeamNameCheck(this.input.value);
	}

	public void ReceiveNameCheck(int szResult, bool bSuccess) {
		// The result message comes from the server reply and its colour depends on success; the
		// success value also becomes the flag that Apply reads.
		UIUtil.SetLabel(label_nameCheck, szResult, bSuccess ? CustomColor.Color_22 : CustomColor.Color_13);
		UIUtil.SetButtonEnable(btn_next, true);

		bSuccessName = bSuccess;
	}

	public void OnClick_Logviewer() {
		Lorrotix.Platform.GPSDK.ShowLogViewer();
		Lorrotix.Platform.GPSDK.PushLog("Click to show logviewer.");
	}
	#endregion
}
