/*
 * Rebuilds the daily-mission list from pooled rows on each Refresh and forwards the claim-all
 * button to AllReceiveAction, which the owning screen sets. Refresh empties the grid, adds the
 * event row first when the event is on, then adds one row per mission. It enables claim-all only
 * when the manager reports rewards to collect.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DailyMissionUI : UIBase
{
    [SerializeField] private UILabel[] label;
    [SerializeField] private UILabel label_completeCount;
    [SerializeField] private UIScrollView Scroll;
    [SerializeField] private UIGrid Grid;
    [SerializeField] private GameObjectPool pool;
    [SerializeField] private UIButton button_Allreceive;

    public Action AllReceiveAction;

    public override void Init()
    {
        UIUtil.SetLabel(label[0], 951002);
        UIUtil.SetLabel(label[1], 951003);
        UIUtil.SetLabel(label[2], 951004);
        base.Init();
    }
    
        public override bool Shuts()
	{
		return base.Shuts();
	}

    public override void Clear()
    {
        base.Clear();
    }
    

    public void Refresh(List<MissionDailyData> datalist, MissionDailyEventData eventdata, System.Action<MissionDailyData> action, int completecount)
    {
        // Returns every pooled row under the grid before new ones are added, so rows do not pile
        // up across refreshes.
        pool.Remove(Grid.gameObject);

        if (eventdata != null && eventdata.bIsEvent)
        {
            GameObject goEventData = pool.AddChild(Grid.gameObject);
            goEventData.GetComponent<DailyMissionItem>().Apply(eventdata, action);
        }

        for (int i = 0; i < datalist.Count; i++)
        {

            GameObject go = pool.AddChild(Grid.gameObject);
            go.GetComponent<DailyMissionItem>().Apply(datalist[i], action);

        }
        // Repositions the grid before resetting the scroll, so the scroll works out its bounds from
        // the new rows and a shorter list does not stay scrolled past its end.
        Grid.Reposition();
        Scroll.ResetPosition();

        // Claim-all is enabled only when the reward count is nonzero.
        button_Allreceive.isEnabled = (MissionDailyManager.Inst.GetRewardCount() == 0) ? false : true;

        // Shows, for example, "3/5"; the total is the mission count and leaves out the event row.
        UIUtil.SetLabel(label_completeCount, completecount + "/" + datalist.Count);
    }

    public void OnAllReceive()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Invoked without a null check, so the owner must set AllReceiveAction before the button
        // is pressed.
        AllReceiveAction();
    }

}
