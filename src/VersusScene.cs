/*
 * Unity component for the versus scene. On Start it registers with AppScene, then builds the
 * protocol, the sub-scene state manager and the scene UI, in that order, and picks the first
 * sub-scene from the VersusManager status. Update drives the state manager every frame, and
 * OnDestroy tears down the protocol, the manager and the UI. Sub-scenes reach the protocol, UI and
 * manager through this object's properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public class VersusScene : MonoBehaviour, IScene
{
	#region Fields

	[SerializeField] private VersusSceneUI uiPrefab;

	#endregion

	public VersusSceneProtocol sceneProtocol { get; private set; }
	public VersusSceneUI sceneUI { get; private set; }
	public VersusSceneManager sceneMgr { get; private set; }

	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
	public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	#region Override Func
	void Start()
	{
		AppScene.Push(this);

		Initialize();
	}

	void OnDestroy()
	{
		Destroy();
	}

	void Update()
	{
		if (sceneMgr != null)
		{
			sceneMgr.Update();
		}
	}
	#endregion

	/// <summary>
	/// Back handling is passed to the current sub-scene through the state manager.
	/// </summary>
	public bool OnBack()
	{
		return sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		if (sceneMgr == null)
			return false;

		// Only a switch between the simulation and action sub-scenes is applied. Any other
		// requested type is ignored, but the method still returns true.
		VersusSubScene.Type type = (VersusSubScene.Type)subScene;
		if (sceneMgr.currentState == VersusSubScene.Type.VersusSimul && type == VersusSubScene.Type.VersusAction ||
			sceneMgr.currentState == VersusSubScene.Type.VersusAction && type == VersusSubScene.Type.VersusSimul)
		{
			sceneMgr.ChangeState(type);
		}

		return true;
	}

	#region Func.Init
	private bool Initialize()
	{
		// Keeps the device screen from sleeping while the scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		sceneProtocol = new VersusSceneProtocol();
		if (!sceneProtocol.Initialize(this))
		{
		}
			
		sceneMgr = new VersusSceneManager();
		if (!sceneMgr.Initialize(this))
		{
		}
			
		// The UI is activated before AdjustScene enters the first sub-scene.
		sceneUI = MainUI.ActiveUI<VersusSceneUI>(UI.VersusScene, new UIResc("Versus/VersusSceneUI", uiPrefab));

		AdjustScene();
			
		MainTopUI.Active();

		// Friendly host and wait states get a different bottom bar caption from all other states.
		if(versusMgr.status == Versus.eStatus.FriendlyHost || versusMgr.status == Versus.eStatus.FriendlyWait)
			MainBottomUI.Active( MainBottomUI.Type.Default, Manage.Utility.GetString(912201));
		else
			MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(912001));

		return true;
	}

	private void Destroy()
	{
		if (sceneProtocol != null)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}
			
		if (sceneMgr != null)
		{
			sceneMgr.Destroy();
			sceneMgr = null;
		}
			
		if (sceneUI != null)
		{
			// The reference is dropped first, and then MainUI.CleanUIs is called.
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	private void AdjustScene()
	{
		// Maps manager status to a sub-scene. For example, MatchResultEx opens MatchResult and
		// FriendlyWait opens FriendShipMain.
		Versus.eStatus v = versusMgr.status;
		switch (v)
		{
			case Versus.eStatus.MatchStart:
				sceneMgr.ChangeState(VersusSubScene.Type.MatchStart);
				break;
			case Versus.eStatus.MatchFinish:
				sceneMgr.ChangeState(VersusSubScene.Type.MatchFinish);
				break;
			case Versus.eStatus.MatchResult:
			case Versus.eStatus.MatchResultEx:
				sceneMgr.ChangeState(VersusSubScene.Type.MatchResult);
				break;
			case Versus.eStatus.FriendlyHost:
			case Versus.eStatus.FriendlyWait:
				sceneMgr.ChangeState(VersusSubScene.Type.FriendShipMain);
				break;
			case Versus.eStatus.FriendlyResult:
			case Versus.eStatus.FriendlyResultEx:
				sceneMgr.ChangeState(VersusSubScene.Type.FriendShipResult);
				break;
			// Only None and Main are handled here; any other status leaves the state unchanged.
			default:
				{
					switch (v)
					{
						case Versus.eStatus.None:
							// With no status, AppScene's subSceneType decides the state. Only
							// simulation or action is accepted, and any other value triggers the
							// assert.
							VersusSubScene.Type type = (VersusSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
							if (type == VersusSubScene.Type.VersusSimul || type == VersusSubScene.Type.VersusAction)
								sceneMgr.ChangeState(type);
							else
								App.Utility.Assert(false);
							break;

						case Versus.eStatus.Main:
							sceneMgr.ChangeState(VersusSubScene.Type.VersusMain);
							break;
					}
				}
				break;
		}
	}
	#endregion

	#region Func.Ref
	public void RefreshUI()
	{
		// Only the main and mode sub-scenes refresh. Match start, finish and result, and the
		// friendly states, do nothing.
		switch (sceneMgr.currentState)
		{
			case VersusSubScene.Type.VersusMain:
				{
					VersusMainScene scene = sceneMgr.currentObject as VersusMainScene;
					if (scene != null)
						scene.Refresh();
				}
				break;
			case VersusSubScene.Type.VersusAction:
			case VersusSubScene.Type.VersusSimul:
				{
					VersusMode.IRefresh refresh = sceneMgr.currentObject as VersusMode.IRefresh;
					if (refresh != null)
						refresh.Refresh();
				}
				break;
			case VersusSubScene.Type.MatchStart:
				break;
			case VersusSubScene.Type.MatchFinish:
				break;
			case VersusSubScene.Type.MatchResult:
				break;
		}
	}
	#endregion

	//선수카드 충전
	public void OnSendPlayerRecharter(List<int> uIDs)
	{
		// An empty list shows an alert and sends no request.
		if (uIDs.Count <= 0)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911330);
			return;
		}

		// If any listed card is already at its recharge maximum, an alert is shown and the whole
		// request is dropped. IDs with no matching card are skipped.
		foreach (var uID in uIDs)
		{
			PlayerBase playerBase = Manage.Utility.FindPlayerCard(uID);

			if (playerBase != null)
			{
				if (playerBase.isMaxRecharter)
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911329);
					return;
				}
			}
		}

		sceneProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
	}

}
