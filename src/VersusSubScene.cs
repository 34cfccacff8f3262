/*
 * Base state for every versus sub-scene. It holds the owning scene and the sub-scene type, gives
 * access to the scene's UI, manager and protocol and to global singletons, and provides empty
 * virtual hooks that subclasses override.
 */
using System;
using UnityEngine;

public class VersusSubScene : IState, VersusMode.IRefresh
{
	public enum Type
	{
		VersusMain,         // 메인
		VersusAction,       // 실제 경기
		VersusSimul,        // 시뮬레이션 경기
		FriendShipMain,        // 친선전 메인
		FriendShipResult,   // 친선전 결과
		MatchStart,      //경기 시작 
		MatchFinish,     //경기 종료
		MatchResult,    //경기 결과
	}

	#region Field
	public VersusScene scene { get; private set; }
	public VersusSceneUI sceneUI { get { return scene.sceneUI; } }
	public VersusSceneManager sceneMgr { get { return scene.sceneMgr; } }
	public VersusSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public VersusManager versusMgr { get { return scene.versusMgr; } }
	
	public DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }
	public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }
	public Type sceneType { get; private set; }
	#endregion

	public VersusSubScene(VersusScene root, Type type)
	{
		scene = root;
		sceneType = type;
	}

	#region Virtual Func
	public virtual void Enter()
	{
		Debug.Log(string.Format("[VERSUS] sub.scene.{0} enter!", sceneType.ToString())); 
		// The enum value is passed to AppScene.Change as an int, so the order of Type members
		// decides the number sent.
		AppScene.Change((int)sceneType);
	}

	public virtual void Exit()
	{
		Debug.Log(string.Format("[VERSUS] sub.scene.{0} exit!", sceneType.ToString()));
	}

	public virtual void Execute() { }

	public virtual bool OnBack() { return false; }

	public virtual void Refresh() { }

	public virtual void Adjust() { }
	#endregion

	/// <summary>
	/// Action and Simulation both map to MatchStart, and any other mode falls back to VersusMain.
	/// </summary>
	public static Type GetSceneType(Versus.eModeType modeType)
	{
		switch (modeType)
		{
			case Versus.eModeType.Action:
				return Type.MatchStart;
			case Versus.eModeType.Simulation:
				return Type.MatchStart;
		}

		return Type.VersusMain;
	}
}
