/*
 * Manages the UI panels of the versus scene through slots indexed by UIType. Init creates Max
 * slots before the base setup runs. Each Active method loads a panel by its resource path into its
 * slot and logs an error when nothing comes back. Each Inactive method returns the panel that was
 * in that slot. The mode panel uses the VersusMain index, so it shares that slot with the main
 * panel.
 */
using UnityEngine;

public class VersusSceneUI : UIManager
{
	/// <summary>
	/// These values are slot indices, and Max is the slot count, so a new panel needs a value below
	/// Max and Max must be raised.
	/// </summary>
	public enum UIType
	{
		VersusMain				= 0,
		FriendShipMain			= 1,
		FriendShipResult		= 2,
		MatchStart				= 3,
		MatchResult				= 4,
		Max						= 5,
	}

	public override void Init()
	{
		// The slots must exist before base.Init runs, so this call comes first.
		NewBases((int)UIType.Max);
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public FriendShipMatchMainUI ActiveFriendMainUI()
	{
		// The friendship main panel loads from the FriendShipMatch folder, while the other panels
		// load from Versus.
		FriendShipMatchMainUI ui = Active<FriendShipMatchMainUI>((int)VersusSceneUI.UIType.FriendShipMain, new UIResc("FriendShipMatch/FriendShipMatchMainUI"));
		if (null == ui) Debug.LogErrorFormat("[VERSUS] mainUI active is failed!");
		return ui;
	}
	public FriendShipMatchMainUI InactiveFriendMainUI()
	{
		return Inactive<FriendShipMatchMainUI>((int)VersusSceneUI.UIType.FriendShipMain);
	}

	public FriendShipMatchResultSceneUI ActiveFriendResultUI()
	{
		FriendShipMatchResultSceneUI ui = Active<FriendShipMatchResultSceneUI>((int)VersusSceneUI.UIType.FriendShipResult, new UIResc("Versus/FriendShipMatchResultSceneUI"));
		if (null == ui) Debug.LogError("[VERSUS] ResultUI Active is Failed!");
		return ui;
	}
	public FriendShipMatchResultSceneUI InactiveFriendResultUI()
	{
		return Inactive<FriendShipMatchResultSceneUI>((int)VersusSceneUI.UIType.FriendShipResult);
	}

	public VersusMainSceneUI ActiveVersusMainUI()
	{
		VersusMainSceneUI ui = Active<VersusMainSceneUI>((int)VersusSceneUI.UIType.VersusMain, new UIResc("Versus/VersusMainSceneUI"));
		if (null == ui) Debug.LogErrorFormat("[VERSUS] mainUI active is failed!");
		return ui;
	}
	public VersusMainSceneUI InactiveVersusMainUI()
	{
		return Inactive<VersusMainSceneUI>((int)VersusSceneUI.UIType.VersusMain);
	}

	public VersusModeSceneUI ActiveVersusModeUI()
	{
		// Uses the VersusMain slot index, not an index of its own.
		VersusModeSceneUI ui = Active<VersusModeSceneUI>((int)VersusSceneUI.UIType.VersusMain, new UIResc("Versus/VersusModeSceneUI"));
		if (null == ui) Debug.LogErrorFormat("[VERSUS] modeUI active is failed!");
		return ui;
	}
	public VersusModeSceneUI InactiveVersusModeUI()
	{
		return Inactive<VersusModeSceneUI>((int)VersusSceneUI.UIType.VersusMain);
	}

	public VersusMatchStartSceneUI ActiveMatchStartUI()
	{
		VersusMatchStartSceneUI ui = Active<VersusMatchStartSceneUI>((int)VersusSceneUI.UIType.MatchStart, new UIResc("Versus/VersusMatchStartSceneUI"));
		if (null == ui) Debug.LogErrorFormat("[VERSUS] ActionWaitUI active is failed!");
		return ui;
	}
	public VersusMatchStartSceneUI InactiveMatchStartUI()
	{
		return Inactive<VersusMatchStartSceneUI>((int)VersusSceneUI.UIType.MatchStart);
	}

	public VersusMatchResultSceneUI ActiveMatchResultUI()
	{
		VersusMatchResultSceneUI ui = Active<VersusMatchResultSceneUI>((int)VersusSceneUI.UIType.MatchResult, new UIResc("Versus/VersusMatchResultSceneUI"));
		if (null == ui) Debug.LogErrorFormat("[VERSUS] MatchResultUI active is failed!");
		return ui;
	}
	public VersusMatchResultSceneUI InactiveMatchResultUI()
	{
		return Inactive<VersusMatchResultSceneUI>((int)VersusSceneUI.UIType.MatchResult);
	}
}
