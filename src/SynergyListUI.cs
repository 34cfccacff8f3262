/*
 * A scrolling synergy list for one roster, filtered by year. Apply reads every synergy for the
 * roster, keeps those matching the filter, sorts them, and builds up to eight pooled rows. The
 * wrap content then recycles those rows by calling OnUpdataSynergyData as the list scrolls.
 * Selection is kept here as selSynergyData and pushed to the visible rows, and row clicks and
 * filter changes are passed on through onClickSynergy. The filter box reports picks to
 * OnClickFilterType, which rebuilds the list and clears the selection.
 */
using System.Collections.Generic;

public class SynergyListUI : UIBase
{
    [UnityEngine.SerializeField]
    private UIScrollView uiScrollView;

    [UnityEngine.SerializeField]
    private UIGrid uiGrid;

    [UnityEngine.SerializeField]
    private UIWrapContent uiWrapContent;

    [UnityEngine.SerializeField]
    private SynergyListItemUI prefab_SynergyItem;

    [UnityEngine.SerializeField]
    private SynergyFilterBoxUI uiFilterBox;

    [UnityEngine.SerializeField]
    private UISprite sprite_FilterSelectBG;


    /// <summary>
    /// Apply stops adding rows once count exceeds this value, so counts 0 to 7 each add a row: at
    /// most eight rows exist, however long the data list is.
    /// </summary>
    private const int wrapPrefabCount = 7;

    public dgOnUIEvent onClickFilterOpen;
    public dgOnClickSynergy onClickSynergy;

    #region Base Methods...

    public int rosterNo { get; private set; }
    /// <summary>
    /// 0 means no year filter; any other value is compared with SynergyData.year.
    /// </summary>
    public int curfilter { get; private set; }

    public List<SynergyData> lstSynergyDatas { get; private set; }
    public List<SynergyData> filterDatas { get; private set; }
    public List<SynergyListItemUI> lstSynergyItems { get; private set; }

    public GameObjectPool goPool { get; private set; }
    
    #endregion Base Methods...

    public SynergyData selSynergyData { get; private set; }

    public int selSynergyID
    {
        get { return (selSynergyData == null) ? 0 : selSynergyData.uID; }
    }

    /// <summary>
    /// True only when a synergy with a uID above 0 is selected; a selected entry whose uID is 0 or
    /// less counts as no selection.
    /// </summary>
    public bool isSelSynersy
    {
        get { return (0 < selSynergyID) ? true : false; }
    }

    public override void Init()
    {
        base.Init();

        Initialize();
    }

    private bool Initialize()
    {
        // The pool is created from the row prefab with 10 and 10 as its sizing arguments; the rows
        // in Apply are drawn from it.
        goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc(prefab_SynergyItem)), 10, 10);

        if (null != uiWrapContent)
            uiWrapContent.onInitializeItem = OnUpdataSynergyData;

        if (null != uiFilterBox)
        {
            uiFilterBox.Init();
            uiFilterBox.onClickFilter = OnClickFilterType;
            uiFilterBox.onCloseEvent = OnCloseFilterBox;

            UIUtil.SetActive(uiFilterBox, false);

            // Hides the filter background so the list starts with the filter box closed.
            OnCloseFilterBox();
        }

        SetStaticUI();

        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_ListDescL", 925421);
        UIUtil.SetLabel(transform, "Label_ListDescR", 925422);
    }

    /// <summary>
    /// When the pool's Remove on the wrap content object reports true, the grid, the wrap order and
    /// the scroll position are refreshed. The row list is cleared in every case, because the
    /// recycle callback indexes it by wrap index.
    /// </summary>
    private void ClearPool()
    {
        if (goPool.Remove(uiWrapContent.gameObject))
        {
            uiGrid.repositionNow = true;
            uiWrapContent.SortAlphabetically();
            uiScrollView.ResetPosition();
        }

        if (lstSynergyItems != null)
            lstSynergyItems.Clear();

        uiScrollView.ResetPosition();
    }

    /// <summary>
    /// lstSynergyItems is first created here, so SetSelected and the recycle callback need Apply to
    /// have run once. An empty filter result leaves the wrap content with no rows, and the index
    /// range from the previous call stays set.
    /// </summary>
    public void Apply(int _rosterNo, int _curFilter)
    {
        this.rosterNo = _rosterNo;
        this.curfilter = _curFilter;

        if (lstSynergyItems == null)
            lstSynergyItems = new List<SynergyListItemUI>();

        ClearPool();

        filterDatas = GetFilterDatas(rosterNo, curfilter);

        if (filterDatas != null && 0 < filterDatas.Count)
        {
            // The wrap index range has to be in place before rows are added and
            // SortBasedOnScrollMovement runs, since the wrap content maps rows to data through it.
            ApplyWrapContent();
            OnSort(filterDatas);

            
            int count = 0;
            foreach (SynergyData data in filterDatas)
            {          
                if (wrapPrefabCount < count)
                {
                    break;
                }

                UnityEngine.GameObject go = goPool.AddChild(uiWrapContent.gameObject);
            
                if (null != go)
                {
                    SynergyListItemUI item = go.GetComponent<SynergyListItemUI>();
                    if (null != item)
                    {
                        item.Init();
                        item.Apply(data);
                        item.onClickSynergy = OnClick_SynergyItem;
                        lstSynergyItems.Add(item);
                    }
                }
                
                ++count;
            }
        }

        // The scroll position is reset before the grid is laid out and the wrap content re-sorted,
        // so the first rows show the first sorted entries.
        uiScrollView.ResetPosition();

        uiGrid.Reposition();
        uiWrapContent.SortBasedOnScrollMovement();
    }

    #region Sort, Filter...

    private void OnSort(List<SynergyData> lstData)
    {
        lstData.Sort(SynergyData.CompareOrderNoEx);
    }

    /// <summary>
    /// Fills lstSynergyDatas with the full list and returns a new filtered list; for example,
    /// filter 3 keeps only entries whose year is 3, while filter 0 keeps them all. A null or empty
    /// source gives an empty list, never null.
    /// </summary>
    private List<SynergyData> GetFilterDatas(int rosterNo, int curFilter)
    {
        // 연도 시너지는 변경 시키지 않기 위해 모든 시너지 Data 를 가져오고 filter에 맞춰 보여준다. 
        lstSynergyDatas =  Synergy.Utility.GetApplySynergyList(rosterNo);

        List<SynergyData> filterData = new List<SynergyData>();
        
        if (lstSynergyDatas != null && 0 < lstSynergyDatas.Count)
        {
            foreach (SynergyData data in lstSynergyDatas)
            {
                if (curFilter == 0)
                {
                    filterData.Add(data);
                    continue;
                }

                if (data.year == curFilter)
                {
                    filterData.Add(data);
                    continue;
                }
            }
        }

        return filterData;
    }

    #endregion Sort, Filter...
    
    /// <summary>
    /// Highlights every row whose data uID equals the given one; passing 0 unhighlights rows with
    /// positive uIDs.
    /// </summary>
    public void SetSelected(int uID)
    {
        foreach (SynergyListItemUI itemUI in lstSynergyItems)
        {
            itemUI.SetSelected((itemUI.synergyData.uID == uID));
        }
    }

    /// <summary>
    /// Returns false when the filter is unchanged, so callers can skip a rebuild.
    /// </summary>
    public bool SetFilter(int filterID)
    {
        if (curfilter == filterID)
        {
            return false;
        }

        this.curfilter = filterID;

        return true;
    }

    #region OnEvent...

    /// <summary>
    /// Clicking the selected row again clears the selection, a null argument always clears it, and
    /// any other row becomes the selection. The listener always receives the clicked data rather
    /// than the resulting selection, so it receives the row even when the click deselected it.
    /// </summary>
    private void OnClick_SynergyItem(SynergyData data)
    {
        if (isSelSynersy)
        {
            if (data != null)
            {
                if (selSynergyID == data.uID)
                {
                    selSynergyData = null;
                }
                else
                {
                    selSynergyData = data;
                }
            }
            else
            {
                selSynergyData = data;
            }
        }
        else
        {
            selSynergyData = data;
        }

        SetSelected(selSynergyID);

        if (onClickSynergy != null)
            onClickSynergy(data);

    }

    private void OnClick_FilterOpen()
    {
        if (null != uiFilterBox)
        {
            uiFilterBox.Apply(curfilter);

            UIUtil.SetActive(sprite_FilterSelectBG, true);
        }
    }

    private void OnCloseFilterBox()
    {
        UIUtil.SetActive(sprite_FilterSelectBG, false);
    }

    /// <summary>
    /// A rebuild and a selection reset happen only when the filter actually changes; the reset
    /// passes null, so the listener is notified with null.
    /// </summary>
    private void OnClickFilterType(int selFilter)
    {
        if (SetFilter(selFilter))
        {
            Apply(rosterNo, curfilter);
            OnClick_SynergyItem(null);
        }
    }

    #endregion OnEvnet...

    /// <summary>
    /// The range runs from -(Count - 1) up to 0; for example 20 entries give minIndex -19 and
    /// maxIndex 0, so scrolling reports real indexes from 0 down to -19.
    /// </summary>
    private void ApplyWrapContent()
    {
        uiWrapContent.minIndex = -(filterDatas.Count - 1);
        uiWrapContent.maxIndex = 0;
        uiWrapContent.onInitializeItem = OnUpdataSynergyData;
    }

    /// <summary>
    /// The negative real index from the wrap content is turned back into a list position: -5
    /// becomes 5, which picks filterDatas[5]. wrapIndex picks which of the pooled rows to refill,
    /// and the row is highlighted again when its new data is the selected one.
    /// </summary>
    private void OnUpdataSynergyData(UnityEngine.GameObject go, int wrapIndex, int realIndex)
    {
        int realIdx = realIndex;
        if (0 > realIdx)
            realIdx *= -1;

        if (realIdx < filterDatas.Count)
        {
            if (null != lstSynergyItems[wrapIndex])
            {
                lstSynergyItems[wrapIndex].Apply(filterDatas[realIdx]);
                lstSynergyItems[wrapIndex].SetSelected(lstSynergyItems[wrapIndex].synergyData.uID == selSynergyID);
                lstSynergyItems[wrapIndex].onClickSynergy = OnClick_SynergyItem;
            }
        }
    }
}
