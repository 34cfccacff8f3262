/*
 * Shows a scrollable, pooled list of player rows to choose whose equipment to manage, and relays
 * its clicks outward through delegates. Init builds the row pool and wires the roster filter items
 * and the position filter and sort boxes to forwarding handlers. Apply then rebuilds every row
 * from a player list. Apply, RefreshSort and RefreshFilter all read one PlayerEquipManage.SetInfo
 * for the roster filter, position filter, sort type and selected player UID. Rows are reused:
 * re-sorting hands players to the existing rows instead of rebuilding them, and filtering only
 * toggles row visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class EquipmentPlayerSelectPlayerListUI : UIBase
{
    /// <summary>
    /// Rows in the order they were added to the grid. ClearPool creates the list, so it stays null
    /// until the first Apply.
    /// </summary>
    public List<PlayerSelectPlayerInfoItemUI> playerInfoItems { get; private set; }

    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEvent onClickFilterBox;
    public dgOnUIEvent onClickSortBox;

    /// <summary>
    /// Signature of the outward roster filter event, which is raised through OnRosterFilter when a
    /// roster filter item is clicked.
    /// </summary>
    public delegate void dgOnRosterFilter(TeamManage.Equip.RosterType type);
    public dgOnRosterFilter onRosterFilter;
    public dgOnPositionFilter onPosFilter;
    public dgOnPlayerSort onPlayerSort;

    public delegate void dgOnPositionFilter(TeamManage.Equip.PlayerFilterType type);
    public delegate void dgOnPlayerSort(TeamManage.Equip.PlayerSortType type);

    [SerializeField]
    private UILabel label_curFilterName;
    [SerializeField]
    private UILabel label_curSortName;
    [SerializeField]
    private PlayerEquipRosterFilterItemUI[] uiRosterFilterItems;

    public EquipManagePlayerFilterBoxUI uiPlayerFilterBox;
    public EquipManagePlayerSortBoxUI uiPlayerSortBox;

    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UIBase goPrefab;
    private GameObjectPool goPool;
    
    public TeamManage.PlayerSetInfo playerSetInfo;
    
    /// <summary>
    /// Resolved from the CardManager singleton on every access; no reference is cached.
    /// </summary>
    private CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

    /// <summary>
    /// Initialize must create the pool before any Apply can take rows from it. SetStaticUI only
    /// sets a fixed description label.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Initialize();        
        SetStaticUI();
    }

    /// <summary>
    /// Returns false when no row prefab is assigned, and then skips both creating the pool and
    /// wiring the filter controls. Apply and ClearPool depend on the pool made here.
    /// </summary>
    public bool Initialize()
    {
        if (null == goPrefab)
        {
            Debug.LogError("[TeamManage] InvenGroupUI : CardUI ( null )");
            return false;         
        }        
                            
        // The prefab is loaded through UIManager and handed to a pool attached to this object.
        // Apply takes rows from this pool and ClearPool returns them.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(goPrefab)), 11, 11);
        if (uiRosterFilterItems != null && 0 < uiRosterFilterItems.Length)
        {
            foreach (var filterItem in uiRosterFilterItems)
            {
                filterItem.onClickFilter = OnRosterFilter;
            }
        }
        // Each roster filter item is initialized and then has its click handler assigned again, so
        // the handler is in place after the item's Init has run.
        if (uiRosterFilterItems != null && 0 < uiRosterFilterItems.Length)
        {
            foreach (var filterItem in uiRosterFilterItems)
            {
                filterItem.Init();
                filterItem.onClickFilter = OnRosterFilter;
            }
        }
        // The filter and sort boxes are optional here. When present, their selections come back
        // through OnPosFilter and OnPlayerSort.
        if (null != uiPlayerFilterBox)
        {
            uiPlayerFilterBox.Init();
            uiPlayerFilterBox.onClickPlayerFilter = OnPosFilter;
        }
        if (null != uiPlayerSortBox)
        {
            uiPlayerSortBox.Init();
            uiPlayerSortBox.onClickPlayerSort = OnPlayerSort;
        }
        return true;
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_PlayerListDesc", 929138);
    }

    /// <summary>
    /// Returns the rows under the grid to the pool and empties playerInfoItems, so the tracked list
    /// starts empty before Apply rebuilds it.
    /// </summary>
    void ClearPool()
    {
        // The grid is flagged for repositioning only when the pool reports that it removed
        // something.
        if (goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }

        if (playerInfoItems == null)
        {
            playerInfoItems = new List<PlayerSelectPlayerInfoItemUI>();
        }
        playerInfoItems.Clear();
    }

    /// <summary>
    /// Rebuilds every row from pList, then applies the current filter and selection. pList is
    /// sorted in place, so the order of the caller's list changes. A null pList leaves the grid
    /// empty, but the filter and sort labels are still updated.
    /// </summary>
    public void Apply(PlayerEquipManage.SetInfo setInfo, List<PlayerBase> pList)
    {
        ClearPool();

        GetSortList(setInfo, ref pList);
       
        if (pList != null)
        {
            foreach (var onePlayer in pList)
            {
                // If the pooled object has no PlayerSelectPlayerInfoItemUI, it still sits in the
                // grid but is not tracked in playerInfoItems.
                GameObject goChild = goPool.AddChild(uiGrid.gameObject);                
                if (goChild != null)
                {
                    PlayerSelectPlayerInfoItemUI selectPlayerInfoItemUI = goChild.GetComponent<PlayerSelectPlayerInfoItemUI>();
                    if (selectPlayerInfoItemUI != null)
                    {
                        selectPlayerInfoItemUI.Init();
                        selectPlayerInfoItemUI.Apply(onePlayer);
                        selectPlayerInfoItemUI.onClickUID = OnClickPlayer;

                        playerInfoItems.Add(selectPlayerInfoItemUI);
                    }
                }
                uiGrid.Reposition();
            }

            uiScrollView.ResetPosition();
        }

        // RefreshFilter sorts again, sets the filter and sort labels and applies the position
        // filter. SetPlayerSelected then marks the row whose uniqueID matches
        // setInfo.selPlayerUID.
        RefreshFilter(setInfo);

        SetPlayerSelected(setInfo);
    }

    /// <summary>
    /// Re-sorts without rebuilding. The players are gathered from the existing rows, sorted, and
    /// written back row by row, so the row objects stay where they are while their contents move.
    /// For rows showing A then B, if the comparer puts B first, row 0 is reapplied with B and row 1
    /// with A.
    /// </summary>
    public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
    {
        SetCurrFilterSort(setInfo);

        if (playerInfoItems != null)
        {
            // Rows without a player are skipped, so pList never has more entries than
            // playerInfoItems and the index loop below stays in range.
            List<PlayerBase> pList = new List<PlayerBase>();
            foreach (PlayerSelectPlayerInfoItemUI item in playerInfoItems)
            {
                if (item.playerBase != null)
                {
                    pList.Add(item.playerBase);
                }
            }

            GetSortList(setInfo, ref pList);

            for (int i = 0; i < pList.Count; i++)
            {
                playerInfoItems[i].Apply(pList[i]);
                // Selection is recomputed here because a row's player, and so its uniqueID, may
                // have changed with the new order.
                playerInfoItems[i].SetSelected(playerInfoItems[i].uniqueID == setInfo.selPlayerUID);
            }
        }
    }

    /// <summary>
    /// Does nothing before the first Apply. Sorting runs first so labels and row contents are
    /// current, and only then does the position filter set visibility.
    /// </summary>
    public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
    {
        if (playerInfoItems != null)
        {
            RefreshSort(setInfo);

            var posFilter = setInfo.posFilterType;
            switch (posFilter)
            {
                case TeamManage.Equip.PlayerFilterType.PosDH: { SetActiveByCards(setInfo, PlayerPosition.DH); } break;
                case TeamManage.Equip.PlayerFilterType.PosC: { SetActiveByCards(setInfo, PlayerPosition.C); } break;
                // Filter names map onto PlayerPosition names here: Pos1B to FB, Pos2B to SB and
                // Pos3B to TB.
                case TeamManage.Equip.PlayerFilterType.Pos1B: { SetActiveByCards(setInfo, PlayerPosition.FB); } break;
                case TeamManage.Equip.PlayerFilterType.Pos2B: { SetActiveByCards(setInfo, PlayerPosition.SB); } break;
                case TeamManage.Equip.PlayerFilterType.Pos3B: { SetActiveByCards(setInfo, PlayerPosition.TB); } break;
                case TeamManage.Equip.PlayerFilterType.PosSS: { SetActiveByCards(setInfo, PlayerPosition.SS); } break;
                case TeamManage.Equip.PlayerFilterType.PosLF: { SetActiveByCards(setInfo, PlayerPosition.LF); } break;
                case TeamManage.Equip.PlayerFilterType.PosCF: { SetActiveByCards(setInfo, PlayerPosition.CF); } break;
                case TeamManage.Equip.PlayerFilterType.PosRF: { SetActiveByCards(setInfo, PlayerPosition.RF); } break;
                case TeamManage.Equip.PlayerFilterType.PosSP: { SetActiveByCards(setInfo, PlayerPosition.SP); } break;
                case TeamManage.Equip.PlayerFilterType.PosRP: { SetActiveByCards(setInfo, PlayerPosition.RP); } break;
                case TeamManage.Equip.PlayerFilterType.PosCP: { SetActiveByCards(setInfo, PlayerPosition.CP); } break;
                // PosAll shows every row that has a player; rows without one keep their current
                // visibility. Filter values not listed change nothing.
                case TeamManage.Equip.PlayerFilterType.PosAll:
                    foreach (PlayerSelectPlayerInfoItemUI item in playerInfoItems)
                    {
                        if (item.playerBase != null)
                        {
                            item.SetActive(true);
                        }

                        uiGrid.Reposition();
                    }  break;
                default: break;
            }
            uiScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Needs playerInfoItems to exist, which the first Apply ensures. Each row's uniqueID is
    /// compared with setInfo.selPlayerUID.
    /// </summary>
    public void SetPlayerSelected(PlayerEquipManage.SetInfo setInfo)
    {
        foreach(var item in playerInfoItems)
        {
            item.SetSelected(item.uniqueID == setInfo.selPlayerUID);
        }
    }
    /// <summary>
    /// Shows a row only when its player's mainPosition equals type and hides it otherwise. Rows
    /// without a player are left unchanged.
    /// </summary>
    private void SetActiveByCards(PlayerEquipManage.SetInfo setInfo, PlayerPosition type)
    {
        foreach (var item in playerInfoItems)
        {
            if (item.playerBase != null)
            {
                item.SetActive(item.playerBase.mainPosition == type);
                uiGrid.Reposition();
            }
        }
    }
    
    /// <summary>
    /// RosterA and RosterB pass their enum value to GetRosterPlayers as an int. None uses
    /// GetNonRosterPlayers, and any other value returns null.
    /// </summary>
    private List<PlayerBase> GetFilterList(PlayerEquipManage.SetInfo setInfo)
    {
        switch (setInfo.rosterFilterType)
        {
            case TeamManage.Equip.RosterType.None: return cardMgr.GetNonRosterPlayers();
            case TeamManage.Equip.RosterType.RosterA: 
            case TeamManage.Equip.RosterType.RosterB: return cardMgr.GetRosterPlayers((int)setInfo.rosterFilterType);
        }

        return null;
    }

    /// <summary>
    /// Sorts pbs in place. It is left unchanged when null, empty, or when the sort type is not
    /// listed. LowOverall reuses the HighOverall comparer and then reverses the list: for three
    /// players that HighOverall orders X, Y, Z, LowOverall gives Z, Y, X.
    /// </summary>
    private void GetSortList(PlayerEquipManage.SetInfo setInfo, ref List<PlayerBase> pbs)
    {
        if (pbs == null || pbs.Count <= 0)
        {
            return;
        }

        var posSort = setInfo.playerSortType;
        switch (posSort)
        {            
            case TeamManage.Equip.PlayerSortType.HighOverall:   pbs.Sort(TeamManage.Utility.GetRosterInvenCompare); break;
            case TeamManage.Equip.PlayerSortType.LowOverall:    pbs.Sort(TeamManage.Utility.GetRosterInvenCompare); pbs.Reverse(); break;
            case TeamManage.Equip.PlayerSortType.Latest:        pbs.Sort(TeamManage.Utility.GetPlayerCompareLatest); break;
        }
    }

    /// <summary>
    /// Pushes the current roster filter to every roster filter item, then writes the names of the
    /// current position filter and sort into their labels.
    /// </summary>
    private void SetCurrFilterSort(PlayerEquipManage.SetInfo setInfo)
    {
        SetRosterFilter(setInfo);
        
        UIUtil.SetLabel(label_curFilterName, GetCurFilterName(setInfo));
        UIUtil.SetLabel(label_curSortName, GetCurSortName(setInfo));
    }

    private void SetRosterFilter(PlayerEquipManage.SetInfo setInfo)
    {
        if (uiRosterFilterItems != null && 0 < uiRosterFilterItems.Length)
        {
            foreach (var filterItem in uiRosterFilterItems)
            {
                filterItem.Apply(setInfo.rosterFilterType);
            }
        }
    }

    /// <summary>
    /// Maps the position filter to a localized name by string table ID. A value not listed yields
    /// an empty label.
    /// </summary>
    private string GetCurFilterName(PlayerEquipManage.SetInfo setInfo)
    {
        var posFilter = setInfo.posFilterType;
        switch (posFilter)
        {
            case TeamManage.Equip.PlayerFilterType.PosAll:      return Utility.GetString(929100);
            case TeamManage.Equip.PlayerFilterType.PosSP:       return Utility.GetString(929101);
            case TeamManage.Equip.PlayerFilterType.PosRP:       return Utility.GetString(929102);
            case TeamManage.Equip.PlayerFilterType.PosCP:       return Utility.GetString(929103);
            case TeamManage.Equip.PlayerFilterType.Pos1B:       return Utility.GetString(929104);
            case TeamManage.Equip.PlayerFilterType.Pos2B:       return Utility.GetString(929105);
            case TeamManage.Equip.PlayerFilterType.Pos3B:       return Utility.GetString(929106);
            case TeamManage.Equip.PlayerFilterType.PosC:        return Utility.GetString(929107);
            case TeamManage.Equip.PlayerFilterType.PosDH:       return Utility.GetString(929108);
            case TeamManage.Equip.PlayerFilterType.PosSS:       return Utility.GetString(929109);
            case TeamManage.Equip.PlayerFilterType.PosRF:       return Utility.GetString(929110);
            case TeamManage.Equip.PlayerFilterType.PosCF:       return Utility.GetString(929111);
            case TeamManage.Equip.PlayerFilterType.PosLF:       return Utility.GetString(929112);           
        }

        return string.Empty;
    }

    /// <summary>
    /// A sort type not listed yields an empty label.
    /// </summary>
    private string GetCurSortName(PlayerEquipManage.SetInfo setInfo)
    {
        var posSort = setInfo.playerSortType;
        switch (posSort)
        {
            case TeamManage.Equip.PlayerSortType.Latest:        return Utility.GetString(929026);            
            case TeamManage.Equip.PlayerSortType.HighOverall:   return Utility.GetString(929083);
            case TeamManage.Equip.PlayerSortType.LowOverall:    return Utility.GetString(929084);            
        }

        return string.Empty;
    }
    
    /// <summary>
    /// Each row reports its uniqueID here, and the ID is forwarded to onClickCard when a handler is
    /// set.
    /// </summary>
    void OnClickPlayer(int uID)
    {
        if (onClickCard != null)
        {
            onClickCard(uID);
        }
    }
        
    public void OnRosterFilter(TeamManage.Equip.RosterType type)
    {
        if (onRosterFilter != null)
        {
            onRosterFilter(type);
        }
    }

    void OnPosFilter(TeamManage.Equip.PlayerFilterType type)
    {
        if (onPosFilter != null)
        {
            onPosFilter(type);
        }
    }

    void OnPlayerSort(TeamManage.Equip.PlayerSortType type)
    {
        if (onPlayerSort != null)
        {
            onPlayerSort(type);
        }
    }

    /// <summary>
    /// Only plays the menu sound and raises onClickFilterBox; opening the box is left to that
    /// handler.
    /// </summary>
    public void OnClickPosFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
        if (onClickFilterBox != null)
        {
            onClickFilterBox();
        }
    }

    public void OnClickPlayerSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
        if (onClickSortBox != null)
        {
            onClickSortBox();
        }
    }

    /// <summary>
    /// Closes both boxes. Both uiPlayerFilterBox and uiPlayerSortBox must be assigned.
    /// </summary>
    public void OnCloseBox()
    {
        uiPlayerFilterBox.CloseFilterUI();
        uiPlayerSortBox.CloseSortUI();        
    }

    /// <summary>
    /// Hands the filter box the current position filter type from setInfo.
    /// </summary>
    public void OpenFilterBox(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerFilterBox.Apply(setInfo.posFilterType);
    }

    public void OpenSortBox(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerSortBox.Apply(setInfo.playerSortType);
    }
}
