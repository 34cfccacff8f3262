/*
 * A paged popup of club rankings. Open activates or loads the box, sets its title and fixed
 * labels, and requests ranking data through ClubInterface. Refresh, also reachable through the
 * static RefreshBox, stores the given SetInfo, hides every content group, and then shows the top
 * three on page 0 or the full list with the player's own club on later pages. The empty group is
 * shown instead when there are no rankers. Paging changes pageNO on the stored SetInfo in place,
 * so the same object is shared between the buttons and Refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class ClubTopRankBoxUI : UIBase
{
    [SerializeField] private Unit.StringUIs unit_Strings;
    [SerializeField] private ClubBoxBaseFrameUI uiBox;

    [SerializeField] private GameObject go_NoneGroup;
    [SerializeField] private MyClubUI item_MyClub;
    [SerializeField] private Top3UI item_Top3UI;
    [SerializeField] private RankListUI item_RankList;

    [SerializeField] private UILabel label_Page;
    [SerializeField] private UIButtonEx button_Prev;
    [SerializeField] private UIButtonEx button_Next;

    private SetInfo setInfo;

    /// <summary>
    /// Colours for the current page number and the page total in the page label.
    /// </summary>
    private UIColor curPageColor = new UIColor(32, 38, 64);
    private UIColor maxPageColor = new UIColor(130, 135, 153);

    //-------------------------------------------------------------------
    public static SetInfo boxSetInfo
    {
        get {
            // Reading this property activates the box through the same call as Open, unlike
            // isOpen, which only looks it up.
            ClubTopRankBoxUI ins = MainUI.ActiveUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI, new UIResc("Club/BoxUI/ClubTopRankBoxUI"), true);
            if (null != ins)
            {
                return ins.setInfo;
            }

            return null;
        }
    }

    public static bool isOpen
    {
        get
        {
            ClubTopRankBoxUI ins = MainUI.GetUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI);
            if (null != ins && ins.isActive)
            {
                return true;
            }

            return false;
        }
    }

    //-------------------------------------------------------------------
    public static ClubTopRankBoxUI Open(SetInfo setInfo)
    {
        ClubTopRankBoxUI ui = MainUI.ActiveUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI, new UIResc("Club/BoxUI/ClubTopRankBoxUI"), true);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }

        return ui;
    }

    public static void RefreshBox(SetInfo setInfo)
    {
        ClubTopRankBoxUI ui = MainUI.GetUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI);
        if (null != ui)
        {
            ui.Refresh(setInfo);
        }
    }

    public static void Close()
    {
        ClubTopRankBoxUI ui = MainUI.GetUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI);
        if (null != ui)
        {
            ui.OnClose();
        }
    }

    /// <summary>
    /// Shutting the box just hides it through OnClose.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    //-------------------------------------------------------------------
    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null) return;

        this.setInfo = setInfo;

        ApplyBox();
        ApplyStrings();
        // Apply only requests data and never calls Refresh, so the content groups keep their
        // previous state until Refresh runs.
        ClubInterface.OnTopClubRank(setInfo.pageNO);
    }

    public void Refresh(SetInfo setInfo)
    {
        if (setInfo == null) return;

        this.setInfo = setInfo;

        // Every content group is hidden first, so only the view chosen below, or the empty group,
        // is visible afterwards.
        ApplyCommon();
        ApplyPage();

        // Page 0 or below shows the top three; any later page shows the full list and the own-club
        // panel.
        if (setInfo.pageNO <= 0)
        {
            ApplyTop3();
        }
        else
        {
            ApplyRankList();
        }
    }

    private void ApplyBox()
    {
        if (null == uiBox) return;

        uiBox.SetTitle(970145);
        uiBox.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);
    }

    private void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970142);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970143);

        Unit.StringUIs.SetLabel(unit_Strings, 2, 970053);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 970054);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 970050);
        Unit.StringUIs.SetLabel(unit_Strings, 5, 970052);
        Unit.StringUIs.SetLabel(unit_Strings, 6, 970055);
        Unit.StringUIs.SetLabel(unit_Strings, 7, 970056);

        Unit.StringUIs.SetLabel(unit_Strings, 8, 970144);
        Unit.StringUIs.SetLabel(unit_Strings, 9, 970057);
        Unit.StringUIs.SetLabel(unit_Strings, 10, 970058);
    }

    private void ApplyCommon()
    {
        if (null != go_NoneGroup)
        {
            go_NoneGroup.SetActive(false);
        }

        if (null != item_Top3UI)
        {
            item_Top3UI.SetActive(false);
        }

        if (null != item_RankList)
        {
            item_RankList.SetActive(false);
        }

        if (null != item_MyClub)
        {
            item_MyClub.SetActive(false);
        }
    }

    private void ApplyTop3()
    {
        if (null != go_NoneGroup)
        {
            // An empty or missing list shows only the empty group. This check runs only when
            // go_NoneGroup is assigned.
            if (setInfo == null || setInfo.lstRanker == null || setInfo.lstRanker.Count <= 0)
            {
                go_NoneGroup.SetActive(true);
                return;
            }
        }

        if (null != item_Top3UI)
        {
            item_Top3UI.SetActive(true);
            item_Top3UI.Apply(setInfo.lstRanker);
        }
    }

    private void ApplyRankList()
    {
        if (null != go_NoneGroup)
        {
            if (setInfo == null || setInfo.lstRanker == null || setInfo.lstRanker.Count <= 0)
            {
                go_NoneGroup.SetActive(true);
                return;
            }
        }

        if (null != item_MyClub)
        {
            item_MyClub.SetActive(true);
            item_MyClub.Apply(setInfo);
        }

        if (null != item_RankList)
        {
            item_RankList.SetActive(true);
            item_RankList.Apply(setInfo.lstRanker);
        }
    }

    private void ApplyPage()
    {
        if (null != label_Page)
        {
            // Pages are 0-based internally but shown 1-based. For example, pageNO 0 with the
            // default maxPageNO 5 reads 1/6, with the total drawn in maxPageColor.
            string text = string.Format("{0}[{2}]/{1}[-]", curPageColor.ToString(setInfo.pageNO + 1),
                                                      (setInfo.maxPageNO + 1), maxPageColor.ToString());
            UIUtil.SetLabel(label_Page, text, null);
        }

        if (null != button_Next)
        {
            // Next is enabled while pageNO is below maxPageNO, and Prev while it is above 0.
            UIUtil.SetButtonEnable(button_Next, setInfo.pageNO < setInfo.maxPageNO);
        }

        if (null != button_Prev)
        {
            UIUtil.SetButtonEnable(button_Prev, 0 < setInfo.pageNO);
        }
    }

    //-------------------------------------------------------------------
    public void OnClose()
    {
        SetActive(false);
    }

    public void OnNextPage()
    {
        // Requires that Apply has set setInfo. UI page n of 1 or more shows requested page n−1.
        // Going from 0 to 1 redraws the list already held as the full list without a request.
        // Going from 1 to 2 requests page 1.
        ++setInfo.pageNO;
        if (setInfo.pageNO == 1)
        {
            Refresh(setInfo);
        }
        else
        {
            ClubInterface.OnTopClubRank(Mathf.Max(0, setInfo.pageNO - 1));
        }
        
    }

    public void OnPrevPage()
    {
        // Going from page 1 back to 0 redraws the held list as the top three without a request.
        // Going from 3 to 2 requests page 1. Max keeps the requested page from going below 0.
        --setInfo.pageNO;
        if (setInfo.pageNO == 0)
        {
            Refresh(setInfo);
        }
        else
        {
            ClubInterface.OnTopClubRank(Mathf.Max(0, setInfo.pageNO-1));
        }
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    //-------------------------------------------------------------------
    public class SetInfo
    {
        /// <summary>
        /// Rankers for the current page; myClubRank of 0 or less shows a fixed text. pageNO is
        /// 0-based, and the default maxPageNO 5 allows six pages.
        /// </summary>
        public List<Club.ClubRank> lstRanker;
        public int myClubRank;
        public int pageNO;
        public int maxPageNO = 5;
    }

    [System.Serializable]
    public class Top3UI
    {
        public GameObject gameObject;

        public Top3Item[] item_TopRankers;

        public void Apply(List<Club.ClubRank> lstRankers)
        {
            if (lstRankers == null) return;

            // Always walks three slots, so item_TopRankers needs at least three entries. Rankers
            // past the third are ignored, and slots without a ranker stay hidden.
            for (int i = 0; i < 3; ++i)
            {
                item_TopRankers[i].SetActive(false);

                if (i < lstRankers.Count)
                {
                    item_TopRankers[i].SetActive(true);
                    item_TopRankers[i].Apply(lstRankers[i]);
                }
            }
        }

        public void SetActive(bool bActive)
        {
            if (null != gameObject)
            {
                gameObject.SetActive(bActive);
            }
        }

    }

    [System.Serializable]
    public class Top3Item
    {
        public ClubTopRankItemUI item_TopRanker;

        public UISprite sprite_BG;
        public UISprite sprite_BotLine;

        public void Apply(Club.ClubRank rank)
        {
            if (null == rank) return;

            ApplyItem(rank);
            ApplyBG(rank);
        }

        private void ApplyItem(Club.ClubRank rank)
        {
            if (null != item_TopRanker)
            {
                item_TopRanker.Apply(rank);
            }
        }

        private void ApplyBG(Club.ClubRank rank)
        {
            if (null != sprite_BG)
            {
                // The rank is zero-padded to three digits; for example, rank 2 selects
                // C_RANK_IMG_002.
                sprite_BG.spriteName = string.Format("C_RANK_IMG_{0:D3}", rank.rank);
            }

            if (null != sprite_BotLine)
            {
                UIColor color = Color.white;

                // Ranks 1 to 3 get their own line colour; any other rank stays white.
                switch (rank.rank)
                {
                    case 1: color = new UIColor(157, 134, 44); break;
                    case 2: color = new UIColor(125, 141, 146); break;
                    case 3: color = new UIColor(138, 98, 67); break;
                }

                sprite_BotLine.color = color;
            }
        }

        public void SetActive(bool bActive)
        {
            // Only the ranker item is toggled; the background sprites keep their state.
            if (null != item_TopRanker)
            {
                item_TopRanker.SetActive(bActive);
            }
        }
    }

    [System.Serializable]
    public class RankListUI
    {
        public GameObject gameObject;

        public Unit.ScrollViewUI unit_ScrollView;

        private int startIdx;
        private int lastIdx;

        private List<Club.ClubRank> lstRankers;

        public void Apply(List<Club.ClubRank> lstRankers)
        {
            if (lstRankers == null) return;

            this.lstRankers = lstRankers;

            if (null == unit_ScrollView) return;

            // The scroll view is rebuilt from scratch on every Apply, then repositioned and
            // scrolled back to the start.
            unit_ScrollView.RemoveAll();

            for (int i = 0; i < lstRankers.Count; ++i)
            {
                ClubTopRankItemUI rankUI = unit_ScrollView.AddItem<ClubTopRankItemUI>();
                if (null != rankUI)
                {
                    rankUI.Apply(lstRankers[i]);
                }
            }

            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }

        public void SetActive(bool bActive)
        {
            if (null != gameObject)
            {
                gameObject.SetActive(bActive);
            }
        }
    }

    [System.Serializable]
    public class MyClubUI
    {
        public GameObject gameObject;

        public GameObject go_NoneGroup;
        public GameObject go_MainGroup;

        public Unit.ClubBaseUI unit_MyClubBase;
        public UILabel label_MyClubRank;

        /// <summary>
        /// Reads the singleton on each access, so join state is current at every Apply.
        /// </summary>
        private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

        public void Apply(SetInfo setInfo)
        {
            // A player without a club sees only the none group, and setInfo is not used.
            if (false == clubMgr.isJoin)
            {
                UIUtil.SetActive(go_NoneGroup, true);
                UIUtil.SetActive(go_MainGroup, false);
                return;
            }

            UIUtil.SetActive(go_NoneGroup, false);
            UIUtil.SetActive(go_MainGroup, true);

            if (null != unit_MyClubBase)
            {
                UIUtil.SetActive(unit_MyClubBase, true);
                unit_MyClubBase.Apply(clubMgr.clubBase);
            }

            if (null != label_MyClubRank)
            {
                UIUtil.SetActive(label_MyClubRank, true);

                // A positive rank is formatted into 970146; otherwise the fixed text 970501 is
                // shown.
                string str = setInfo.myClubRank > 0 ?
                            Utility.GetStringFormat(970146, setInfo.myClubRank.ToString()) : 
                            Utility.GetString(970501);

                UIUtil.SetLabel(label_MyClubRank, str);
            }
        }

        public void SetActive(bool bActive)
        {
            if (null != gameObject)
            {
                gameObject.SetActive(bActive);
            }
        }
    }
}
