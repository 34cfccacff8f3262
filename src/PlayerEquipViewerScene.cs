/*
 * Runs the equipment viewer scene. Start pushes the scene onto AppScene, then Initialize builds
 * the shared SetInfo and the selected player card, opens the main UI and registers the EquipSelect
 * sub-scene, switching to it only when the chosen player is valid. Update forwards each frame to
 * the sub-scene manager, and back presses go to the current sub-scene before the manager.
 * OnDestroy tears down the manager and clears the main UIs.
 */
using UnityEngine;

/// <summary>
/// Root of the equipment viewer: shows the player chosen before the scene loaded
/// (TeamManage.App.Utility.selPlayer) and runs the sub-scenes on the viewer's main UI.
/// </summary>
public class PlayerEquipViewerScene : MonoBehaviour, IScene
{
	public PlayerEquipViewerSceneUI sceneUI { get; private set; }
	public TSceneManager<PlayerEquipViewerSubScene.Type> sceneMgr { get; private set; }
	public PlayerEquipViewer.SetInfo setInfo { get; private set; }
	public PlayerEquipManage.SetInfo.CardInfo selPlayer { get; private set; }

	void Start()
	{
		AppScene.Push( this );

		Initialize();
	}

	void Update()
	{
		if( null != sceneMgr ) sceneMgr.Update();
	}

	void OnDestroy()
	{
		Destroy();
	}

	public bool OnBack()
	{
		PlayerEquipViewerSubScene subScene = sceneMgr.currentObject as PlayerEquipViewerSubScene;
		// A sub-scene that handles back itself stops the manager from returning to a previous
		// sub-scene.
		if( null != subScene && subScene.OnBack() ) return true;

		return sceneMgr.Return();
	}

	public bool OnMove( int subScene )
	{
		return true;
	}

	public string GetCurrSceneName( PlayerEquipViewerSubScene.Type type )
	{
		return Manage.Utility.GetString( 925008 );	// 아이템 관리
	}

	bool Initialize()
	{
		setInfo = new PlayerEquipViewer.SetInfo();
		selPlayer = new PlayerEquipManage.SetInfo.CardInfo();
		selPlayer.SetCard( TeamManage.App.Utility.selPlayer );

		sceneUI = MainUI.ActiveUI<PlayerEquipViewerSceneUI>( UI.PlayerEquipViewerScene, new UIResc( "PlayerEquipViewer/PlayerEquipViewerSceneUI" ), true, false );

		sceneMgr = new TSceneManager<PlayerEquipViewerSubScene.Type>();
		sceneMgr.Initialize();
		// The sub-scene is registered before the validity check, so Destroy still tears it down
		// when no player was chosen.
		sceneMgr.Add( PlayerEquipViewerSubScene.Type.EquipSelect, new PlayerEquipViewerEquipSelectScene( this, true, true ) );

		// Without a chosen player there is nothing to show.
		if( false == selPlayer.isValid ) return false;

		return sceneMgr.Change( PlayerEquipViewerSubScene.Type.EquipSelect, true );
	}

	void Destroy()
	{
		if( null != sceneMgr )
		{
			sceneMgr.Destroy();
			// Nulled so Update stops forwarding to a destroyed manager.
			sceneMgr = null;
		}

		if( null != sceneUI )
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}
}
