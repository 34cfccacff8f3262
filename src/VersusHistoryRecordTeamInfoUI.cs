/*
 * Shows a versus summary: Apply hands the info to the record and team sub-panels, then fills a
 * pooled grid with one item per entry in the history's match result points.
 */
using UnityEngine;

public class VersusHistoryRecordTeamInfoUI : UIBase
{
    [SerializeField]
    private VersusHistoryRecordInfo recordInfo;
    [SerializeField]
    private VersusHistoryTeamInfo teamInfo;

    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UIScrollView svList;

    public GameObjectPool goPool { get; private set; }


    public override void Init()
	{
		base.Init();

		goPool = GameObjectPool.MakeComponent(this.gameObject,
            UIManager.LoadOBJ(new UIResc("Versus/VersusLatestMatchListItem")), 30, 30);
    }


	public override void Clear()
	{
		base.Clear();
	}
    #region list item

    void ClearListItem()
    {
        if (goPool.Remove(grid.gameObject)) grid.Reposition();
    }
    #endregion

    public void Apply(VersusInfo info)
    {
        recordInfo.Apply(info);
        teamInfo.Apply(info);

        SetRecentGamesList(info.vsHistory);
    }

    void SetRecentGamesList(Versus.History history)
    {        
        // An empty history returns before ClearListItem, so rows from a previous Apply stay on
        // screen.
        if (history.matchResultPoints.Count <= 0) return;

        ClearListItem();
        for (int i = 0; i < history.matchResultPoints.Count; i++)
        {
            GameObject obj = goPool.AddChild(grid.gameObject);

            if (null != obj)
            {
                VersusLatesMatchListItemUI listItem = obj.GetComponent<VersusLatesMatchListItemUI>();
                if (null != listItem)
                {
                    listItem.Apply(history.matchResultPoints[i]);
                }
                // The grid is repositioned after each added item, and the scroll view is reset
                // once after the loop.
                grid.Reposition();
            }
        }
        svList.ResetPosition();
    }
}
