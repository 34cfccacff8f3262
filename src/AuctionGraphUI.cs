/*
 * Shows a seven-day price graph for auction data, with three price-level labels, a row of date
 * labels and a cost description. Apply stores the data and fills the labels at once. The graph
 * series is only created in Update, once the graph's legend exists and data has been applied, and
 * Update then fills it. Until then UpdateSeries returns early, so an Apply before that first
 * Update only fills the labels. The y-axis runs from half the top price up to the top price, and
 * plotted values below that floor are raised to it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AuctionGraphUI : UIBase
{
    [SerializeField] UILabel[]			label_GoldGroup = null;
    [SerializeField] UILabel[]			label_DateGroup = null;
    [SerializeField] UILabel			label_GoldDesc	= null;
    [SerializeField] WMG_Axis_Graph		graph			= null;
    /// <summary>
    /// Set once the series has been created in Update. It is never cleared, so the series setup
    /// runs at most once per component.
    /// </summary>
    private bool bLoad;

    public WMG_Series series { get; private set; }
    public Auction.WeeklyPrice curData     { get; private set; }

    public override void Init()
    {
        base.Init();
        SetStaticUI();
    }

    public void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_PriceDesc", 925223);
    }

    /// <summary>
    /// UpdateSeries reads curData rather than its argument, so curData must be assigned before it
    /// runs. SetGoldGroup dereferences graphData directly, while SetGoldCostDesc handles null by
    /// showing "--".
    /// </summary>
    public void Apply(Auction.WeeklyPrice graphData)
    {
		curData = null;
        curData = graphData;
        SetGoldGroup(graphData);
        SetDateGroup(graphData);
        UpdateSeries(graphData);
        SetGoldCostDesc(graphData);
    }

    private void Update()
    {
        // Waits until the graph has a legend and Apply has supplied data.
        if (graph.legend != null && !bLoad && curData!=null)
        {

			bLoad = true;

            series = graph.addSeries();
            graph.useGroups = true;
            graph.xLabelType = WMG_Axis_Graph.labelTypes.groups;
            graph.groupsCentered = true;

            series.UseXDistBetweenToSpace = true;
            series.AutoUpdateXDistBetween = true;
            series.dataLabelsEnabled = true;
            series.lineScale = 0.5f;
            series.pointWidthHeight = 5;
            series.dataLabelsFontSize = 0.5f;
            series.dataLabelsOffset = new Vector2(0.75f, 10);

            // Points are added here because the UpdateSeries call made inside Apply returned early
            // while no series existed yet.
            UpdateSeries(curData);

            GameObject backgroundObj = GameObjectUtil.FindChildByName(graph.gameObject, "Background");
            backgroundObj.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds all seven points and their group labels from curData. Points and groups are cleared
	/// first, so repeated calls replace the points instead of appending to them.
	/// </summary>
	void UpdateSeries(Auction.WeeklyPrice graphData)
	{
        if (series == null || series.pointValues == null) return;
        series.pointValues.Clear();
        graph.groups.Clear();

        Auction.WeeklyPrice.DayInfo highInfo    = curData.GetHighAuctionInfo();                 // 현재 경매목록에서 가장 높은 gold시세

        // With no auction info, the seven points are flat at todayPrice. For example, todayPrice
        // 1000 gives an axis of 500 to 1000 with every point at 1000.
        if(highInfo==null)
        {   // 경매목록이 없을경우.
            graph.yAxisMaxValue = curData.todayPrice;
            graph.yAxisMinValue = graph.yAxisMaxValue * 0.5f;

            int dayIndex        = 0;

            for (int i=0; i<7; ++i )
            {
                series.pointValues.Add(new Vector2(++dayIndex, curData.todayPrice));                   
                graph.groups.Add("--");
            }

            Debug.LogWarning(" [ MarketPriceInfo ] is Null ");
        }
        else
        {   // 경매목록이 있을경우.
            // The axis top is the highest auction price only when isMatchDate is set; otherwise it
            // is todayPrice.
            long maxGold        = !curData.isMatchDate ? curData.todayPrice : highInfo.price;
            graph.yAxisMaxValue = maxGold;
            graph.yAxisMinValue = graph.yAxisMaxValue * 0.5f;

            float tempGold = 0;
            for (int i = 0; i < 7; i++)
            {
                Auction.WeeklyPrice.DayInfo itemInfo = null;
                // Packs the day dtPrevDate + i as year*10000 + month*100 + day, so it can be
                // compared with DayInfo.date. The days covered run from dtPrevDate through six
                // days later.
                int day = (curData.dtPrevDate.AddDays(i).Year * 10000) + (curData.dtPrevDate.AddDays(i).Month * 100) + (curData.dtPrevDate.AddDays(i).Day);
                foreach (Auction.WeeklyPrice.DayInfo info in curData.lst)
                {
                    if (info.date == day)
                    {
                        itemInfo = info;
                        break;
                    }
                }

                // This is the axis floor. A price under it is plotted at the floor, so with a
                // maximum of 1000 a price of 300 is drawn at 500.
                float minGold   = graph.yAxisMaxValue * 0.5f;                                           // 최저 Graphic 시세 (기준치로 그래프를 정확하게 표시하기 위해)
                                                                                                        
                if (itemInfo != null)                                                                                             
                {	// 해당 날짜에 매각한 시세가 있다면.                                                
                    // tempGold keeps the last plotted price so that later days with no entry can
                    // repeat it.
                    tempGold = !(minGold <= itemInfo.price) ? minGold : itemInfo.price;

                    series.pointValues.Add(new Vector2(i + 1, tempGold));                               // 그래프 좌표 추가
                    graph.groups.Add("--");                                                             // 그래프에 출력될 i 인덱스 Null.
                }
                else                                                                                    // 해당 날짜에 매각한 시세가 없다면.
                {
                    // A day with no entry repeats the last plotted price. If nothing has been
                    // plotted yet and matching hasn't happened, todayPrice is used instead. If
                    // matching has happened, the floor is used, so with a maximum of 1000 the
                    // point sits at 500.
                    if ( tempGold <= 0 && !curData.isMatchDate) tempGold = curData.todayPrice;

                    series.pointValues.Add(new Vector2(i + 1, (0 < tempGold) ? tempGold : minGold));    // 그래프 좌표 추가 ( 이전 시세 -> 그다음날 시세까지 이어지는 그래프 처리 )
                    graph.groups.Add("--");                                                             // 그래프에 출력될 i 인덱스 null.
                }
            }
        }

        // Runs after every rebuild, so the point size of 8 overrides the 5 set during setup in
        // Update.
        UIUtil.SetActive(series.dataLabelsParent, false);
        series.pointWidthHeight = 8;
        series.pointColor    = Color.green;
        series.lineColor     = Color.green;
    }

    private void SetGoldCostDesc(Auction.WeeklyPrice graphData)
    {
        if (graphData != null)
        {
            Auction.WeeklyPrice.DayInfo highInfo = graphData.GetHighAuctionInfo();
            // The highest auction's staticCost is used only when that price is at least todayPrice
            // and matching has happened. Otherwise today's staticCost is used.
            if (highInfo != null && graphData.todayPrice <= highInfo.price && graphData.isMatchDate)
            {
                UIUtil.SetLabel(label_GoldDesc, string.Format(Manage.Utility.GetString(925224), Manage.Utility.GetMoneyText(highInfo.staticCost)));
            }
            else
            {
                UIUtil.SetLabel(label_GoldDesc, string.Format(Manage.Utility.GetString(925224), Manage.Utility.GetMoneyText(graphData.todayInfo.staticCost)));
            }
        }
        else
        {
            UIUtil.SetLabel(label_GoldDesc, "--");
        }
    }

    /// <summary>
    /// Fills three labels with 100%, 83% and 66% of a reference price divided by its staticCost.
    /// The float product is truncated to long before the integer division, so a price of 1000 with
    /// staticCost 10 gives 100, 83 and 66. The label array needs at least three entries.
    /// </summary>
    private void SetGoldGroup(Auction.WeeklyPrice graphData)
    {
        ResetLabel(label_GoldGroup);

        Auction.WeeklyPrice.DayInfo highInfo    = graphData.GetHighAuctionInfo();               // 현재 경매목록에서 가장 높은 gold시세
        if (highInfo != null && graphData.isMatchDate)                                          // 금일경매목록 있을때 && 경매매칭이 진행됐을때
        {
            int index   = 0;
            UIUtil.SetLabel(label_GoldGroup[index++],   Manage.Utility.GetMoneyText(highInfo.price / highInfo.staticCost));
            UIUtil.SetLabel(label_GoldGroup[index++],   Manage.Utility.GetMoneyText((long)(highInfo.price * 0.83f) / highInfo.staticCost));
            UIUtil.SetLabel(label_GoldGroup[index++],   Manage.Utility.GetMoneyText((long)(highInfo.price * 0.66f) / highInfo.staticCost));
        }
        else                                                                                    // 금일경매목록 없을때 || 경매매칭 진행하지 않았을때 (저장된 가격이 없을때)
        {
            int index = 0;
            UIUtil.SetLabel(label_GoldGroup[index++],   Manage.Utility.GetMoneyText(graphData.todayPrice / graphData.todayStaticCost));
            UIUtil.SetLabel(label_GoldGroup[index++],   Manage.Utility.GetMoneyText((long)(graphData.todayPrice * 0.83f) / graphData.todayStaticCost));
            UIUtil.SetLabel(label_GoldGroup[index++],   Manage.Utility.GetMoneyText((long)(graphData.todayPrice * 0.66f) / graphData.todayStaticCost));
        }
    }

    /// <summary>
    /// Label i shows the local date i days back, formatted as month.day, starting with today at
    /// index 0. These dates come from the device clock, not from graphData or dtPrevDate.
    /// </summary>
    private void SetDateGroup(Auction.WeeklyPrice graphData)
    {
        ResetLabel(label_DateGroup);
        for (int i = 0; i < label_DateGroup.Length; i++)
        {
            DateTime date       = DateTime.Now.AddDays(-i);
            int day             = (date.Year * 10000) + (date.Month * 100) + (date.Day);
            Auction.WeeklyPrice.DayInfo tempInfo = new Auction.WeeklyPrice.DayInfo(day, 0);
            
            UIUtil.SetLabel(label_DateGroup[i], string.Format("{0:D2}.{1:D2}", tempInfo.month, tempInfo.day));
        }
    }

    /// <summary>
    /// Shows one fewer line segment than there are entries in curData.lst, since n points are
    /// joined by n-1 segments.
    /// </summary>
    private void SetLinesActive()
    {
        List<GameObject> GOs = series.getLines();
        if (GOs != null)
        {
            for (int i = 0; i < GOs.Count; ++i)
            {
                UIUtil.SetActive(GOs[i], i < curData.lst.Count - 1);
            }
        }
    }

    private void SetPointsActive()
    {
        List<GameObject> GOs = series.getPoints();
        if (GOs != null)
        {
            for (int i = 0; i < GOs.Count; ++i)
            {
                UIUtil.SetActive(GOs[i], true);
                // Only points whose index is below the entry count in curData.lst stay visible.
                UIUtil.SetActive(GOs[i], i < curData.lst.Count);
            }
        }
    }

    /// <summary>
    /// A null array is ignored.
    /// </summary>
    private void ResetLabel(UILabel[] labelList)
    {
        if (labelList != null)
        {
            foreach (UILabel label in labelList)
            {
                UIUtil.SetLabel(label, "--");
            }
        }
    }
}
