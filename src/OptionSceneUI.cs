/*
 * Hosts the option screen's tabs on top of UIManager. Init sets the labels and the tutorial
 * notice, then reserves six UI slots before base.Init. ActiveUI and InActiveUI map the common and
 * environment sub-scenes to slots 0 and 1; for any other type they return null or do nothing. Tab
 * buttons play a sound and call SceneChangeAction, which must be assigned before any tab is
 * pressed.
 */
using System;
using UnityEngine;

public class OptionSceneUI : UIManager
{
	[SerializeField]
	private UIToggle[] Toggle_main;

	[SerializeField]
	private UILabel[] label;

	[SerializeField]
	private GameObject TutorialNotice;

	public Action<OptionSubScene.Type> SceneChangeAction;

	public override void Init()
	{
		this.Refresh();
		this.NewBases(6);
		base.Init();
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Refresh()
	{
		UIUtil.SetLabel(this.label[0], 991000, null);
		UIUtil.SetLabel(this.label[1], 991001, null);
		UIUtil.SetLabel(this.label[2], 992000, null);
		UIUtil.SetLabel(this.label[3], 991003, null);
		// The notice is shown only while TutorialManager reports the tutorial as incomplete.
		this.TutorialNotice.SetActive(!Singleton<TutorialManager>.Inst.IsComplete());
	}

	public void OnChange(OptionSubScene.Type type)
	{
		// The toggle array is indexed by the integer value of the sub-scene type, so its order
		// must match OptionSubScene.Type.
		this.Toggle_main[(int)type].value = true;
	}

	public UIBase ActiveUI(OptionSubScene.Type type)
	{
		switch (type)
		{
		case OptionSubScene.Type.common:
			return base.Active<OptionCommonUI>(0, new UIResc("Option/common"), base.gameObject, false, true);
		case OptionSubScene.Type.environment:
			return base.Active<OptionEnvironmentUI>(1, new UIResc("Option/Environment"), base.gameObject, false, true);
		default:
			return null;
		}
	}

	public void InActiveUI(OptionSubScene.Type type)
	{
		switch (type)
		{
		case OptionSubScene.Type.common:
			base.Inactive<OptionCommonUI>(0);
			break;
		case OptionSubScene.Type.environment:
			base.Inactive<OptionEnvironmentUI>(1);
			break;
		}
	}

	public void OnChangeCommonTab()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.SceneChangeAction(OptionSubScene.Type.common);
	}

	public void OnChangeEnvironmentTab()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.SceneChangeAction(OptionSubScene.Type.environment);
	}

	public void OnChangeTutorialTab()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		MessageBoxUI.Open(MsgType.OkCancel, Singleton<TutorialManager>.Inst.OnTutorial, NotiType.Notification, 0, 992005);
	}

	public void OnChangeStaffrollTab()
	{
	}
}
