/*
 * A view for the trade screen that keeps the roster list, target list, sort, info and suggest
 * panels and forwards the scene's calls to them. The scene installs its handlers through
 * setter-only properties, and each setter passes the delegate on to a child panel. Init copies the
 * two detail delegates into the lists before starting the children, so those two must be set
 * before Init runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTradeSceneUI : UIBase
{
    public delegate bool dgOnIsEvent();

    public dgOnIsEvent onBackScene;

    [SerializeField] PlayerTradeRosterListUI rosterLst;
    [SerializeField] PlayerTradeTargetListUI targetLst;
    [SerializeField] PlayerTradeSortUI sort;
    [SerializeField] PlayerTradeInfoUI info;
    [SerializeField] PlayerTradeSuggestUI suggest;

    [SerializeField] GameObject goGuideGroup;

    public dgOnUIEventArg1 onDetailRosterList;
    public dgOnUIEventArg1 onDetailTargetList;

    public dgOnUIEvent onClickAction;

    /// <summary>
    /// onDetailRosterList and onDetailTargetList are copied here by value. Assigning them after
    /// Init does not reach the lists unless Init runs again.
    /// </summary>
    public override void Init()
    {
        if (null != rosterLst)
        {
            this.rosterLst.dgOnDetail = this.onDetailRosterList;
            this.rosterLst.Init();
        }

        if (null != targetLst)
        {
            this.targetLst.dgOnDetail = this.onDetailTargetList;
            this.targetLst.Init();
            this.targetLst.Setup();
        }

        if (null != sort)
        {
            this.sort.Init();
        }

        if (null != info)
        {
            this.info.Init();
        }

        if (null != rosterLst)
        {
            UIUtil.SetActive(this.rosterLst, true);
        }
        
        if (null != targetLst)
        {
            UIUtil.SetActive(this.targetLst, true);
        }

        if (null != sort)
        {
            UIUtil.SetActive(this.sort, true);
        }

        if (null != info)
        {
            UIUtil.SetActive(this.info, true);
        }

        // The suggest panel is initialized but not activated here; SetActive_SuggestUI shows it
        // later.
        if (null != suggest)
        {
            suggest.Init();
        }
    }

    /// <summary>
    /// The suggest panel is not cleared here, only the other four.
    /// </summary>
    public override void Clear()
    {
        if (null != rosterLst)
        {
            this.rosterLst.Clear();
        }

        if (null != targetLst)
        {
            this.targetLst.Clear();
        }

        if (null != sort)
        {
            this.sort.Clear();
        }


        if (null != info)
        {
            this.info.Clear();
        }
    }

    public override bool Shuts()
    {
        return false;
    }

    public void OnClick_Back()
    {
        if (null != this.onBackScene)
        {
            this.onBackScene.Invoke();
        }
    }

    /// <summary>
    /// Only offerCnt, the total points and the average overall are passed to the popup.
    /// </summary>
    public void OpenPopupUI(int regCnt, int offerCnt, int totalOverallPoint, int averageOvall, PlayerTradePopupUI.OnClickTrade dg)
    {
        PlayerTradePopupUI.Open(offerCnt, totalOverallPoint, averageOvall, dg);
    }

    /// <summary>
    /// When hiding, it returns before Apply, so the data and callbacks are passed in only when the
    /// panel is shown.
    /// </summary>
    public void SetActive_SuggestUI(
        bool active, 
        List<TradeSuggestData> lstData = null, PlayerTradeSuggestUI.dgOnClickEventIndex dgselect = null,
        dgOnUIEventArg1 dgreoffer = null, bool reoffer = false)
    {
        this.suggest.SetActive(active);
        if (false == active)
        { return; }

        this.suggest.Apply(lstData, dgselect, dgreoffer, reoffer);
    }

    /// <summary>
    /// The auto-select buttons are enabled according to how many roster players are listed, not how
    /// many are selected.
    /// </summary>
    public void Apply_RosterList(List<PlayerBase> lst, List<int> lstSelectPlayer)
    {
        this.rosterLst.Apply(lst, lstSelectPlayer);
        targetLst.SetEnable_AutoSelectGroup(lst.Count);
    }

    /// <summary>
    /// enable is true when there are no players. The roster list gets the flag, and the sort panel
    /// gets its inverse, which turns its filter and sort buttons off while there is nothing to
    /// sort.
    /// </summary>
    public void SetEnableEmptyGroup(bool enable)
    {
        this.rosterLst.SetEnable(enable);
        this.sort.SetEnable(!enable);
    }

    public void SetSelected_RosterList(int uid, bool active)
    {
        this.rosterLst.SetSelected(uid, active);
    }

    public void SetSelectedAll_RosterList(bool active)
    {
        this.rosterLst.SetSelectedAll(active);
    }

    /// <summary>
    /// Resolves each ID to its card in the same order, so the target list follows the selection's
    /// order.
    /// </summary>
    public void Apply_TargetList(List<int> lst)
    {
        List<PlayerBase> lstPlayer = new List<PlayerBase>();

        for (int i = 0; i < lst.Count; i++)
        {
            lstPlayer.Add(Manage.Utility.FindPlayerCard(lst[i]));
        }

        this.targetLst.Apply(lstPlayer);
    }

    public void Add_TargetList(int uid)
    {
        this.targetLst.Add(Manage.Utility.FindPlayerCard(uid));
    }

    public void Remove_TargetList(int uid)
    {
        this.targetLst.Remove(uid);
    }

    public void SetActive_AutoSelectGroup(int selectCount)
    {
        this.targetLst.SetActive_AutoSelectGroup(selectCount);
    }

    public void Apply_Info(int suggestCnt, int minOverall, int maxOverall)
    {
        this.info.Apply(suggestCnt, minOverall, maxOverall);
    }

    public void Adjust(PlayerBase pb)
    {
        this.rosterLst.Adjust(pb);
    }

    public void SetActiveGuideGroup(bool isActive)
    {
        UIUtil.SetActive(goGuideGroup, isActive);
    }

    #region Click

    /// <summary>
    /// The click setters below only pass the delegate to a child panel; there is nothing to read
    /// back.
    /// </summary>
    public CardUI.dgOnClickCard onClickCard_roster
    {
        set
        {
            if (null != this.rosterLst)
            {
                this.rosterLst.dgOnClickCard = value;
            }
        }
    }

    public CardUI.dgOnClickCard onClickCard_target
    {
        set 
        {
            if (null != this.targetLst)
            {
                this.targetLst.dgOnClickCard = value;
            }
        }
    }

    public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectThree
    {
        set 
        {
            if (null != this.targetLst)
            {
                this.targetLst.onAutoSelect_Three = value;
            }
        }
    }

    public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectSix
    {
        set
        {
            if (null != this.targetLst)
            {
                this.targetLst.onAutoSelect_Six = value;
            }
        }
    }

    public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectNine
    {
        set 
        {
            if (null != this.targetLst)
            {
                this.targetLst.onAutoSelect_Nine = value;
            }
        }
    }

    public PlayerTradeTargetListUI.OnClearSelelctList onClick_ClearSelectList
    {
        set
        {
            if (null != this.targetLst)
            {
                this.targetLst.onClearSelelctList = value;
            }
        }
    }

    public PlayerTradeInfoUI.OnClickTradeBtn onClickTradeBtn
    {
        set 
        {
            if (null != info)
            {
                info.onClickTradeBtn = value;
            }
        }
    }

    public dgOnUIEventArg1 onClickSort
    {
        set
        {
            this.sort.onClickSort = value;
        }
    }

    public dgOnUIEventArg1 onClickFilter
    {
        set
        {
            this.sort.onClickFilter = value;
        }
    }

    public dgOnUIEvent onSout
    {
        set
        {
            this.rosterLst.dgOnScout = value;
        }
    }

    public dgOnUIEvent onShop
    {
        set
        {
            this.rosterLst.dgOnShop = value;
        }
    }
    #endregion
}
