/*
 * Runs the all-star game sub-scene. On entry it activates the all-star UI, hooks that UI's start
 * callback and fills it from the season manager; on exit it drops the reference and hides that UI.
 * Starting the game first asks for confirmation in a play-select box. In quick play outside test
 * mode it then takes the first quick ticket the user owns, and finally sends the all-star start
 * request. Back plays a cancel sound and returns to the season main state.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Manage;
using Season;

public class SeasonAllStarGameScene : SeasonSubScene
{
    public SeasonAllStarGameScene(SeasonScene root) : base(root, SeasonSubScene.Type.AllStarGame) { }

    // ========================================================================== //
    SeasonAllStarGameSceneUI allStarUI;

    public override void Enter()
    {
        base.Enter();

        // When the scene UI yields no all-star UI, the start hook and Apply are skipped.
        allStarUI = sceneUI.ActiveAllStarGameUI();
        if (null != allStarUI)
        {
            allStarUI.onStartGame = OnStartAllStarGame;
            allStarUI.Apply(seasonMgr);
        }
    }

    public override void Exit()
    {
        if (null != allStarUI)
        {
            allStarUI = null;
        }
        sceneUI.InactiveAllStarGameUI();

        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        scene.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
        return true;
    }

    void OnStartAllStarGame()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SeasonMatchPlaySelectBoxUI.Open(OnStartAllStarGameEx);
    }

    void OnStartAllStarGameEx(MsgID id)
    {
        // Any answer other than Ok, such as cancel, ends here without sending anything.
        if (id != MsgID.Ok) return;

        // Zero is sent as the ticket id whenever quick play is off or test mode is on.
        int uniqueID = 0;
        if (!SeasonAutoTool.isTest && seasonMgr.playQuick)
        {
            List<ItemData> items = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
            if (0 < items.Count)
            {
                uniqueID = items[0].nUniqueID;
            }
            else
            {
                // With quick play on but no ticket owned, a notice box is shown and no start
                // request goes out.
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, (int)Message.SEASON_WINTITLE_DONT_OPEN_QUICKTICKET, (int)Message.SEASON_TEXT_DONT_OPEN_QUICKTICKET);
                return;
            }
        }

        App.Utility.Assert(seasonMgr.isPlayAllStar);
        App.Utility.Assert(seasonMgr.isPennantRace);

        sceneProtocol.OnSend_R_SEASON_ALLSTAR_START(seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, uniqueID);
    }
}
