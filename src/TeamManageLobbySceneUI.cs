/*
 * Hosts the lobby menu. Init builds a TeamManageLobbySelectUI from a prefab under
 * goRoot_TeamManageLobby. Apply refreshes it and wires its click back here. Each click plays a UI
 * sound and is passed on through onClickScene with bForce left false.
 */
using System;
using UnityEngine;

public class TeamManageLobbySceneUI : UIBase
{
    #region Constant
    #endregion

    #region Static
    #endregion

    [SerializeField]
    private GameObject goRoot_TeamManageLobby;
    private TeamManageLobbySelectUI uiLobbySelect = null;

    #region Callback
    public dgClickSceneType onClickScene = null;
    public delegate void dgClickSceneType(TeamManageSubScene.Type tabType, bool bForce = false);
    #endregion

    #region UI Function
    public override void Init()
    {
        base.Init();

        this.uiLobbySelect = UIBase.MakeUI<TeamManageLobbySelectUI>(
            this.goRoot_TeamManageLobby,
            new UIResc(AppResc.prefab_TMLobbySelect), true);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Rewires the callback on every Apply; nothing happens if Init has not built the select UI.
    /// </summary>
    public void Apply()
    {
        if (null != this.uiLobbySelect)
        {
            this.uiLobbySelect.Apply();
            this.uiLobbySelect.onClickAction = OnClickSceneType;
        }
    }

    public void Adjust() { }

    public void Refresh() { }
    #endregion

    #region Event Function
    public void OnClick_Back() { }

    public void OnClickSceneType(TeamManageSubScene.Type type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickScene)
        {
            onClickScene(type);
        }
    }
  
    #endregion
}
