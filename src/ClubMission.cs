/*
 * Runs the club mission sub-scene. On Enter it opens ClubMissionUI and connects the UI's reward,
 * move and receive-all callbacks to server requests or scene moves. It then asks the server for
 * mission info. Whenever the shop closes, the info request is sent again, until Exit removes that
 * registration.
 */
using UnityEngine;
using Manage;

public class ClubMission : MissionSubScene
{
    public ClubMissionUI ui = null;

    public ClubMission(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, MissionSubScene.Type.ClubMission, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(955000));

        ui = sceneUI.ActiveUI(MissionSubScene.Type.ClubMission) as ClubMissionUI;

        if (null != ui)
        {
            ui.onClickReward_Daily  = OnClickReward_Daily;
            ui.onClickReward_Weekly = OnClickReward_Weekly;
            ui.onClickMove          = OnClickMove;
            ui.onClickRecieveAll    = OnClickRecieveAll;
        }

        // Registered under the key "ClubMission", and Exit removes the same key.
        RefreshUI.Register("ClubMission", RefreshType.Shop_Close, OnShopRefresh);

        sceneProtocol.OnSend_R_CLUB_MISSION_INFO();
    }

    public override void Exit()
    {
        RefreshUI.Remove("ClubMission");

        ui = null;
        sceneUI.Inactive<ClubMissionUI>(5);

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public void Apply()
    {
    }

    private void OnClickReward_Daily(System.Collections.Generic.List<int> uIDs)
    {
        sceneProtocol.OnSend_R_CLUB_MISSION_REWARD(uIDs);
    }

    private void OnClickReward_Weekly(System.Collections.Generic.List<int> uIDs)
    {
        sceneProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(uIDs);
    }

    private void OnClickMove(int scene, int subScene)
    {
        AppMove.Action(scene, subScene);
    }

    private void OnClickRecieveAll(Club.Mission.ClubMissionType type)
    {
        // The manager decides which missions of this type can be claimed. A null or empty list
        // sends nothing, and only the Daily and Weekly types have a request to send.
        System.Collections.Generic.List<int> targetList = Singleton<ClubManager>.Inst.mission.GetClearReward(type);
        if (null == targetList)
            return;

        if (0 < targetList.Count)
        {
            switch (type)
            {
            case Club.Mission.ClubMissionType.Daily:
                sceneProtocol.OnSend_R_CLUB_MISSION_REWARD(targetList);
                break;
            case Club.Mission.ClubMissionType.Weekly:
                sceneProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(targetList);
                break;
            }
        }
    }

    private void OnShopRefresh()
    {
        sceneProtocol.OnSend_R_CLUB_MISSION_INFO();
    }
}
