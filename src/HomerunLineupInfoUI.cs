/*
 * Shows a player list as small cards in a pooled, scrollable grid and reports which card was
 * tapped. The nested LineupGroupUI owns the grid: its Apply returns old cards to the pool, builds
 * one card per player and indexes them by uniqueID, so SetSelectCard and Adjust can find them
 * later. The outer panel keeps the last list and a sort type. RefreshLineup sorts that list in
 * place, hands it to the group, then reports the first player as tapped. Card taps travel from
 * each card to LineupGroupUI.onClickLineupCard and then to this panel's onClickLineupCard, and
 * Init must run before RefreshLineup because Init creates the group.
 */
using SmallCardItem = Card.SmallCardItem;
using System;
using System.Collections.Generic;
using UnityEngine;
using TeamManage;
using Manage;

public class HomerunLineupInfoUI : UIBase
{
    public enum SortType
    {
        Overall_High = 0,
        Overall_Low,
        Latest,
        Oldest,
    }


    /// <summary>
    /// Wraps the child object that holds the scroll view and grid; it is a plain class, not a
    /// component, so its owner must keep the reference.
    /// </summary>
    public class LineupGroupUI
    {
        public dgOnUIEventArg1          onClickLineupCard;
        private UIScrollView            uiScrollView;
        private UIGrid                  uiGrid;
        private UIPanel                 uiPanel;
        private GameObjectPool          goPool;

        /// <summary>
        /// Keyed by each card's uniqueID; the first Apply creates it, so it is null until then.
        /// </summary>
        public Dictionary<int, SmallCardItem>    dicLineupCardItem { get; private set; }

        public GameObject gameObject { get; private set; }
        public Transform transform
        {
            get
            {
                if (gameObject != null)
                {
                    return gameObject.transform;
                }

                return null;
            }
        }

        //--------------------------------------------------------------------------------------------------------------------------------------
        public LineupGroupUI(GameObject root)
        {
            gameObject = root;
            uiScrollView = GameObjectUtil.FindChildComponentByName<UIScrollView>(transform, "ScrollView");
            uiGrid = GameObjectUtil.FindChildComponentByName<UIGrid>(transform, "Grid");
            uiPanel = uiScrollView.GetComponent<UIPanel>();

            // Pool of small card prefabs hosted on the group root; cards are taken from it by
            // AddChild and given back by Remove in ClearPool.
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("PlayerCard/SmallCard")), 14, 1);

        }

        public void Apply(List<PlayerBase> pBaseList)
        {
            // Created before ClearPool runs, because ClearPool clears this dictionary.
            if(dicLineupCardItem == null)
            {
                dicLineupCardItem = new Dictionary<int, SmallCardItem>();
            }

            ClearPool();

            if (pBaseList == null)
            {
                Debug.LogError(" [RosterLineup] PlayerBase List is exist !! ( null )");
            }

            foreach(var player in pBaseList)
            {
                // A card the pool can't supply, or one without a SmallCardItem, is skipped and
                // never enters the dictionary.
                GameObject goItem = goPool.AddChild(uiGrid.gameObject);
                if (goItem != null)
                {
                    SmallCardItem uiItem = goItem.GetComponent<SmallCardItem>();
                    if (uiItem != null)
                    {
                        uiItem.Init();
                        uiItem.Apply(player);
                        // Each card reports its uniqueID back through OnClickLineupCard, which
                        // relays it to onClickLineupCard.
                        uiItem.onClickUID = new CardUI.dgOnClickCard(OnClickLineupCard);

                        // Dictionary.Add throws on a repeated key, so each player in the list
                        // needs a distinct uniqueID.
                        dicLineupCardItem.Add(uiItem.uniqueID, uiItem);
                    }
                }
            }
                
            // The scroll view is reset and the grid laid out only after all cards have been added.
            uiScrollView.ResetPosition();
            uiGrid.Reposition();

        }

        /// <summary>
        /// Updates already built cards in place without rebuilding the grid, and relies on Apply
        /// having created the dictionary. Each player is compared with every card, so 9 players and
        /// 9 cards take 81 comparisons; players with no card are ignored.
        /// </summary>
        public void Adjust(List<PlayerBase> pBaseList)
        {
            foreach (var player in pBaseList)
            {
                foreach (var card in dicLineupCardItem)
                {
                    if (player.uniqueID == card.Value.uniqueID)
                    {
                        card.Value.Adjust(player);
                    }
                }
            }
             
        }


        public void ClearPool()
        {
            // PlayerDisplayObj Clear
            if (goPool.Remove(uiGrid.gameObject))
            {
                uiGrid.repositionNow = true;
            }

            dicLineupCardItem.Clear();
        }

        //--------------------------------------------------------------------------------------------------------------------------------------
        public void SetSelectCard(int nUniqueID, bool bActive, Card.SelectType colorType = Card.SelectType.Dest)
        {
            SmallCardItem tmpItem = null;
            if (dicLineupCardItem.TryGetValue(nUniqueID, out tmpItem) == true)
            {
                tmpItem.SetSelected(bActive, colorType);
            }
        }

        //--------------------------------------------------------------------------------------------------------------------------------------
        private void OnClickLineupCard(int nUniqueID)
        {
            if (onClickLineupCard != null)
            {
                onClickLineupCard(nUniqueID);
            }
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    [SerializeField] private UILabel label_Title;

    //--------------------------------------------------------------------------------------------------------------------------------------
    public                                  dgOnUIEvent onClickPreview;
    public                                  dgOnUIEventArg1 onClickLineupCard;

    public RosterInvenSortBoxUI             uiSortBox;
    public HomerunLineupInfoUI.LineupGroupUI uiLineupGroup { get; private set; }

    //--------------------------------------------------------------------------------------------------------------------------------------
    // Add
    private List<PlayerBase>                playerDisplayData       = new List<PlayerBase>();
    /// <summary>
    /// Sort used by RefreshLineup; it starts as Power and is replaced by OnSortByInven.
    /// </summary>
    private TeamManage.Roster.PlayerSortType         currSortType            = TeamManage.Roster.PlayerSortType.Power;
    //--------------------------------------------------------------------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        
        // Without a child named LineupGroupUI, uiLineupGroup stays null and RefreshLineup can't
        // run.
        GameObject lineupGroup = GameObjectUtil.FindChildByName(gameObject, "LineupGroupUI");
        if (null != lineupGroup)
        {            
            uiLineupGroup = new HomerunLineupInfoUI.LineupGroupUI(lineupGroup);
            if (uiLineupGroup != null)
            {
                uiLineupGroup.onClickLineupCard = OnClickLineupCard;
            }
        }

        InitSortUI();

    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public override void Clear()
    {
        if (null != uiSortBox)
        {
            uiSortBox.CloseSortUI();
        }

        base.Clear();
    }

    private void InitSortUI()
    {
        // The title comes from a string key; the sort box, if present, reports its close and sort
        // choices back here and starts hidden.
        UIUtil.SetLabel(label_Title, 914012, null);

        if (null != uiSortBox)
        {
            uiSortBox.Init();
            uiSortBox.onCloseEvent = OnSortClose;
            uiSortBox.onClickSort = OnSortByInven;
        }
        OnSortClose();
    }

    public void RefreshLineup(List<PlayerBase> pBaseList)
    {
        // The caller's list itself is kept and sorted in place, so the caller sees it reordered
        // too.
        playerDisplayData = pBaseList;
        GetSortList(currSortType, ref playerDisplayData);
        uiLineupGroup.Apply(playerDisplayData);

        // Selecting after Apply means the first card already exists when listeners try to
        // highlight it.
        SetSelectFirstPlayer();
    }

    public void SetSelectFirstPlayer()
    {
        // With an empty list the reported ID is 0, which HomerunSelectPlayerInfoUI.Apply treats as
        // no selection and hides its panels.
        int firstSelectID = 0;
        if(0 < playerDisplayData.Count)
        {
            firstSelectID = playerDisplayData[0].uniqueID;
        }

        OnClickLineupCard(firstSelectID);
    }


    //--------------------------------------------------------------------------------------------------------------------------------------
    private void OnSortClose()
    {
        UIUtil.SetActive(uiSortBox, false);
    }

    private void OnSortByInven(TeamManage.Roster.PlayerSortType type, bool forced)
    {
        // Stores the chosen sort and re-sorts the list already held; this rebuilds the cards and
        // reselects the first player before the box closes.
        currSortType = type;
        RefreshLineup(playerDisplayData);
        uiSortBox.CloseSortUI();
    }

    private void GetSortList(TeamManage.Roster.PlayerSortType sortType, ref List<PlayerBase> pbs)
    {
        // Null or empty lists are left alone.
        if (pbs == null || 0 >= pbs.Count)
        {
            return;
        }
        // Only Power, RContact and LContact reorder the list. Any other sort type leaves it in its
        // current order, so a list last sorted by Power keeps that order.
        switch (sortType)
        {
            case TeamManage.Roster.PlayerSortType.Power:
            {
                pbs.Sort(Manage.Utility.CompareBatterPower);
            }
            break;

            case TeamManage.Roster.PlayerSortType.RContact:
            {
                pbs.Sort(Manage.Utility.CompareBatterRContact);
            }
            break;

            case TeamManage.Roster.PlayerSortType.LContact:
            {
                pbs.Sort(Manage.Utility.CompareBatterLContact);
            }
            break;
        }
    }

    public void OnClickLineupCard(int nUniqueID)
    {
        if (onClickLineupCard != null)
        {
            onClickLineupCard(nUniqueID);
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------------------
    public void OnClickSort()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Acts as a toggle: a visible box is hidden, and a hidden one is given the current sort
        // type through Apply.
        if (uiSortBox.isActive)
        {
            uiSortBox.SetActive(false);
        }
        else
        {
            uiSortBox.Apply(currSortType);
        }
    }
}
