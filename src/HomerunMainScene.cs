/*
 * Runs the home run main page as a sub-scene. Enter activates the main UI through the scene UI,
 * points its rank-reward and select-player callbacks at this class, refreshes the scene, and
 * registers a refresh that requests the ticket count again when the shop closes. Execute updates
 * the date countdown each time it runs. Exit drops the UI reference, deactivates the UI and
 * removes the shop-close registration before the base exit.
 */
using UnityEngine;

public class HomerunMainScene : HomerunSubScene
{
    private HomerunMainSceneUI homerunMainUI;

    //------------------------------------------------
    //- Constructor
    //------------------------------------------------
    public HomerunMainScene(HomerunScene root)
        : base(root, Type.HomerunMain)
    {
    }

    //------------------------------------------------
    //- Initialize / Clear
    //------------------------------------------------
    public override void Enter()
    {
        base.Enter();

        this.homerunMainUI = this.sceneUI.ActiveHomerunMainUI();
        // Activation can return null, which is why every later refresh here checks homerunMainUI
        // first.
        if(null != this.homerunMainUI)
        {
            this.homerunMainUI.onClickRankRewardInfo = OnClickRankRewardInfo;
            this.homerunMainUI.onClickSelectPlayer = OnClickSelectPlayer;
        }

        // 상태를 갱신 해 줌..
        this.scene.RefreshUI();

        // Registered under the key HomerunTicket so that Exit can remove it by the same key; when
        // the shop closes, a ticket request is sent through sceneProtocol.
        RefreshUI.Register("HomerunTicket", RefreshType.Shop_Close, () => {
            OnRefreshHomerunTicket();
        }, false);

        AppSound.PlayRandomBGM();
    }

    public override void Execute()
    {
        base.Execute();

        UpdateDateInfo();
    }

    public override void Exit()
    {
        // Cleared first, so the null-guarded refresh methods stop reaching the UI while it is
        // being deactivated.
        this.homerunMainUI = null;
        this.sceneUI.InactiveHomerunMainUI();

        RefreshUI.Remove("HomerunTicket");

        base.Exit();
    }

    public override bool OnBack()
    {
        homerunMgr.Cleanup();
        return false;
    }

    //------------------------------------------------
    //- Public Methods..
    //------------------------------------------------
    /// 타이틀..
    public void ApplyMainUI()
    {
        if(null == this.homerunMainUI)
        {
            return;
        }
        this.homerunMainUI.RefreshMainPage( this );
    }

    /// <summary>
    /// Same work as ApplyMainUI, but it also reports whether a UI was present to refresh.
    /// </summary>
    public bool RefreshMainUI()
    {
        if(null == this.homerunMainUI)
        {
            return false;
        }

        this.homerunMainUI.RefreshMainPage( this );
        return true;
    }

    //------------------------------------------------
    // 표 정보 갱신..
    public void UpdateTicketInfo()
    {
        if(null != this.homerunMainUI)
        {
            this.homerunMainUI.UpdateTicketInfo();
        }
    }

    private void UpdateDateInfo()
    {
        if(null != this.homerunMainUI)
        {
            this.homerunMainUI.UpdateDateInfo();
        }
    }

    //------------------------------------------------
    //- Private/Protected Methods..
    //------------------------------------------------
    private void OnClickRankRewardInfo()
    {
        // Ok sound.
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

        HomerunRankRewardBoxUI.OpenDialog(this.homerunMgr);
    }

    private void OnClickSelectPlayer()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

        // The manager's state is set to Start before the switch to the HomerunStart sub-scene.
        this.homerunMgr.OnStatus( Homerun.HomerunState.Start );
        this.sceneMgr.ChangeState( HomerunSubScene.Type.HomerunStart, true );
    }

    private void OnRefreshHomerunTicket()
    {
        sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
    }
}
