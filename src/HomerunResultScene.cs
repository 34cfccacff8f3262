/*
 * Runs the homerun result sub-scene. Enter activates the result UI, hooks its OK callback to
 * OnClickResultOK, asks the root scene to refresh and starts a random BGM. Exit drops the UI
 * reference, hides the UI, sets the manager state to Main and refreshes the top money display.
 * Back and OK both reset rank info, set state Main and change to the main sub-scene.
 */
using UnityEngine;

public class HomerunResultScene : HomerunSubScene
{
	#region Variables
	HomerunResultSceneUI homerunResultUI;
	#endregion
	#region Init / Clear

	public HomerunResultScene( HomerunScene root )
		: base( root, Type.HomerunResult )
	{

	}

	public override void Enter()
	{
		base.Enter();

		homerunResultUI = sceneUI.ActiveHomerunResultUI();
		if (homerunResultUI != null)
		{
			homerunResultUI.onClickResultOK = OnClickResultOK;
		}
			
		scene.RefreshUI();

		AppSound.StopBGMSound();
		AppSound.PlayRandomBGM();
	}

	public override void Exit()
	{
		homerunResultUI = null;

		sceneUI.InactiveHomerunResultUI();
		homerunMgr.OnStatus(Homerun.HomerunState.Main);
		MainTopUI.RefreshMyMoney();
		base.Exit();
	}
	#endregion


	#region Event Handler
	public override bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);
		homerunMgr.ResetRankInfo();
		homerunMgr.OnStatus(Homerun.HomerunState.Main);
		sceneMgr.ChangeState(HomerunSubScene.Type.HomerunMain, true);

		return true;
	}
	#endregion


	#region Apply 
	public void Refresh()
	{
		if (null == homerunResultUI)
		{
			return;
		}

		homerunResultUI.Refresh();
	}
	#endregion


	#region Event Handler
	private void OnClickResultOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		OnBack();
	}
	#endregion
}
