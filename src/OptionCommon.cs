/*
 * Common options sub-scene: on Enter it opens its UI and wires language changes to refresh player
 * search, this UI and the scene UI.
 */
using UnityEngine;

public class OptionCommon : OptionSubScene
{
	OptionCommonUI ui;

	public OptionCommon(OptionScene root, bool bRootScene, bool bBackScene) : base(root, Type.common, bRootScene, bBackScene) { }

	public override void Enter()
	{
		base.Enter();
		AppScene.Change((int)sceneType);
		ui = sceneUI.ActiveUI(Type.common) as OptionCommonUI;
		ui.LanguageChangeAction = OnLanguageChange;
		ui.Refresh();
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(Type.common);
		ui = null;
		base.Exit();
	}

	public void Refresh()
	{
		ui.Refresh();
		sceneUI.Refresh();
	}

	void OnLanguageChange()
	{
		PlayerSearch.Refresh();
		Refresh();
	}
}
