/*
 * Runs the start screen of the homerun mode as a sub-scene. Enter builds a batter lineup SetInfo
 * from the selected roster, shows the start UI, connects its button callbacks to this class,
 * resets buffs and registers a ticket refresh; Exit releases the UI and the registration. Refresh
 * reloads the lineup, buffs, default selections and top info, in that order. A lineup tap moves
 * the destination card in SetInfo, records the batter in the homerun manager and updates the
 * selected player panel. Starting a game requires a free ticket.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TeamManage;
using Manage;
using Utility = Manage.Utility;

public class HomerunStartScene : HomerunSubScene
{
    private HomerunStartSceneUI          homerunStartUI;
    


    //--------------------------------------------------------------------------------------------------------------------------------------
    public TeamManage.SetInfo           setInfo { get; private set; }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public HomerunStartScene(HomerunScene root) : base(root, HomerunSubScene.Type.HomerunStart)
    {
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public override void Enter()
    {
        base.Enter();

        // Lineup bookkeeping for the batters of the roster chosen in the manager's game settings;
        // OnClickLineupCard keeps its destination card as the current batter.
        setInfo = new TeamManage.SetInfo(ContentsType.HomeRunModeScene, homerunMgr.GetGameSetInfo().selectRoster, TeamManage.Roster.LineupType.Batter);
        
        homerunStartUI = sceneUI.ActiveHomerunStartUI();
        if(homerunStartUI != null)
        {
            homerunStartUI.onClickPitcherRightHand = OnClickPitcherRightHand;
            homerunStartUI.onClickPitcherLeftHand = OnClickPitcherLeftHand;
            homerunStartUI.onClickLineupCard = OnClickLineupCard;
            homerunStartUI.onClickSelectBuff = OnClickSelectBuff;
            homerunStartUI.onClickStartGame = OnClickStartGame;
        }

        if (homerunMgr.GetGameSetInfo() != null)
        {
            // Buffs start cleared each time the screen is entered.
            homerunMgr.GetGameSetInfo().ResetBuffInfo();
        }

        // Registered under the key "HomerunTicket", which Exit removes again; on the Shop_Close
        // refresh type it re-requests ticket data from the server.
        RefreshUI.Register("HomerunTicket", RefreshType.Shop_Close, OnRefreshHomerunTicket);

        scene.RefreshUI();
    }

    public override void Execute()
    {
        base.Execute();

        // Date info is updated on every Execute call, not only on Refresh.
        UpdateDateInfo();
    }

    public override void Exit()
    {
        homerunStartUI = null;
        sceneUI.InactiveHomerunStartUI();

        RefreshUI.Remove("HomerunTicket");

        base.Exit();
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // The manager status goes back to Main before the sub-scene switches to HomerunMain.
        homerunMgr.OnStatus(Homerun.HomerunState.Main);

        sceneMgr.ChangeState(HomerunSubScene.Type.HomerunMain, true);
       
        return true;
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public void Refresh()
    {
        // The lineup must be built first, because SetDefaultSelect highlights cards that
        // RefreshPlayerInfo creates. RefreshLineup already reports the first sorted player, and
        // SetDefaultSelect then replaces that choice with a stored batter if there is one.
        RefreshPlayerInfo();

        RefreshBuffItemInfo();
        SetDefaultSelect();

        if(null != homerunStartUI)
        {
            homerunStartUI.RefreshTopInfo(homerunMgr);
        }
    }

    public void RefreshPlayerInfo()
    {
        if(null == homerunStartUI)
        {
            return;
        }
        homerunStartUI.RefreshPlayerInfo(setInfo, GetPlayerBaseByBatterLineup());

    }

    public void RefreshBuffItemInfo()
    {

        if (null == homerunStartUI)
        {
            return;
        }
        homerunStartUI.RefreshBuffItemInfo();
    }

    public void UpdateDateInfo()
    {
        if (null != homerunStartUI)
        {
            homerunStartUI.UpdateDateInfo();
        }
    }

    public void UpdateTicketInfo()
    {
        if (null != homerunStartUI)
        {
            homerunStartUI.SetHomerunTicketInfo();
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------
    public void SetDefaultSelect()
    {
        // Resets the pitcher to right hand directly, which bypasses the UI handler's
        // already-selected check and its sound.
        OnClickPitcherRightHand();

        // This local setInfo is the manager's GameSetInfo, not the SetInfo property.
        Homerun.GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
        if (setInfo != null)
        {
            // A stored batter UID above 0 wins over the first sorted player, so returning to this
            // screen keeps the last pick.
            if(0 < setInfo.selectBatterUniqueID)
            {
                OnClickLineupCard(setInfo.selectBatterUniqueID);
                
            }
            else
            {
                SetSelectSortFirstPlayer();
            }
        }
    }

    private void SetSelectSortFirstPlayer()
    {
        // HomerunLineup에서 첫번째 선수 선택
        homerunStartUI.uiLineupInfo.SetSelectFirstPlayer();
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public void OnClickLineupCard(int nUniqueID)
    {
        PlayerBase player = null;
        // With no destination card yet, the tapped card is highlighted and, if found, becomes the
        // destination.
        if (setInfo.isDestCard == false)
        {
            homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard(nUniqueID, true, Card.SelectType.Dest);

            player = Singleton<CardManager>.Inst.FindCard(nUniqueID);
            if (player != null)
            {
                setInfo.SetDestInfo(player, setInfo.destSelType);
            }
        }
        else
        {
            // Tapping the current destination only re-highlights it and returns early, so neither
            // the manager nor the selected player panel is touched.
            if (setInfo.destUID == nUniqueID)
            {
                nUniqueID = setInfo.destUID;
                homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard(nUniqueID, true, Card.SelectType.Dest);
                return;
            }
            else
            {
                // Otherwise the old highlight is removed before the new one is set. For example,
                // with destination 12 and a tap on 30, card 12 is cleared, card 30 is highlighted
                // and 30 becomes the destination.
                homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard(setInfo.destUID, false, Card.SelectType.Dest);
                homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard(nUniqueID, true, Card.SelectType.Dest);

                player = Singleton<CardManager>.Inst.FindCard(nUniqueID);
                setInfo.SetDestInfo(player, setInfo.destSelType);
            }
        }

        // The tapped UID is recorded even when the first branch found no card; the panel shows
        // whatever destUID SetInfo now holds.
        homerunMgr.SetSelectBatterUID(nUniqueID);
        homerunStartUI.uiSelectPlayerInfo.Apply(setInfo.destUID);
    }
  
    private List<PlayerBase> GetPlayerBaseByBatterLineup()
    {
        return cardMgr.GetRosterBatters();
    }

    public void OnClickSelectBuff(int buffID, bool bActive)
    {
        Homerun.GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
        // buffID is cast straight to BuffItemEffectType, so it must be one of that enum's values.
        setInfo.ActiveBuffItem((BuffItemEffectType)buffID, bActive);
    }

    private void OnClickPitcherRightHand()
    {
        Homerun.GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
        setInfo.SetPitcherType(Homerun.SelectPitcherType.Right_Hand);
    }

    private void OnClickPitcherLeftHand()
    {
        Homerun.GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
        setInfo.SetPitcherType(Homerun.SelectPitcherType.Left_Hand);
    }

    public void OnClickStartGame()
    {
        // Only a count of exactly 0 blocks the start; the question box offers the shop, and
        // OnMessageItemShop opens it only on Ok.
        if (homerunMgr.GetBaseInfo().freeTicketCount == 0)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnMessageItemShop, NotiType.Question, Utility.GetString(914022),
            Utility.GetString(914041));
     
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);
        // Only a request is sent here; the sub-scene does not change in this method.
        sceneProtocol.OnSend_R_HOMERUNMODE_START();
    }

    private void OnMessageItemShop(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ShopPopUp.Open(3);
        }
    }

    private void OnRefreshHomerunTicket()
    {
        sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
    }
}
