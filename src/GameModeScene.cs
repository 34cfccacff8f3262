/*
 * Scene entry point for the game-mode select screen. Start registers the scene with AppScene,
 * creates the protocol handler and the UI, then requests lobby data from the server. The reply
 * arrives through GameModeSceneProtocol, which calls ApplyLobby to fill the UI. Clicks relayed up
 * from the cards reach OnClickAction, which loads the chosen mode's scene. OnDestroy releases the
 * protocol and the UI.
 */
using UnityEngine;

using Net;

//==============================================================================

public class GameModeScene : MonoBehaviour, IScene
{
	public GameModeSceneProtocol sceneProtocol { get; private set; }
	public GameModeSceneUI sceneUI { get; private set; }

	void Start()
	{
		AppScene.Push(this);

		Initialize();
	}
	void OnDestroy()
	{
		Destroy();
	}
	public bool OnBack() { return false; }
	public bool OnMove(int subScene) { return true; }

	bool Initialize()
	{
		// The protocol is created and installed as the receive callback before the request at the
		// end is sent, so the reply is routed to this scene.
		sceneProtocol = new GameModeSceneProtocol();
		sceneProtocol.Initialize(this);
		
		sceneUI = MainUI.ActiveUI<GameModeSceneUI>(UI.GameModeScene, new UIResc("GameMode/GameModeSceneUI"));
		sceneUI.onClickAction = OnClickAction;

		MainTopUI.Active(true);
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(916000));

		bool bHasSeasonData = false;
		SeasonManager sm = Singleton<SeasonManager>.Inst;
		if( sm != null )
		{
			// The flag sent is 1 when SeasonManager reports its lobby info as initialized, and 0
			// otherwise.
			bHasSeasonData = sm.lobbyInfo.isInitialzed;
		}

		sceneProtocol.OnSend_R_GAMEMODE_LOBBY_INFO(bHasSeasonData == false ? (byte)0 : (byte)1);
		return true;
	}
	void Destroy( )
	{
		if (sceneProtocol != null)
		{
			// Destroy hands the receive callback back to GlobalProtocol.
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		if (sceneUI != null)
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	public void ApplyLobby(GameModeLobbyInfo info)
	{
		// The event box opens on every lobby reply, before the UI null check.
		DirectChargeEventBoxUI.Open(SceneType.GameModeScene, 0);
		if ( sceneUI != null )
		{
			sceneUI.Apply(info);
		}
	}
	public void OnClickAction(GameModeSelectUI.BTN btn, object data)
	{
		switch( btn )
		{
		case GameModeSelectUI.BTN.Season:
			// Season and versus reset their manager's status to None before loading. Turn versus
			// and homerun load directly with a sub-scene number.
			Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.None);
			AppScene.Load(SceneType.SeasonScene);
			break;
		case GameModeSelectUI.BTN.VersusSimul:
			Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
			AppScene.Load(SceneType.VersusScene, (int)VersusSubScene.Type.VersusSimul);
			break;
		case GameModeSelectUI.BTN.VersusAction:
			Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
			AppScene.Load(SceneType.VersusScene, (int)VersusSubScene.Type.VersusAction);
			break;
		case GameModeSelectUI.BTN.TurnVersus:
			AppScene.Load(SceneType.TurnVersusScene, (int)TurnVersusSubScene.Type.Main);
			break;
		case GameModeSelectUI.BTN.Homerun:
			AppScene.Load( SceneType.HomerunScene, 0 );
			break;
		}
	}
}
