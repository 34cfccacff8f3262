/*
 * Fills one reward-popup row: the category name is shown as given, while rank, record and reward
 * all go through GetMoneyText.
 */
using UnityEngine;

public class HallofFameRewardBoxItem : UIDragScrollView {
    [SerializeField] private UILabel label_title;
    [SerializeField] private UILabel label_rank;
    [SerializeField] private UILabel label_record;
    [SerializeField] private UILabel label_reward;


    /// <summary>
    /// Reward comes before record here; the reward box passes each entry's count as the record.
    /// </summary>
    public void Refresh(string type, int rank, int rewardvalue, long record) {
        UIUtil.SetLabel(label_title, type);
        UIUtil.SetLabel(label_rank, Manage.Utility.GetMoneyText(rank));
        UIUtil.SetLabel(label_record, Manage.Utility.GetMoneyText(record));
        UIUtil.SetLabel(label_reward, Manage.Utility.GetMoneyText(rewardvalue));

    }
}
