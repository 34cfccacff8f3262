using Club;
using Manage;
using Utility = Manage.Utility;
using System;
using UnityEngine;

/// <summary>
/// Match-start sub-scene; it only shows the start UI, and back handling is left to the default.
/// Like the simulation and result, it stays off the back stack: entered again, it plays the match
/// again.
/// </summary>
public class ClubOccupyMatchStartScene : ClubSubScene
{
	public ClubOccupyMatchStartScene(ClubScene root)
		: base(root, Type.OccupyMatchStart, false, false)
	{
	}

    #region Fields

    public ClubOccupyMatchStartSceneUI subSceneUI { get; private set; }

    #endregion

    #region Override

    public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(970600));

        subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyMatchStartSceneUI>(ClubSceneUI.UIType.OccupyMatchStart);
        subSceneUI.Apply();

        // Hidden right after Apply; this scene never shows it again itself.
        UIUtil.SetActive(subSceneUI, false);
    }

	/// <summary>
	/// The match start hands on to the simulated match, which plays the teams its reply built.
	/// </summary>
	public override void Execute()
	{
		ClubInterface.OnMoveSubScene(ClubSceneState.OccupySimul);
	}

	public override void Exit()
	{
		subSceneUI = null;
		if (null != sceneUI)
			sceneUI.InactiveClubSceneUI<ClubOccupyMatchStartSceneUI>(ClubSceneUI.UIType.OccupyMatchStart);

		base.Exit();
	}

	public override bool OnBack()
	{
        return false;
	}

    #endregion
}
