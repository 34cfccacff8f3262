/*
 * Shows the all-time ranking popup for one hall-of-fame category: the player's own rank and record
 * in the header and up to twenty ranked rows below. Open stores the line-up callback before
 * calling Refresh. Each row's click is routed through OnClickLineUp to that callback, so the
 * caller decides what happens when a ranked user is picked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HallofFameTotalRankingBox : UIBase {
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel label_myRank;
    [SerializeField] private UILabel label_myRecord;

    [SerializeField] private GameObjectPool pool_rank;

    [SerializeField] private GameObject emptyGroup;
    [SerializeField] private UILabel[] label;

    [SerializeField]
    private UIScrollView Scroll_rank;
    [SerializeField]
    private UIGrid Grid_rank;

    private Action<int, byte> OnLineUp;

    public static void Open(int subtype, List<HallofFameRankingData> list, Action<int, byte> onLineUp) {
        HallofFameTotalRankingBox ui = MainUI.ActiveUI<HallofFameTotalRankingBox>(UI.HallofFameTotalRankingBoxUI, new UIResc("Mission/HallofFameTotalRankingBoxUI"), true, false);
        if (null != ui) {
            ui.OnLineUp = onLineUp;
            ui.Refresh(subtype, list);
        }
    }

    public override void Init() {
        base.Init();

        // The pool holds a fixed twenty rows; list entries beyond those are never shown.
        for (int i = 0; i < 20; i++) {
            GameObject itemgo = pool_rank.AddChild(Grid_rank.gameObject);
            itemgo.GetComponent<HallofFameRankingBoxItem>().onClick = OnClickLineUp;
        }
        UIUtil.SetLabel(label[0], 954007);
        UIUtil.SetLabel(label[1], 954015);
        UIUtil.SetLabel(label[2], 954016);
        UIUtil.SetLabel(label[3], 954017);
        UIUtil.SetLabel(label[4], 954016);
        UIUtil.SetLabel(label[5], 991060);
        UIUtil.SetLabel(label[6], 954026);

        Scroll_rank.ResetPosition();
        Grid_rank.Reposition();
    }
    
    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        OnClick_Close();
        return true;
    }

    void Refresh(int subtype, List<HallofFameRankingData> list) {
        HallofFameData data = Singleton<HallofFameManager>.Inst.GetData(subtype);

        UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(954021, Manage.Utility.GetString(data.Data.NameExStringID)));

        // Reads slot 1 of the player's rank and record arrays, where the weekly box reads slot 0;
        // a rank of 0 means unranked and is shown with a smaller font.
        if (data.myRank[1] == 0) {
            UIUtil.SetLabel(label_myRank, 954020);
            UIUtil.SetLabel(label_myRecord, " - ");
            label_myRank.fontSize = 20;
        }
        else {
            UIUtil.SetLabel(label_myRank, Manage.Utility.GetMoneyText(data.myRank[1]));
            UIUtil.SetLabel(label_myRecord, Manage.Utility.GetMoneyText(data.myRecord[1]));
            label_myRank.fontSize = 30;
        }
        for (int i = 0; i < Grid_rank.transform.childCount; i++) {
            // Row i shows list[i + 1], so the first list entry is never drawn as a row. Example: a
            // list of 4 fills rows 0 to 2 with entries 1 to 3 and hides rows 3 to 19.
            if (list.Count > (i + 1)) {
                Grid_rank.GetChild(i).GetComponent<HallofFameRankingBoxItem>().Refresh(list[i + 1], i);
                Grid_rank.GetChild(i).gameObject.SetActive(true);
            }
            else {
                Grid_rank.GetChild(i).gameObject.SetActive(false);
            }
        }
        // The empty notice appears when the list holds at most one entry, which is exactly when no
        // row is active.
        emptyGroup.SetActive(list.Count > 1 ? false : true);

        Scroll_rank.ResetPosition();
        Grid_rank.Reposition();
    }

    public void OnClick_Close() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void OnClick_Ok() {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);
    }
    
    public void OnClickLineUp(int userIndex, byte divisionNo) {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The callback is optional; without one a click only plays the sound.
        if (OnLineUp != null)
            OnLineUp(userIndex, divisionNo);
    }
}
