/*
 * Shows the occupation match result: Enter fills the result UI from the occupy manager and wires
 * its Next button, and Next moves the club on to the occupation field.
 */
using Club;
using Manage;
using Utility = Manage.Utility;
using System;
using UnityEngine;

public class ClubOccupyMatchResultScene : ClubSubScene
{
	public ClubOccupyMatchResultScene(ClubScene root)
		: base(root, Type.OccupyMatchResult, false, false)
	{
	}

	#region Fields

	public ClubOccupyMatchResultSceneUI subSceneUI { get; private set; }
    Club.OccupyManager occupyMgr { get { return clubMgr.occupyMgr; } }

    #endregion

    #region Override

    public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(970600));

		subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyMatchResultSceneUI>(ClubSceneUI.UIType.OccupyMatchResult);
        subSceneUI.Apply(occupyMgr);
        subSceneUI.onClickNext = OnClickNext;

        // The UI is hidden and then shown straight away by Initialize, after Apply has already
        // filled it.
        UIUtil.SetActive(subSceneUI, false);
		Initialize();
	}

	public override void Exit()
	{
		subSceneUI = null;
		if (null != sceneUI)
			sceneUI.InactiveClubSceneUI<ClubOccupyMatchResultSceneUI>(ClubSceneUI.UIType.OccupyMatchResult);

		base.Exit();
	}

	/// <summary>
	/// Back is consumed: a notice is shown and the press is reported as handled.
	/// </summary>
	public override bool OnBack()
	{
        MessageUI.Active(970615);
		return true;
	}

    #endregion

    #region Method

    bool Initialize()
    {
        UIUtil.SetActive(subSceneUI, true);
		return true;
	}

	public void Refresh()
	{
	}

	#endregion

	#region Callback
	void OnClickNext()
    {
        // The club status is set to OccupyField before the sub-scene change.
        clubMgr.OnStatus(ClubSceneState.OccupyField);
        sceneMgr.Change(ClubSubScene.Type.OccupyField);
    }

	#endregion
}
