/*
 * Shows the weekly ranking popup for one hall-of-fame category, with two tabs: a ranked list and a
 * table of rewards by rank. Open stores the line-up callback before Refresh runs. Init has already
 * built twenty rows in each grid, so both tabs cap at twenty entries. Refresh fills the header
 * from the player's weekly rank and record, fills ranking rows from the list, and fills reward
 * rows from HOFWeeklyResultRewardTBL for as many ranks as the list shows. OnToggle switches which
 * tab's group is visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HallofFameWeeklyRankingBox : UIBase {
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel label_myRank;
    [SerializeField] private UILabel label_myRecord;
    [SerializeField] private UILabel label_myReward;

    [SerializeField] private GameObjectPool pool_rank;

    [SerializeField] private UITexture texutre_reward;
    [SerializeField] private UILabel[] label;
    [SerializeField]
    private UIScrollView Scroll_rank;
    [SerializeField]
    private UIGrid Grid_rank;

    [SerializeField] private UIToggle toggle_rank;
    [SerializeField] private GameObject RankingGroup;
    [SerializeField] private GameObject RewardGroup;
    [SerializeField] private GameObject EmptyGroup;

    [SerializeField] private UIScrollView Scroll_reward;
    [SerializeField] private UIGrid Grid_reward;
    [SerializeField] private GameObjectPool pool_reward;

    private int CurrentSubType;

    private Action<int, byte> onLineupView;

    public static void Open(int subtype, List<HallofFameRankingData> list, Action<int, byte> onLineUp) {
        HallofFameWeeklyRankingBox ui = MainUI.ActiveUI<HallofFameWeeklyRankingBox>(UI.HallofFameWeeklyRankingBoxUI, new UIResc("Mission/HallofFameWeeklyRankingBoxUI"), true, false);
        if (null != ui) {
            ui.onLineupView = onLineUp;
            ui.Refresh(subtype, list);
        }
    }
    
    public override void Init() {
        base.Init();
        for (int i = 0; i < 20; i++) {
            GameObject itemgo = pool_rank.AddChild(Grid_rank.gameObject);
            // Ranking rows forward clicks through OnClickLineupView; reward rows get no callback.
            itemgo.GetComponent<HallofFameRankingBoxItem>().onClick = OnClickLineupView;
        }

        for (int i = 0; i < 20; i++) {
            pool_reward.AddChild(Grid_reward.gameObject);
        }

        UIUtil.SetLabel(label[0], 954013);
        UIUtil.SetLabel(label[1], 954014);
        UIUtil.SetLabel(label[2], 954007);
        UIUtil.SetLabel(label[3], 954015);
        UIUtil.SetLabel(label[4], 954016);
        UIUtil.SetLabel(label[5], 954017);
        UIUtil.SetLabel(label[6], 954016);
        UIUtil.SetLabel(label[7], 954018);
        UIUtil.SetLabel(label[8], 900081);
        UIUtil.SetLabel(label[9], 954007);
        UIUtil.SetLabel(label[10], 954019);
        UIUtil.SetLabel(label[11], 954026);

        Scroll_rank.ResetPosition();
        Grid_rank.Reposition();

        Scroll_reward.ResetPosition();
        Grid_reward.Reposition();
    }
    public override void Clear() {
        base.Clear();
    }

    public override bool Shuts() {
        OnClick_Close();
        return true;
    }
    
    void Refresh(int subtype, List<HallofFameRankingData> list) {
        CurrentSubType = subtype;
        HallofFameData data = Singleton<HallofFameManager>.Inst.GetData(subtype);

        // Reward for the player's own weekly rank in slot 0; the same variable is reused for each
        // row in the reward loop below.
        int rewardcount = HOFWeeklyResultRewardTBL.GetReward(data.Data.Type, data.myRank[0]);

        UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(954012, Manage.Utility.GetString(data.Data.NameExStringID)));

        // Rank 0 means the player is unranked this week, and it is shown with a smaller font.
        if (data.myRank[0] == 0) {
            UIUtil.SetLabel(label_myRank, 954020);
            UIUtil.SetLabel(label_myRecord, " - ");
            label_myRank.fontSize = 20;
        }
        else {
            UIUtil.SetLabel(label_myRank, Manage.Utility.GetMoneyText(data.myRank[0]));
            UIUtil.SetLabel(label_myRecord, Manage.Utility.GetMoneyText(data.myRecord[0]));
            label_myRank.fontSize = 30;
        }

        UIUtil.SetLabel(label_myReward, Manage.Utility.GetMoneyText(rewardcount));

        // The reward icon is the same item icon whatever the category.
        UIUtil.SetTexture(texutre_reward, Manage.Utility.GetItemIcon("Gold_6"));
        for (int i = 0; i < Grid_rank.transform.childCount; i++) {
            // Row i shows list[i + 1], so the first entry is skipped; with 6 entries, rows 0 to 4
            // show entries 1 to 5.
            if (list.Count > (i+1)) {
                Grid_rank.GetChild(i).GetComponent<HallofFameRankingBoxItem>().Refresh(list[i + 1], i);
                Grid_rank.GetChild(i).gameObject.SetActive(true);
            }
            else {
                Grid_rank.GetChild(i).gameObject.SetActive(false);
            }
        }
        // The empty notice appears when the list holds at most one entry.
        EmptyGroup.SetActive(list.Count > 1 ? false : true);
        Scroll_rank.ResetPosition();
        Grid_rank.Reposition();

        // reward

        for (int i = 0; i < Grid_reward.transform.childCount; i++) {
            rewardcount = HOFWeeklyResultRewardTBL.GetReward(data.Data.Type, i + 1);
            // Reward rows follow the list length, not the reward table. With 6 list entries, rows
            // for ranks 1 to 5 are shown, and each row also receives the player's weekly rank.
            if (list.Count > (i + 1)) {
                Grid_reward.GetChild(i).GetComponent<HallofFameRankingBoxRewardItem>().Refresh(rewardcount, i + 1, data.myRank[0]);
                Grid_reward.GetChild(i).gameObject.SetActive(true);
            }
            else {
                Grid_reward.GetChild(i).gameObject.SetActive(false);
            }
        }

        Scroll_reward.ResetPosition();
        Grid_reward.Reposition();
    }
    
    public void OnClick_Close() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void OnClick_Ok() {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);
    }

    public void OnToggle() {
        // The toggle keeps the two groups exclusive: on shows rankings and off shows rewards.
        RankingGroup.SetActive(toggle_rank.value);
        RewardGroup.SetActive(!toggle_rank.value);
    }

    public void OnPlaySoundOK() {
        // Only plays the select sound; it changes no state.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public void OnClickLineupView(int userIndex, byte divisionNo) {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The callback is optional; with none set, a click only plays the sound.
        if (onLineupView != null)
            onLineupView(userIndex, divisionNo);
    }
}
