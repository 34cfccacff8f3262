/*
 * Lays out the lobby menu tiles and the lobby event marker. Init and Apply walk the tile array by
 * BTN value, so slot i is set up as menu (BTN)i and the array needs at least BTN.Max entries; null
 * slots are skipped. Tile clicks flow through OnClickAction to onClickAction.
 */
using System;
using UnityEngine;
using App;
using Net;
using Manage;

public class TeamManageLobbySelectUI : UIBase
{
    #region Field
    /// <summary>
    /// The values double as indexes into uiTeamManageLobbyItemList; Max is the count, and no tile
    /// uses it.
    /// </summary>
    public enum BTN : int
    {
        Roster_A = 0,       
        Roster_B,
        PlayerUpgrade,          
        PlayerTrade,
        PlayerInven,
        EquipManage,

        Max
    }
    #endregion

    #region Collect List
    [SerializeField]
    private TeamManageLobbyItemUI[] uiTeamManageLobbyItemList = null;
    
    // 이벤트
    [SerializeField]
    private GameObject go_EventGroup;
    #endregion

    public System.Action<TeamManageSubScene.Type> onClickAction;

    public override void Init()
    {
        base.Init();

        for (int i = 0; i < (int)BTN.Max; ++i )
        {
            if ( null != uiTeamManageLobbyItemList[i] )
            {
                uiTeamManageLobbyItemList[i].Init();
            }
        }

        UIUtil.SetActive(this.go_EventGroup, false);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        for (int i = 0; i < (int)BTN.Max; ++i)
        {
            if (null != uiTeamManageLobbyItemList[i])
            {
                uiTeamManageLobbyItemList[i].Apply((BTN)i);
                uiTeamManageLobbyItemList[i].onClickAction = OnClickAction;
            }
        }

        SetEventGroup();
    }

    /// <summary>
    /// Uses the same rule as the tile marker: the group shows only when eventEnchantRate is above
    /// 100.
    /// </summary>
    private void SetEventGroup() 
    {
        bool bActiveEvent = false;      
        bActiveEvent = (100 >= Singleton<TrainingManager>.Inst.lobbyData.eventEnchantRate) ? false : true;            
        UIUtil.SetActive(go_EventGroup, bActiveEvent);
    }
    #region Event Function
    public void OnClickAction(TeamManageSubScene.Type btn)
    {    
        if (null != onClickAction)
        {   
            onClickAction(btn);
        }
    }

    /// <summary>
    /// Sends the event popup request with the current language cast to a byte and 0.
    /// </summary>
    public void OnClickEvent()
    {
        GProtocol.OnSend_R_EVENT_POPUP_INFO((byte)GameSetting.Language, 0);
    }
    #endregion
}
