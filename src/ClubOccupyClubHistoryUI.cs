/*
 * Displays club-occupation history: a win-rate percentage, one row per occupation field with name,
 * points and record, and a pooled, scrollable list of rank items. Init builds the item pool, gives
 * each field row its field type in a fixed order and writes the static captions. Apply then
 * empties the grid, refills it from the pool and resets the scroll view. As an IState, Enter shows
 * the panel and then raises onEnterEvent, the hook an owner uses to trigger Apply, while Exit only
 * hides it; the previous/current buttons only forward to callbacks the owner assigns.
 */
using UnityEngine;

public class ClubOccupyClubHistoryUI : UIBase, IState
{
    #region Event Handler
    /// <summary>
    /// Raised by Enter after the panel is made visible; if it is unassigned, entering only shows
    /// the panel.
    /// </summary>
    public dgOnUIEvent onEnterEvent;
    #endregion

    #region Delegate
    /// <summary>
    /// Raised by OnClickPrevOccupy and OnClickCurrOccupy respectively; a callback left null turns
    /// its click into a no-op.
    /// </summary>
    public System.Action onPrevOccupy;
    public System.Action onCurrOccupy;
    #endregion

    #region UI
    [SerializeField] UIScrollView uiScrollView;
    [SerializeField] UIGrid uiGrid;
    [SerializeField] UIBase goPrefab;

    // 승률
    [SerializeField] UILabel label_RatePercent;

    /// <summary>
    /// One row of per-field results; type picks both the caption text and which entry of an
    /// OccupyRateInfos collection the row reads.
    /// </summary>
    [System.Serializable]
    public class OccupyFieldInfosUI
    {
        public ClubOccupyField type;
        public UILabel label_Name;
        public UILabel label_Point;
        public UILabel label_Rate;

        // Property
        public int fieldID { get { return (int)type; } }

        /// <summary>
        /// A null collection leaves the row untouched, name included; otherwise the entry matching
        /// fieldID is looked up and shown.
        /// </summary>
        public void Apply (Club.OccupyRateInfos rateInfos)
        {
            if (rateInfos != null)
                Apply(rateInfos.Find(fieldID));
        }

        /// <summary>
        /// The name is always rewritten, but the rate and point labels change only for a non-null
        /// entry, so a missing entry leaves the previous figures on screen.
        /// </summary>
        public void Apply (Club.OccupyRateInfo rateInfo)
        {
            SetName();
            SetRate(rateInfo);
            SetPoint(rateInfo);
        }

        public void SetType (ClubOccupyField _type)
        {
            type = _type;
            SetName();
        }

        public void SetName ()
        {
            UIUtil.SetLabel(label_Name, GetName());
        }

        /// <summary>
        /// Each known field type maps to its own string-table entry; any other value yields an
        /// empty caption.
        /// </summary>
        string GetName()
        {   // OutSource: Admin
            switch (type)
            {
                case ClubOccupyField.Field_First: return Manage.Utility.GetString(970704);
                case ClubOccupyField.Field_Second: return Manage.Utility.GetString(970705);
                case ClubOccupyField.Field_Third: return Manage.Utility.GetString(970706);
                case ClubOccupyField.Field_Fourth: return Manage.Utility.GetString(970707);
                case ClubOccupyField.Field_Fifth: return Manage.Utility.GetString(970708);
                case ClubOccupyField.Max: return Manage.Utility.GetString(970709);
            }

            return string.Empty;
        }

        void SetRate(Club.OccupyRateInfo rateInfo)
        {
            if (rateInfo != null)
            {
                // Fills one format string with the win, draw and lose counts, in that order.
                UIUtil.SetLabel(label_Rate, Manage.Utility.GetStringFormat(970711, rateInfo.win, rateInfo.draw, rateInfo.lose));
            }
        }

        /// <summary>
        /// The point overloads narrow step by step, from user to its rate collection to the entry
        /// for this row's field, stopping silently at the first null.
        /// </summary>
        void SetPoint(Club.OccupyUser user)
        {
            if (user != null)
                SetPoint(user.rateInfos);
        }

        void SetPoint(Club.OccupyRateInfos rateInfos)
        {
            if (rateInfos != null)
                SetPoint(rateInfos.Find(fieldID));
        }

        void SetPoint (Club.OccupyRateInfo rateInfo)
        {
            if (rateInfo != null)
            {   // OutSource: Admin
                // The point is first turned into money-style text and then placed into the point
                // format string.
                UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970710, Manage.Utility.GetMoneyText(rateInfo.point)));
            }
        }
    }

    /// <summary>
    /// Rows receive their types in inspector order during Init: Max first, then the first through
    /// fifth fields.
    /// </summary>
    public OccupyFieldInfosUI[] uiOccupyFieldDescs;
    #endregion

    #region Action
    public override void Init()
    {
        base.Init();

        // Created once here; ClearPool and Apply both use it, so Init must run before either.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(goPrefab)), 5, 5);

        if (uiOccupyFieldDescs != null)
        {
            int i = 0;
            // Needs at least six entries, because the index runs from 0 to 5 with the Max row
            // first.
            uiOccupyFieldDescs[i++].SetType(ClubOccupyField.Max);
            uiOccupyFieldDescs[i++].SetType(ClubOccupyField.Field_First);
            uiOccupyFieldDescs[i++].SetType(ClubOccupyField.Field_Second);
            uiOccupyFieldDescs[i++].SetType(ClubOccupyField.Field_Third);
            uiOccupyFieldDescs[i++].SetType(ClubOccupyField.Field_Fourth);
            uiOccupyFieldDescs[i++].SetType(ClubOccupyField.Field_Fifth);
        }

        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void ClearPool()
    {
        // The grid is told to re-layout only when Remove reports that something under the grid
        // object was removed.
        if (goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }
    }

    public void Enter()
    {
        SetActive(true);

        if (onEnterEvent != null)
            onEnterEvent();
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }

    public void Apply()
    {
        // Pooled children under the grid are released before the five items below are added.
        ClearPool();

        // 승률 임시 코드
        SetRatePercent(13);

        // Exactly five rank items are requested; an item is Init'ed only when the pool returns an
        // object carrying ClubHistoryRankItemUI, and otherwise it is skipped silently.
        for (int i = 0; i < 5; ++i)
        {
            GameObject child = goPool.AddChild(uiGrid.gameObject);
            if (null != child)
            {
                ClubHistoryRankItemUI rankItemUI = child.GetComponent<ClubHistoryRankItemUI>();
                if (null != rankItemUI)
                {
                    rankItemUI.Init();
                }
            }

            // Layout is recalculated after every addition, so the grid is already in order when
            // the scroll view is reset below.
            uiGrid.Reposition();
        }

        // Runs after the grid is filled, so the scroll view is reset against the final content.
        uiScrollView.ResetPosition();
    }

    public void Adjust()
    {
    }
    #endregion

    #region GameObject Pool
    public GameObjectPool goPool
    {
        get; private set;
    }
    #endregion

    #region Static UI
    void SetStaticUI()
    {   // OutSource: Admin
        // All four captions take their text from the string table and share colour entry 10.
        UIUtil.SetLabel(transform, "Label_TabTitle", 970700, ContentsColorTBL.GetColor(10));
        UIUtil.SetLabel(transform, "Label_TopRateDesc", 970701, ContentsColorTBL.GetColor(10));
        UIUtil.SetLabel(transform, "Label_RankDesc", 970702, ContentsColorTBL.GetColor(10));
        UIUtil.SetLabel(transform, "Label_UserDesc", 970703, ContentsColorTBL.GetColor(10));
    }

    void SetRatePercent(int percent)
    {
        // For example, 13 becomes "13%", drawn in colour entry 21.
        string strPercent = string.Format("{0}%", percent);
        UIUtil.SetLabel(label_RatePercent, strPercent, ContentsColorTBL.GetColor(21));
    }
    #endregion

    #region Event
    public void OnClickPrevOccupy()
    {
        if (onPrevOccupy != null)
            onPrevOccupy();
    }

    public void OnClickCurrOccupy()
    {
        if (onCurrOccupy != null)
            onCurrOccupy();
    }
    #endregion
}
