/*
 * Shows a popup that lists, for each hall-of-fame category in the given list, its name, rank,
 * record and reward, with the summed reward below. Open activates the popup and hands the data to
 * Refresh. Init builds one pooled row per category the HallofFameManager knows, so Refresh can
 * fill at most that many rows, and any further list entries are not shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class HallofFameRewardBox : UIBase {
    [SerializeField] private UILabel[] label;
    [SerializeField] private UILabel label_reward;
    [SerializeField] private UIScrollView scroll;
    [SerializeField] private UIGrid Grid;
    [SerializeField] private GameObjectPool pool;


    /// <summary>
    /// ActiveUI can yield null, in which case nothing is refreshed and the passed data is dropped.
    /// </summary>
    public static void Open(int totalvalue, List<HallofFameRankingData> list) {
        HallofFameRewardBox ui = MainUI.ActiveUI<HallofFameRewardBox>(UI.HallofFameRewardBoxUI, new UIResc("Mission/HallofFameRewardBoxUI"), true, false);
        if (null != ui) {
            ui.Refresh(totalvalue, list);
        }
    }
    
    public override void Init() {
        base.Init();

        // The row count comes from the manager's data count at Init time, not from any list passed
        // to Refresh later.
        for (int i = 0; i < Singleton<HallofFameManager>.Inst.GetData().Count; i++) {
            pool.AddChild(Grid.gameObject);
        }

        UIUtil.SetLabel(label[0], 954022);
        UIUtil.SetLabel(label[1], 954023);
        UIUtil.SetLabel(label[2], 954007);
        UIUtil.SetLabel(label[3], 954016);
        UIUtil.SetLabel(label[4], 954019);
        UIUtil.SetLabel(label[5], 954024);
        UIUtil.SetLabel(label[6], 954025);
        UIUtil.SetLabel(label[7], 900081);

        scroll.ResetPosition();
        Grid.Reposition();
    }
    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        OnClick_Close();
        return true;
    }
    
    /// <summary>
    /// Rows past the end of the list are hidden, never removed; a hidden row is re-activated
    /// when a later list reaches it.
    /// </summary>
    void Refresh(int totalvalue, List<HallofFameRankingData> list) {
        for (int i = 0; i < Grid.transform.childCount; i++) {
            if (list.Count > i) {
                Grid.GetChild(i).gameObject.SetActive(true);
                // The display name is looked up from the manager by the entry's type, so each type
                // in the list needs a matching category there.
                HallofFameData data = Singleton<HallofFameManager>.Inst.GetData(list[i].type);
                Grid.GetChild(i).GetComponent<HallofFameRewardBoxItem>().Refresh(Manage.Utility.GetString(data.Data.NameExStringID), list[i].rank, list[i].reward, list[i].count);
            }
            else {
                Grid.GetChild(i).gameObject.SetActive(false);
            }
        }

        scroll.ResetPosition();
        Grid.Reposition();

        UIUtil.SetLabel(label_reward, Manage.Utility.GetMoneyText(totalvalue));
    }

    public void OnClick_Close() {
        SetActive(false);
    }
}
