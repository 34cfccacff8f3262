/*
 * Runs the achievement sub-scene inside the mission scene and sends reward requests for it. Enter
 * swaps the background, activates the achievement UI, gives it the single-reward and claim-all
 * callbacks, and then requests achievement info. Exit clears the UI reference, so Refresh does
 * nothing between scenes. Both reward paths send parallel lists of achievement UIDs and clear
 * levels through the same protocol call.
 */
using UnityEngine;
using Manage;
using System.Collections.Generic;

public class Achievement : MissionSubScene
{
    AchievementUI ui;

    /// <summary>
    /// 업적 퀘스트 생성자
    /// </summary>
    /// <param name="root">부모</param>
    /// <param name="bRootScene">같은씬내에서 Root씬인가</param>
    /// <param name="bBackScene">Back될경우 다시 호출할 씬인가</param>
    public Achievement(MissionScene root, bool bRootScene, bool bBackScene) 
        : base(root, MissionSubScene.Type.Achievement, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        // 메인 배경 변경
        AppScene.Change((int)sceneType);
        // 서브 배경 변경
        ui = sceneUI.ActiveUI(MissionSubScene.Type.Achievement) as AchievementUI;

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(952000));

        // The callbacks are bound before the info request goes out, so the UI can claim rewards as
        // soon as it shows data.
        ui.Apply(SendReward, AllReward);
        sceneProtocol.OnSend_R_ACHIEVEMENT_INFO();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(MissionSubScene.Type.Achievement);
        ui = null;
        base.Exit();
    }

    public void Refresh()
    {
        // ui is set only between Enter and Exit, so a refresh that arrives outside that window is
        // ignored.
        if (ui != null)
        {
            ui.Refresh();
        }
    }

    public void SendReward(int uid, int clearlevel)
    {
        // The reward request takes parallel lists, so a single claim is wrapped as one UID and one
        // clear level.
        List<int> listUID = new List<int>();
        List<int> listClearLevel = new List<int>();

        listUID.Add(uid);
        listClearLevel.Add(clearlevel);

        sceneProtocol.OnSend_R_ACHIEVEMENT_REWARD(listUID, listClearLevel);
    }

    /// <summary>
    /// Collects every claimable tier across all achievements into one request, and sends nothing if
    /// no tier can be claimed.
    /// </summary>
    private void AllReward()
    {
        List<int> listUID = new List<int>();
        List<int> listClearLevel = new List<int>();
        var iter = Singleton<AchievementManager>.Inst.m_achieveList.GetEnumerator();
        while (iter.MoveNext())
        {
            // An entry with a clear level of 5 or more has no unclaimed tier among indexes 0 to 4.
            if (iter.Current.Value.nClearLevel >= 5)
            {
                continue;
            }

            // Walks up from the current clear level while the progress meets each condition. With
            // clear level 2, conditions [10,20,30,40,50] and progress 35, index 2 adds one pair
            // and index 3 breaks. Each met tier adds the entry's UID and its nClearLevel.
            for (var i = iter.Current.Value.nClearLevel; i < 5; i++)
            {
                if (iter.Current.Value.missionAchieveData.nMission_Condition[i] <= iter.Current.Value.nProgress)
                {
                    listUID.Add(iter.Current.Value.UID);
                    listClearLevel.Add(iter.Current.Value.nClearLevel);
                }
                else
                {
                    break;
                }
            }
        }

        if (listUID.Count > 0)
            sceneProtocol.OnSend_R_ACHIEVEMENT_REWARD(listUID, listClearLevel);
    }
}
