/*
 * Lists the usable team decks of one roster in four groups, one per deck group type, each with its
 * own scroll view and grid. Apply searches the decks of each group, drops the unusable ones, sorts
 * the rest and fills that group's grid from one shared item pool, padding short lists with empty
 * placeholder rows. Clicks flow from each row to its group and then out through onClickTeamDeck
 * and onTeamDeckApply. SetSelected passes the picked deck to every group, and a separate empty
 * message is shown when no group holds any deck.
 */
using System.Collections.Generic;

public class TeamDeckListUI : UIBase
{
    [System.Serializable]
    public class UsedListGroupUI
    {
        public dgOnClickTeamDeck onClickTeamDeck;
        public dgOnClickTeamDeck onTeamDeckApply;

        public TeamDeck.GroupType groupType;

        public UIScrollView uiScrollView;

        public UIGrid uiGrid;

        /// <summary>
        /// Real deck rows keyed by deck uID; placeholder rows are never added, so isValid and
        /// SetSelected ignore them.
        /// </summary>
        public Dictionary<int, TeamDeckListItem> dicDeckItems { get; private set; }
        public GameObjectPool goItemPool { get; private set; }

        public bool isValid
        {
            get { return (dicDeckItems == null || 0 >= dicDeckItems.Count) ? false : true; }
        }

        #region Init, Release...
   
        /// <summary>
        /// Must be called before Apply, because Apply and ClearPool use the pool; a null pool
        /// leaves it unset and returns false.
        /// </summary>
        public bool Initialize(GameObjectPool _itemPool)
        {
            if (null == _itemPool)
            {
                return false;
            }

            goItemPool = _itemPool;

            return true;
        }

        #endregion Init, Release...

        #region Apply...

        /// <summary>
        /// The dictionary is created on first use, then the old rows are cleared, the deck rows are
        /// added, and the placeholders are appended after them.
        /// </summary>
        public void Apply(int curTeamDeckID, List<TeamDeckData> lstData)
        {
            if (dicDeckItems == null)
                dicDeckItems = new Dictionary<int, TeamDeckListItem>();

            ClearPool();

            ApplyDeckItem(curTeamDeckID, lstData);

            ApplyNullItem(lstData);
        }

        #endregion Apply...

        public void SetSelected(TeamDeckData selData)
        {
            if (dicDeckItems != null && 0 < dicDeckItems.Count)
            {
                foreach (KeyValuePair<int, TeamDeckListItem> pair in dicDeckItems)
                {
                    pair.Value.SetSelected(selData);
                }
            }
        }

        #region Add Item...

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so two decks with the same uID in one list
        /// stop the fill at the second one.
        /// </summary>
        private void ApplyDeckItem(int curTeamDeckID, List<TeamDeckData> lstData)
        {
            if (lstData != null)
            {
                foreach (TeamDeckData data in lstData)
                {
                    UnityEngine.GameObject go = goItemPool.AddChild(uiGrid.gameObject);

                    if (null != go)
                    {
                        TeamDeckListItem item = go.GetComponent<TeamDeckListItem>();
                        if (null != item)
                        {
                            item.Init();
                            item.Apply(curTeamDeckID, data);
                            item.onClickTeamDeck = OnClick_TeamDeckItem;
                            item.onTeamDeckApply = OnClick_Apply;

                            dicDeckItems.Add(data.uID, item);
                        }
                    }

                    uiGrid.Reposition();
                }

                uiScrollView.ResetPosition();
            }
        }

        private void ApplyNullItem(List<TeamDeckData> lstData)
        {

            if (lstData != null)
            {
                // With fewer than six decks the list is padded to seven rows: for example 4 decks
                // add (6 - 4) + 1 = 3 placeholders. Scrolling is then disabled. Six or more decks
                // add no placeholders, and scrolling stays enabled from ClearPool.
                if (lstData.Count < 6)
                {
                    int addCount = (6 - lstData.Count) + 1;//6개 채우고 +1개 로테이션이 채워짐...

                    for (int i = 0; i < addCount; ++i)
                    {
                        UnityEngine.GameObject go = goItemPool.AddChild(uiGrid.gameObject);

                        if (null != go)
                        {
                            TeamDeckListItem item = go.GetComponent<TeamDeckListItem>();
                            if (null != item)
                            {
                                item.Init();
                                item.Apply(0, null);
                            }
                        }

                        uiGrid.Reposition();
                    }

                    uiScrollView.ResetPosition();

                    uiScrollView.enabled = false;
                }
            }
            else
            {
                // A null list gets seven placeholders, the same total as the padded case.
                int addCount = 7;//6개 채우고 +1개 로테이션이 채워짐...

                for (int i = 0; i < addCount; ++i)
                {
                    UnityEngine.GameObject go = goItemPool.AddChild(uiGrid.gameObject);

                    if (null != go)
                    {
                        TeamDeckListItem item = go.GetComponent<TeamDeckListItem>();
                        if (null != item)
                        {
                            item.Init();
                            item.Apply(0, null);
                        }
                    }

                    uiGrid.Reposition();
                }

                uiScrollView.ResetPosition();

                uiScrollView.enabled = false;
            }

        }

        #endregion Add Item...

        #region Event...

        private void OnClick_TeamDeckItem(TeamDeckData data)
        {
            if (onClickTeamDeck != null)
                onClickTeamDeck(data);
        }

        private void OnClick_Apply(TeamDeckData data)
        {
            if (onTeamDeckApply != null)
                onTeamDeckApply(data);
        }

        #endregion Event...

        /// <summary>
        /// Scrolling is turned back on first, because a previous short list may have disabled it.
        /// </summary>
        private void ClearPool()
        {
            uiScrollView.enabled = true;

            if (goItemPool.Remove(uiGrid.gameObject))
            {
                uiGrid.repositionNow = true;
            }

            dicDeckItems.Clear();
        }
    }

    public dgOnClickTeamDeck onClickTeamDeck;
    public dgOnClickTeamDeck onTeamDeckApply;

    [UnityEngine.SerializeField]
    private TeamDeckListItem prefab_DeckListItem;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject goNullGroup;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject goScrollGroup;

    [UnityEngine.SerializeField]
    private UsedListGroupUI[] uiDeckListGroups;

    #region Method...

    /// <summary>
    /// One pool shared by all groups, since every group's Initialize receives this same instance.
    /// </summary>
    public GameObjectPool goPool { get; private set; }

    /// <summary>
    /// True when at least one group holds a real deck row; placeholders do not count.
    /// </summary>
    public bool isValidTeamDeck
    {
        get
        {
            if (uiDeckListGroups == null)
            {
                return false;
            }

            foreach(UsedListGroupUI groupUI in uiDeckListGroups)
            {
                if (groupUI.isValid)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public override void Init()
    {
        base.Init();

        Initialize();

        SetStaticUI();
    }

    #endregion Method...

    private bool Initialize()
    {
        goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc(prefab_DeckListItem)), 10, 10);

        if (uiDeckListGroups != null && 0 < uiDeckListGroups.Length)
        {
            foreach (UsedListGroupUI groupUI in uiDeckListGroups)
            {
                groupUI.Initialize(goPool);
                groupUI.onClickTeamDeck = OnClick_TeamDeckItem;
                groupUI.onTeamDeckApply = OnClick_Apply;
            }
        }

        return true;
    }

    #region Apply...


    /// <summary>
    /// A null roster leaves the groups untouched, but the empty message is still updated from the
    /// groups' current contents.
    /// </summary>
    public void Apply(Roster roster)
    {
        if (roster != null)
        {
            SetUsedTeamDeckListUI(roster.rosterNo, roster.teamDeckIDs, TeamDeck.GroupType.Year);
            SetUsedTeamDeckListUI(roster.rosterNo, roster.teamDeckIDs, TeamDeck.GroupType.Team);
            SetUsedTeamDeckListUI(roster.rosterNo, roster.teamDeckIDs, TeamDeck.GroupType.PlayerKind);
            SetUsedTeamDeckListUI(roster.rosterNo, roster.teamDeckIDs, TeamDeck.GroupType.Enchant);
        }

        // The empty message shows when no group has a real deck row.
        UIUtil.SetActive(goNullGroup, !isValidTeamDeck);
    }

    #endregion Apply...


    public void SetSelected(TeamDeckData data)
    {
        foreach (UsedListGroupUI groupUI in uiDeckListGroups)
        {
            groupUI.SetSelected(data);
        }
    }

    #region Apply Ex...

    #region Apply Used List...
    /// <summary>
    /// A group is refreshed only when the search succeeds; otherwise it keeps its previous rows.
    /// Unusable decks are removed before sorting, and the group is found by type, so a type with no
    /// matching group is skipped. The current deck ID for the type comes from the roster's IDs and
    /// is used for coloring.
    /// </summary>
    private void SetUsedTeamDeckListUI(int rosterNo, TeamDeck.IDs teamDeckIDs, TeamDeck.GroupType type)
    {
        List<TeamDeckData> outData = null;

        TeamDeck.SearchInfo info = GetTeamDeckSearchInfo(type);

        if (TeamDeck.Utility.SearchTeamDeckEx(info, rosterNo, out outData))
        {
            SetExceptTeamDeckList(ref outData);

            outData.Sort(TeamDeckData.CompareOrderNumber);

            UsedListGroupUI groupUI = GetUsedListUI(type);
            if (groupUI != null)
            {
                int curTeamDeckID = teamDeckIDs[type];
                groupUI.Apply(curTeamDeckID, outData);
            }
        }
    }

    /// <summary>
    /// The removal runs in two passes because removing from a List while enumerating it would make
    /// the enumerator throw. The break after each Remove leaves the inner loop before it can
    /// advance, and each collected id removes one entry. Ids of 0 or less are collected but never
    /// removed.
    /// </summary>
    private void SetExceptTeamDeckList(ref List<TeamDeckData> deckList)
    {
        if (deckList == null)
        {
            return;
        }

        List<int> lstExceptData = new List<int>();

        //제거 시킬 TeamDeckData 셋팅...
        foreach (TeamDeckData data in deckList)
        {
            if (data.usableDeck)
            {
                continue;
            }

            lstExceptData.Add(data.uID);
        }

        //제거...
        foreach (int id in lstExceptData)
        {
            if (0 < id)
            {
                foreach (TeamDeckData outData in deckList)
                {
                    if (id == outData.uID)
                    {
                        deckList.Remove(outData);
                        break;
                    }
                }
            }
        }
    }
    #endregion Apply Used List...

    private UsedListGroupUI GetUsedListUI(TeamDeck.GroupType type)
    {
        foreach (UsedListGroupUI groupUI in uiDeckListGroups)
        {
            if (groupUI.groupType == type)
                return groupUI;
        }

        return null;
    }

    /// <summary>
    /// Only the group type varies between searches; the other arguments are fixed.
    /// </summary>
    private TeamDeck.SearchInfo GetTeamDeckSearchInfo(TeamDeck.GroupType groupType)
    {
        return new TeamDeck.SearchInfo(groupType, -1, 0, 0, TeamDeck.Grade.None);
    }

    #endregion Apply Ext...

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_NullDesc", 925423);
        UIUtil.SetLabel(transform, "Label_ApplyListDesc", 925425);
    }

    #region OnEvent...

    private void OnClick_TeamDeckItem(TeamDeckData data)
    {
        if (onClickTeamDeck != null)
            onClickTeamDeck(data);
    }

    private void OnClick_Apply(TeamDeckData data)
    {
        if (onTeamDeckApply != null)
            onTeamDeckApply(data);
    }
    #endregion OnEvnet...
}
