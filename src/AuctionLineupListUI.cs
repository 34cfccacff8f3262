/*
 * Fills a scrolling grid with one AuctionLineupCardItemUI per player, taking the item objects from
 * a GameObjectPool that Initialize builds from cardPrefab. Init must run before Apply, because
 * Apply uses the pool and player list that Initialize creates. Each Apply returns all pooled
 * items, rebuilds dicCardList and lstPlayers, then resets the scroll position. Item click and
 * press events are forwarded through the list's own delegates.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionLineupListUI : UIBase
{
    #region MemberVariable(s)

    /// <summary>
    /// Keyed by each item's uniqueID and created lazily by the first Apply; Dictionary.Add throws
    /// if two items report the same uniqueID.
    /// </summary>
    public Dictionary<int, AuctionLineupCardItemUI>   dicCardList     { get; private set; }
    /// <summary>
    /// Holds only players whose pooled item carried an AuctionLineupCardItemUI, in input order.
    /// </summary>
    public List<PlayerBase>                           lstPlayers      { get; private set; }

    public dgOnUIEventArg1   onClickCard;
    public dgOnUIEventArg1   onPressCard;

    [SerializeField] UIScrollView               uiScrollView;
    [SerializeField] UIGrid                     uiGrid;
    [SerializeField] AuctionLineupCardItemUI    cardPrefab;

    GameObjectPool              goPool  = null;

    #endregion

    #region Method
    
    public override void Init()
    {
        base.Init();

        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns false and builds nothing when no prefab is assigned; otherwise it creates the empty
    /// player list and the item pool from cardPrefab.
    /// </summary>
    public bool Initialize()
    {
        if (null == cardPrefab)
        {
            Debug.LogError("[TeamManage] LineupGroupUI : CardUI ( null )");
            return false;
        }

        lstPlayers = new List<PlayerBase>();
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 15, 2);

        return true;
    }

    /// <summary>
    /// Replaces the serialized references with children found by the names ScrollView and Grid.
    /// </summary>
    public void FindUIs()
    {
        uiScrollView = GameObjectUtil.FindChildComponentByName<UIScrollView>(this.transform, "ScrollView");
        uiGrid = GameObjectUtil.FindChildComponentByName<UIGrid>(this.transform, "Grid");
    }

    /// <summary>
    /// The grid is flagged to reposition only when Remove reports true; both collections are
    /// emptied either way.
    /// </summary>
    public void ClearPool()
    {
        if (true == goPool.Remove(uiGrid.gameObject))
            uiGrid.repositionNow = true;

        dicCardList.Clear();
        lstPlayers.Clear();
    }

    public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList)
    {
        if (null == dicCardList)
        {
            dicCardList = new Dictionary<int, AuctionLineupCardItemUI>();
        }

        // Clearing happens before the null check, so a null list still leaves an empty grid.
        ClearPool();

        if(null == pList)
        {
            Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )");
            return;
        }

        foreach (PlayerBase pb in pList)
        {
            GameObject goChild = goPool.AddChild(uiGrid.gameObject);

            if (null != goChild)
            {
                AuctionLineupCardItemUI uiCard = goChild.GetComponent<AuctionLineupCardItemUI>();

                if (null != uiCard)
                {
                    // Init runs before Apply so a reused pooled item starts reset, and the
                    // highlight is set from setInfo at once.
                    uiCard.Init();
                    uiCard.Apply(setInfo, pb);
                    uiCard.SetSelected(setInfo);
                    uiCard.onClickCard = this.OnClickCard;
                    uiCard.onPressCard = this.OnPressCard;

                    dicCardList.Add(uiCard.uniqueID, uiCard);
                    lstPlayers.Add(pb);
                }
            }

            // Reposition runs once per player, inside the loop.
            uiGrid.Reposition();
        }

        // Runs after all items are placed, so the view starts at the top of the new content.
        uiScrollView.ResetPosition();
    }

    public void SetSelectActive(LineupBoxSetInfo setInfo)
    {
        if (null != dicCardList)
        {
            foreach (KeyValuePair<int, AuctionLineupCardItemUI> kvp in dicCardList)
            {
                kvp.Value.SetSelected(setInfo);
            }
        }
    }

    #endregion

    #region Event
    public void OnClickCard(int uID)
    {
        if (null != onClickCard )
            onClickCard(uID);
    }

    public void OnPressCard(int uID)
    {
        if (null != onPressCard )
            onPressCard(uID);
    }
    #endregion
}
