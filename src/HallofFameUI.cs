/*
 * Main hall-of-fame screen with a grid of cards, a weekly number label and a countdown to the
 * weekly reset. Apply must run before RefreshTotalRank, because it creates the cards that the
 * refresh then fills by child index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HallofFameUI : UIBase {

    [SerializeField]
    private UILabel[] label;

    [SerializeField] private UILabel label_Time;
    [SerializeField] private UILabel label_weekly;
    [SerializeField] private UIScrollView ScrollList;
    [SerializeField] private UIGrid Grid;
    [SerializeField] private GameObjectPool pool;

    public override void Init() {
        base.Init();
        UIUtil.SetLabel(label[0], 954001);
        UIUtil.SetLabel(label[1], 954004);
        UIUtil.SetLabel(label[2], 954005);
    }

    public override bool Shuts() {
        return base.Shuts();
    }
    
    public override void Clear() {
        base.Clear();
    }
    
    public void Apply(int count, Action<HallofFameManager.TYPE, int> ItemClick) {
        // Two cards per category: the weekly one at an even index and the total one right after
        // it.
        for (int i = 0; i < count*2; i++) {
            GameObject itemgo = pool.AddChild(Grid.gameObject);
            itemgo.GetComponent<HallofFameTotalRankItem>().onClick = ItemClick;
        }

        ScrollList.ResetPosition();
        Grid.Reposition();
    }

    public void RefreshTotalRank(Dictionary<int, HallofFameData> dicData) {
        int i = 0;
        // Relies on dicData having no more entries than the count given to Apply; with 3 entries,
        // children 0 to 5 are filled.
        foreach (var v in dicData) {
            Grid.GetChild(i).gameObject.GetComponent<HallofFameTotalRankItem>().Apply(v.Value, HallofFameManager.TYPE.WEEKLY);
            i++;
            Grid.GetChild(i).gameObject.GetComponent<HallofFameTotalRankItem>().Apply(v.Value, HallofFameManager.TYPE.TOTAL);
            i++;
        }
        UIUtil.SetLabel(label_weekly, string.Format(Manage.Utility.GetString(954002), Singleton<HallofFameManager>.Inst.Weekly.ToString()));
    }
    
    void Update() {
        // Once the remaining time goes negative, the label stops changing and keeps its last text.
        if (Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.remainTime.TotalSeconds >= 0)
            UpdateTime(Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.remainTime);
    }

    private void UpdateTime(TimeSpan dt) {
        // Over a day, shows whole days with the hour and minute parts, e.g. 30h15m gives 1, 6, 15;
        // otherwise shows total hours, minutes and seconds, e.g. 5h30m gives 5, 30, 0.
        if (dt.TotalHours > 24) {
            UIUtil.SetLabel(label_Time, string.Format(Manage.Utility.GetString(954003), string.Format(Manage.Utility.GetString(931032), (int)dt.TotalDays, dt.Hours, dt.Minutes)));
        }
        else {
            UIUtil.SetLabel(label_Time, string.Format(Manage.Utility.GetString(954003), string.Format(Manage.Utility.GetString(931033), (int)dt.TotalHours, dt.Minutes, dt.Seconds)));
        }
    }
}
