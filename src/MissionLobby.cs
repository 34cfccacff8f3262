using System;

/// <summary>
///  파일명  : MissionLobby.cs
///  기  능  : 미션 로비화면을 관리한다.
/// </summary>
public class MissionLobby : MissionSubScene {

    private MissionLobbyUI ui;
    public MissionLobby(MissionScene root, bool bRootScene, bool bBackScene) : base(root, MissionSubScene.Type.Lobby, bRootScene, bBackScene) {
    }

    /// <summary>
    /// The UI is bound before the lobby request so Refresh has a target when the reply arrives.
    /// </summary>
    public override void Enter() {
        base.Enter();
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(951000));

        ui = sceneUI.ActiveUI(MissionSubScene.Type.Lobby) as MissionLobbyUI;
        ui.SceneChangeAction = StateChange;

        //로비 정보를 요청한다.
        this.sceneProtocol.OnSend_A_MISSION_LOBBY_INFO();
    }
    /// <summary>
    /// The ui reference is cleared on exit so a late lobby reply is dropped by the null check in
    /// Refresh.
    /// </summary>
    public override void Exit() {
        sceneUI.InActiveUI(MissionSubScene.Type.Lobby);
        ui = null;
        base.Exit();
    }

    /// <summary>
    ///  상태를 변경한다.
    /// </summary>
    public void StateChange(MissionSubScene.Type type) {
        scene.StateChange(type);
    }
    
    /// <summary>
    /// 현재 진행도 정보를 표시한다.
    /// </summary>
    public void Refresh(int daily, int achievement, int collection) {
        if (ui == null)
            return;

        ui.ApplyLobby(daily, achievement, collection);
    }
}
