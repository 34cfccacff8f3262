/*
 * Result sub-scene of the season home run derby. Enter shows the result UI and the result popup,
 * and the UI's action sets the season back to Playing and changes to SeasonMain. Exit hides the UI
 * and clears the derby data.
 */
using System;
using UnityEngine;
using Match;

public class SeasonHRDerbyResultScene : SeasonSubScene
{
    public SeasonHRDerbyResultScene(SeasonScene root) : base(root, Type.HRDerbyResult)
    {
    }

    SeasonHRDerbyResultSceneUI hrDerbyResultUI { get; set; }

    public override void Enter()
    {
        base.Enter();

        hrDerbyResultUI = sceneUI.ActiveHRDerbyResultUI();

        if (null != hrDerbyResultUI)
        {
            hrDerbyResultUI.onAction = this.OnNextPage;
            hrDerbyResultUI.Apply(seasonMgr);
        }

        SeasonHRDerbyResultBoxUI.Open(null, true);
    }
    public override void Exit()
    {
        base.Exit();

        sceneUI.InactiveHRDerbyResultUI();
        seasonMgr.ClearHomerunDerby();

        // Refreshed on leaving because the derby's end may have changed the user's money.
        MainTopUI.RefreshMyMoney();
    }

    /// <summary>
    /// Back never leaves this scene; it only plays a sound, shows a notice and reports the press as
    /// handled.
    /// </summary>
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MessageUI.Active(910978, -1, true, false, null, true); // 본 페이지를 이탈할 수 없습니다.
        return true;
    }

    private void OnNextPage()
    {
        this.seasonMgr.OnStatus(SeasonStatus.Playing);
        this.sceneMgr.ChangeState(Type.SeasonMain, false);
    }
}
