/*
 * Runs the daily-mission screen inside the mission scene. On entry it shows the mission UI, gives
 * it the claim-all callback and requests mission info. RecvInfo then passes the manager's mission
 * list, event data and completion count to the UI, with MissionItemAction as the callback for each
 * row. A row click claims a reward, claims the event reward or jumps to the mission's linked
 * screen. While the screen is open, closing the shop requests the info again; Exit removes that
 * hook and clears ui, so RecvInfo does nothing after exit.
 */
using System;
using System.Collections.Generic;

public class DailyMission : MissionSubScene
{
    public DailyMission(MissionScene root, bool bRootScene, bool bBackScene) : base(root, Type.Mission, bRootScene, bBackScene) { }

    private DailyMissionUI ui;

    public override void Enter()
	{
        base.Enter();
        AppScene.Change((int)sceneType);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(951001), null);
		ui = sceneUI.ActiveUI(Type.Mission) as DailyMissionUI;
        ui.AllReceiveAction = AllReceiveAction;
        // RecvInfo skips the refresh while ui is null, so ui is assigned before the info request
        // goes out.
        sceneProtocol.OnSend_R_DAILY_MISSION_INFO();
        RefreshUI.Register("DailyMission", RefreshType.Shop_Close, OnShopRefresh, false);
        // Each lineup total is cast to byte, which keeps only its low 8 bits.
        Net.GProtocol.OnSend_N_DAILY_UPDATE((byte)Manage.Utility.GetLineupTotalOverall(1), (byte)Manage.Utility.GetLineupTotalOverall(2));
    }

    public override void Exit()
    {
        // Removing the "DailyMission" key registered in Enter stops shop-close refreshes from
        // sending requests after this screen is gone.
        RefreshUI.Remove("DailyMission");
        sceneUI.InActiveUI(Type.Mission);
        ui = null;
        base.Exit();
    }

    public void RecvInfo()
    {
        if (ui != null)
            ui.Refresh(MissionDailyManager.Inst.m_missionDailyList, MissionDailyManager.Inst.m_EventmissionData, MissionItemAction, MissionDailyManager.Inst.GetCompleteCount());
    }

    /// <summary>
    /// Collects the UID of every mission in the Reward state and claims them all in one request.
    /// For example, states Reward, Doing, Reward send two UIDs. With none, nothing is sent.
    /// </summary>
    public void AllReceiveAction()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < MissionDailyManager.Inst.m_missionDailyList.Count; i++)
        {
            if (MissionDailyManager.Inst.m_missionDailyList[i].eState == MissionDailyData.MissionDailyState.Reward)
                list.Add(MissionDailyManager.Inst.m_missionDailyList[i].m_data.nUID);
        }
        if (list.Count > 0)
        {
            sceneProtocol.OnSend_R_DAILY_MISSION_REWARD(list);
        }
    }

    /// <summary>
    /// A null data marks the event row, because the event overload of DailyMissionItem.Apply stores
    /// no mission. Mission rows claim when in the Reward state and otherwise open their linked
    /// screen.
    /// </summary>
    private void MissionItemAction(MissionDailyData data)
    {
        if (data != null)
        {
            List<int> list = new List<int>();
            list.Add(data.m_data.nUID);
            if (data.eState == MissionDailyData.MissionDailyState.Reward)
            {
                sceneProtocol.OnSend_R_DAILY_MISSION_REWARD(list);
            }
            else
            {
                MissionDailyMove(data);
            }
        }
        else if (MissionDailyManager.Inst.m_EventmissionData.nCurCount >= MissionDailyManager.Inst.m_EventmissionData.nMaxCount)
        {
            sceneProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD();
        }
    }

    private void MissionDailyMove(MissionDailyData data)
    {
        if (data != null)
            AppMove.Action(data.m_data.nLink_Type, data.m_data.nLink_SubType);
    }

    private void OnShopRefresh()
    {
        sceneProtocol.OnSend_R_DAILY_MISSION_INFO();
    }
}
