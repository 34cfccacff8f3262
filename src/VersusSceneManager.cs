/*
 * State manager for the versus scene's sub-scenes, keyed by VersusSubScene.Type. Initialize binds
 * it to a VersusScene and registers one sub-scene for each type. The action and simulation types
 * each get their own VersusModeScene, set to its mode.
 */
using System;
using UnityEngine;

public class VersusSceneManager : TStateManager<VersusSubScene.Type>
{
	#region Properties
	private VersusScene scene { get; set; }
	private VersusSceneUI sceneUI { get { return scene.sceneUI; } }
	private VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
	private VersusSubScene currentScene { get { return currentObject as VersusSubScene; } }
	#endregion

	public bool Initialize(IScene obj)
	{
		// Any IScene that isn't a VersusScene is rejected before any state is added.
		scene = obj as VersusScene;
		if (null == scene)
		{
			Debug.LogError("[VERSUS] scene object is not!");
			return false;
		}
			
		// The base state table is initialized before the sub-scenes are added.
		Initialize();

		Add(VersusSubScene.Type.VersusMain, new VersusMainScene(scene));
		Add(VersusSubScene.Type.VersusAction, new VersusModeScene(scene, Versus.eModeType.Action));
		Add(VersusSubScene.Type.VersusSimul, new VersusModeScene(scene, Versus.eModeType.Simulation));
		Add(VersusSubScene.Type.MatchStart, new VersusMatchStartScene(scene));
		Add(VersusSubScene.Type.MatchFinish, new VersusMatchFinishScene(scene));
		Add(VersusSubScene.Type.MatchResult, new VersusMatchResultScene(scene));

		Add(VersusSubScene.Type.FriendShipMain, new FriendShipMatchMain(scene));
		Add(VersusSubScene.Type.FriendShipResult, new FriendShipMatchResultScene(scene));

		return true;
	}

	public void Destroy()
	{
		// Only a manager that is still bound calls the base Destroy, so a second call does
		// nothing.
		if (scene != null)
		{
			base.Destroy();
			scene = null;
		}
	}

	#region Unity Callback
	public bool OnBack()
	{
		// With no current sub-scene, back is reported as not handled.
		if (currentScene == null)
			return false;

		return currentScene.OnBack();
	}
	#endregion
}
