/*
 * Shows a summary for one rank kind: a title pair, the player's rank or class with a record value,
 * and the reward that rank would earn. Apply runs titles, then values, then rewards. The value
 * step hides the reward area for a rank of 0 or less. The reward step re-shows it for class
 * rewards, or hides it again when no table row matches. Rewards come from a weekly result table
 * for ranked kinds and from a class lookup for UserClass. They fill four fixed item slots: the
 * rank icon, the money bag, then two item rewards.
 */
using UnityEngine;

/// <summary>
/// 랭크 점수 정보 및 보상
/// </summary>
public class VersusHistoryRankInfoUI : UIBase
{
    /// <summary>
    /// Holds five labels, filled by index in Initialize. SetNotEnoughRewardRank overwrites index 0.
    /// </summary>
    [SerializeField] private Unit.StringUIs stringUIs = null;

    [SerializeField] GameObject goNoneReward = null;
    [SerializeField] GameObject goReward = null;
    [SerializeField] UILabel label_RankTitle = null;
    [SerializeField] UILabel label_RankValue = null;
    [SerializeField] UILabel label_RankValueSmall = null;
    [SerializeField] UILabel label_RecordTitle = null;
    [SerializeField] UILabel label_RecordValue = null;
    [SerializeField] RankGradeIconUI uiRankGradeIcon = null;

    // Reward
    [SerializeField] UIGrid grid_Item = null;
    /// <summary>
    /// SetReward and SetRewardForClass index slots 0 to 3 directly, so at least four entries are
    /// needed and slots 1 to 3 must be non-null. Initialize merely skips null entries.
    /// </summary>
    [SerializeField] HistoryRankInfoItemUI[] uiItemSlot = null;

    //================================================================
    //	Init
    //	UI 초기화.
    //================================================================
    public override void Init()
    {
        base.Init();

        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private bool Initialize()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 912088); // 최종 등급 이름
        Unit.StringUIs.SetLabel(stringUIs, 1, 954018); // 받을 수 있는 보상
        Unit.StringUIs.SetLabel(stringUIs, 2, 954018); // 받을 수 있는 보상
        Unit.StringUIs.SetLabel(stringUIs, 3, 912232); // 보유 명예
        Unit.StringUIs.SetLabel(stringUIs, 4, 912233); // 누적 보상

        // Each slot is prepared with the same item-unit resource before any reward is applied.
        for (int i = 0; i < uiItemSlot.Length; ++i)
        {
            if (null != uiItemSlot[i])
            {
                uiItemSlot[i].Init(new UIResc(AppResc.uiItemUnit64R));
            }
        }

        return true;
    }

    public void Apply(Versus.eRankKind kind, VersusInfo info)
    {
        // The order matters. SetInfoValue can hide the reward area, and SetInfoReward may then
        // show it or hide it again.
        SetInfoTitle(kind);
        SetInfoValue(kind, info);
        SetInfoReward(kind, info);
    }

    private void SetInfoTitle(Versus.eRankKind kind)
    {
        switch (kind)
        {
            case Versus.eRankKind.UserRank: SetTitle(954017, 900163); break;
            case Versus.eRankKind.UserClass: SetTitle(912095, 900163); break;
            case Versus.eRankKind.MaxSuccessive: SetTitle(954017, 900161); break;
            case Versus.eRankKind.HomeRun: SetTitle(954017, 912096); break;
            case Versus.eRankKind.StrikeOut: SetTitle(954017, 912087); break;
        }
    }

    private void SetTitle(int rankID, int recordID)
    {
        UIUtil.SetLabel(label_RankTitle, rankID);
        UIUtil.SetLabel(label_RecordTitle, recordID);
    }

    private void SetInfoValue(Versus.eRankKind kind, VersusInfo info)
    {
        // Clears the grade icon first. Only the UserClass branch fills it again, so other kinds
        // never keep an icon from a previous Apply.
        uiRankGradeIcon.Apply(null, 0);

        // 전적
        bool bHasRecord = ((0 < info.matchTotalCount) && (null != info.userRecords));

        switch (kind)
        {
            case Versus.eRankKind.UserRank:
                {
                    SetRankValue(info.rateInfo.currRankUser);
                    SetRecordValue(info.rateInfo.currSeasonCurrPoint);
                }
                break;
            case Versus.eRankKind.UserClass:
                {
                    // Class mode shows the grade icon instead of a numeric rank and does not touch
                    // the reward area here.
                    SetClassInfo(info);
                    SetRecordValue(info.rateInfo.currSeasonCurrPoint);
                }
                break;
            case Versus.eRankKind.MaxSuccessive:
                {
                    SetRankValue(info.rateInfo.currRankSuccessive);
                    SetRecordValue(info.rateInfo.nMaxSuccessiveCount);
                }
                break;
            case Versus.eRankKind.HomeRun:
                {
                    SetRankValue(info.rateInfo.currRankHomerun);
                    if (bHasRecord) SetRecordValue(info.rateInfo.nBatterHomerunCount);
                    else SetRecordValue(0);
                }
                break;
            case Versus.eRankKind.StrikeOut:
                {
                    SetRankValue(info.rateInfo.currRankStrikeOut);
                    if (bHasRecord) SetRecordValue(info.rateInfo.nPitcherStrikeOutCount);
                    else SetRecordValue(0);
                }
                break;
        }
    }

    /// <summary>
    /// Three ranges apply. A rank of 100000 or more goes on the small label, so 123456 shows there.
    /// A rank of 0 or less hides the reward and shows a fixed string on the small label. A rank
    /// from 1 to 99999 uses the large label, so 250 shows there.
    /// </summary>
    private void SetRankValue(int value)
    {
        SetActiveReward(true);

        if (100000 <= value)
        {
            SetActiveRankLabel(false);
            UIUtil.SetLabel(label_RankValueSmall, Manage.Utility.GetMoneyText(value), CustomColor.Color_20);
        }
        else if (value <= 0)
        {
            SetActiveReward(false);
            SetActiveRankLabel(false);

            UIUtil.SetLabel(label_RankValueSmall, 912086);
        }
        else
        {
            SetActiveRankLabel(true);
            UIUtil.SetLabel(label_RankValue, Manage.Utility.GetMoneyText(value), CustomColor.Color_20);
        }
    }

    /// <summary>
    /// Takes a long so that int counts and points widen into it. A value of zero or below is shown
    /// as "-".
    /// </summary>
    private void SetRecordValue(long value)
    {
        if (value <= 0)
            UIUtil.SetLabel(label_RecordValue, "-");
        else
            UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(value));
    }

    private void SetActiveRankLabel(bool isActive)
    {
        UIUtil.SetActive(label_RankValue, isActive);
        UIUtil.SetActive(label_RankValueSmall, !isActive);
    }

    /// <summary>
    /// Hides both numeric rank labels. The grade data is looked up from the mode and the current
    /// season point, and the icon also receives nowRank.
    /// </summary>
    private void SetClassInfo(VersusInfo info)
    {
        UIUtil.SetActive(label_RankValue, false);
        UIUtil.SetActive(label_RankValueSmall, false);

        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(info.modeType, info.rateInfo.currSeasonCurrPoint);
        uiRankGradeIcon.Apply(data, info.nowRank);
    }

    private void SetInfoReward(Versus.eRankKind kind, VersusInfo info)
    {
        // A negative value returns before any reward lookup, leaving the reward area as
        // SetInfoValue left it. For UserClass the value is the season point, not a ranking.
        int ranking = GetRankingByRankKind(kind, info);
        if (0 > ranking)
            return;

        if (kind == Versus.eRankKind.UserClass)
        {
            // A missing row means this class earns nothing, so the reward area is replaced by the
            // not-eligible message.
            VersusNewResultRewardData data = Versus.Utility.GetDataByRankClass(info.modeType, kind, ranking);
            if (null == data)
            {
                SetNotEnoughRewardRank();
                return;
            }
            SetRewardForClass(data);
        }
        else
        {
            // Ranked kinds look up the weekly table by mode, kind and ranking. A missing row is
            // handled the same way as for classes.
            VersusNewResultRewardData data = VersusNewWeeklyResultRewardTBL.GetData(info.modeType, kind, ranking);
            if (null == data)
            {
                SetNotEnoughRewardRank();
                return;
            }
            SetReward(data);
        }
    }

    private void SetReward(VersusNewResultRewardData data)
    {
        // 등급
        if (null == data || data.rankIcon.Equals("-"))
        {
            UIUtil.SetActive(uiItemSlot[0], false);
        }
        else
        {
            UIUtil.SetActive(uiItemSlot[0], true);
            uiItemSlot[0].ApplyRank(data.rankIcon);
        }

        // 보상 (돈가방)
        int moneyItemID = Manage.App.Utility.GetDefaultGoldItemID(); //스카웃 돈가방
        // The (int) cast wraps values outside int range in the default unchecked context.
        uiItemSlot[1].ApplyReward(moneyItemID, (int)data.rewardMoney, false);

        // 보상 (아이템 1)
        uiItemSlot[2].ApplyReward(data.rewardItemId1, data.rewardItemValue1, false);

        // 보상 (아이템 2)
        uiItemSlot[3].ApplyReward(data.rewardItemId2, data.rewardItemValue2, false);

        // The grid is repositioned after slot 0 may have been shown or hidden.
        grid_Item.Reposition();
    }

    private void SetRewardForClass(VersusNewResultRewardData data)
    {
        // The reward area must be shown explicitly here, because SetClassInfo never touches it and
        // it may still be hidden from an earlier Apply.
        SetActiveReward(true);

        // Class rewards never show a rank icon, so slot 0 is always hidden in this path.
        UIUtil.SetActive(uiItemSlot[0], false);

        int moneyItemID = Manage.App.Utility.GetDefaultGoldItemID(); //스카웃 돈가방
        uiItemSlot[1].ApplyReward(moneyItemID, (int)data.rewardMoney, false);
        uiItemSlot[2].ApplyReward(data.rewardItemId1, data.rewardItemValue1, false);
        uiItemSlot[3].ApplyReward(data.rewardItemId2, data.rewardItemValue2, false);

        grid_Item.Reposition();
    }

    private void SetActiveReward(bool isActive)
    {
        // The reward and no-reward objects are kept mutually exclusive.
        UIUtil.SetActive(goReward, isActive);
        UIUtil.SetActive(goNoneReward, !isActive);
    }

    private void SetNotEnoughRewardRank()
    {
        // Reuses string slot 0, which Initialize had set to a different text, for the not-eligible
        // message.
        Unit.StringUIs.SetLabel(stringUIs, 0, 912242); // 명예 점수 이벤트 대상이 아닙니다.

        SetActiveReward(false);
    }

    private int GetRankingByRankKind(Versus.eRankKind kind, VersusInfo info)
    {
        switch (kind)
        {
            // Returns the season point for UserClass and a rank for the other kinds. Any unlisted
            // kind returns 0, which still goes on to a table lookup.
            case Versus.eRankKind.UserClass: return info.rateInfo.currSeasonCurrPoint;
            case Versus.eRankKind.UserRank: return info.rateInfo.currRankUser;
            case Versus.eRankKind.MaxSuccessive: return info.rateInfo.currRankSuccessive;
            case Versus.eRankKind.HomeRun: return info.rateInfo.currRankHomerun;
            case Versus.eRankKind.StrikeOut: return info.rateInfo.currRankStrikeOut;
            default: return 0;
        }
    }
}
