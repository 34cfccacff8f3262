/*
 * Club sub-scene for searching clubs: Enter shows the bottom bar and the search UI, hooks the UI's
 * move-to-main callback, resets the manager's search info and starts a default search. Exit drops
 * the UI reference, deactivates the UI and destroys the search info, so after Exit, Refresh does
 * nothing until Enter runs again.
 */
using Club;
using UnityEngine;

public class ClubSearchScene : ClubSubScene
{
	ClubSearchSceneUI m_SubSceneUI = null;
	public ClubSearchSceneUI subSceneUI	{ get { return m_SubSceneUI; } }

	public ClubSearchScene(ClubScene root) : 
		base(root, Type.Search, false, false)
	{}

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970429));
		m_SubSceneUI = sceneUI.ActiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search);
		m_SubSceneUI.onMoveMainScene = OnMoveMainScene;
		Initialize();
	}

	public override void Exit()
	{
		m_SubSceneUI = null;
		if(null != sceneUI) { sceneUI.InactiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search); }
		clubMgr.searchInfo.Destroy();
		base.Exit();
	}

	//////////////////////////////////////////////////////////////////////////
	// Scene Event
	//////////////////////////////////////////////////////////////////////////
	public override bool OnBack()
	{
		return false;
	}
	//////////////////////////////////////////////////////////////////////////

	private bool Initialize()
	{
		// Search info is reset before the UI applies it and before the default search runs.
		clubMgr.searchInfo.Initialize();
		if( m_SubSceneUI != null )
		{
			m_SubSceneUI.Apply();
		}
		OnDefaultSearch();
		return true;
	}

	//////////////////////////////////////////////////////////////////////////
	public void Refresh()
	{
		if( m_SubSceneUI != null )
		{
			m_SubSceneUI.Refresh();
		}
	}

	//////////////////////////////////////////////////////////////////////////
	void OnMoveMainScene()
	{
		// Sets the club state to main and adjusts the scene, then pops this scene off the scene
		// manager.
		clubMgr.OnStatus(ClubSceneState.Main);
		scene.AdjustScene();
		scene.sceneMgr.Pop();
	}
	//////////////////////////////////////////////////////////////////////////
	void OnDefaultSearch()
	{
		clubMgr.searchInfo.OnDefault();
	}

	void OnCreateComplete()
	{
		// Same switch to the main state as OnMoveMainScene, but without popping the scene.
		clubMgr.OnStatus(ClubSceneState.Main);
		scene.AdjustScene();
	}
}
