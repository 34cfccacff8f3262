/*
 * Shows the reward points the user's team is expected to earn from awards. Open hands the season
 * manager to Apply. Apply first has the manager refresh its award players and only then reads the
 * expected reward info, so the labels show the figures as they stand after that call.
 */
using UnityEngine;

/// <summary>
/// Box with the reward points the user's team stands to get for its players' awards so far.
/// </summary>
public class SeasonAwardBoxUI : UIBase
{
    [SerializeField] private UILabel label_GoldenGlovePoint;
    [SerializeField] private UILabel label_PlayerRecordPoint;
    [SerializeField] private UILabel label_TotalPoint;

    public static SeasonAwardBoxUI Open()
    {
        SeasonAwardBoxUI ui = MainUI.ActiveUI<SeasonAwardBoxUI>(UI.SeasonAwardBoxUI, new UIResc("BoxUI/SeasonAwardBoxUI"), true);
        if (ui != null)
        {
            ui.Apply(Singleton<SeasonManager>.Inst);
        }
        return ui;
    }

    public void Apply(SeasonManager seasonMgr)
    {
        seasonMgr.RefreshAwardPlayers(false);

        Season.ExpectedRewardInfo info = seasonMgr.rewardInfo.expectedRewardInfo;
        UIUtil.SetLabel(label_GoldenGlovePoint, Manage.Utility.GetMoneyText(info.goldenGlove));
        UIUtil.SetLabel(label_PlayerRecordPoint, Manage.Utility.GetMoneyText(info.playerRecord));
        // The total is summed here from the two values shown above rather than read elsewhere, so
        // it always agrees with them: 1200 and 300 give 1500, each then formatted by GetMoneyText.
        UIUtil.SetLabel(label_TotalPoint, Manage.Utility.GetMoneyText(info.goldenGlove + info.playerRecord));
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }
}
