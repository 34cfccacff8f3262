/*
 * Runs the hall of fame mission sub-scene. Enter switches the scene, shows the bottom bar,
 * activates HallofFameUI and requests the list from the server. Only the first Initialize hands
 * the UI the current entry count and the item-click handler. A ranking list uses
 * HallofFameManager's cached weekly data when it exists; otherwise a rank request is sent.
 * Clicking a user in a ranking box requests that user's lineup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HallofFame : MissionSubScene
{
    private HallofFameUI ui = null;

    /// <summary>
    /// Set by the first Initialize and never cleared in this class, so later Enters skip ui.Apply.
    /// </summary>
    private bool bOnce;

    public HallofFame(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.HallofFame, bRootScene, bBackScene)
    {

    }

    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(954000));

        ui = sceneUI.ActiveUI(Type.HallofFame) as HallofFameUI;

        sceneProtocol.OnSend_R_HALLOFFAME_LIST();

        // Runs right after the list request is sent, so the count comes from whatever data the
        // manager already holds.
        Initialize();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.HallofFame);

        // With ui cleared, RefreshTotalRank ignores calls that arrive after Exit.
        ui = null;

        base.Exit();
    }

    bool Initialize()
    {
        if (!bOnce)
        {
            ui.Apply(Singleton<HallofFameManager>.Inst.GetData().Count, OnItemClick);

            bOnce = true;
        }

        return true;
    }

    public void StateChange(Type type)
    {
        scene.StateChange(type);
    }

    public void RefreshTotalRank()
    {
        if (null != ui)
            ui.RefreshTotalRank(Singleton<HallofFameManager>.Inst.GetData());
    }

    public void RefreshRankingList(HallofFameManager.TYPE type, int subType)
    {
        var data = Singleton<HallofFameManager>.Inst.GetWeeklyData(type, Singleton<HallofFameManager>.Inst.Weekly, subType);

        // On a cache miss the request is sent with the type, the subtype and the weekly value cast
        // to byte, and no box opens here.
        if (data == null)
        {
            sceneProtocol.OnSend_R_HALLOFFAME_RANK((byte)type, subType, (byte)Singleton<HallofFameManager>.Inst.Weekly);
        }
        else
        {
            // WEEKLY opens the weekly box; every other type opens the total box.
            if (type == HallofFameManager.TYPE.WEEKLY)
            {
                HallofFameWeeklyRankingBox.Open(subType, data, OnClickUserLineupView);
            }
            else
            {
                HallofFameTotalRankingBox.Open(subType, data, OnClickUserLineupView);
            }
        }
    }

    public void OnItemClick(HallofFameManager.TYPE type, int subType)
    {
        RefreshRankingList(type, subType);
    }

    public void RecvReward(int totalvalue, List<HallofFameRankingData> datalist)
    {
        HallofFameRewardBox.Open(totalvalue, datalist);
    }

    void OnClickUserLineupView(int nUserKey, byte btUserDevision)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(nUserKey, btUserDevision);
    }
}
