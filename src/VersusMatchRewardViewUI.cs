/*
 * Reward panel that fills four reward frames from the current match reward and forwards the Next
 * button to a delegate the caller supplies. Init sets the three fixed labels once. Apply must then
 * be called with the versus manager to show the amounts; without a reward object the frames keep
 * whatever they last showed.
 */
using UnityEngine;

public class VersusMatchRewardViewUI : UIBase
{
    #region Member Variables

    [SerializeField]
    Unit.StringUIs stringUIs;
    [SerializeField]
    MatchRewardViewFrameUI uiRewardResult;
    [SerializeField]
    MatchRewardViewFrameUI uiRewardMatch;
    [SerializeField]
    MatchRewardViewFrameUI uiRewardAdd;
    [SerializeField]
    MatchRewardViewFrameUI uiRewardPick;

    #endregion

    #region Delegate Methods
    /// <summary>
    /// dg events
    /// </summary>
    public dgOnUIEvent onClickNext { get; set; }

    #endregion

    #region Initialize
    /// <summary>
    /// Initialize
    /// </summary>
    public override void Init()
    {
        base.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region Apply
    private void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 912058);
        Unit.StringUIs.SetLabel(stringUIs, 1, 912065);
        Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
    }

    public void Apply(VersusManager versusMgr)
    {
        Match.GameReward reward = versusMgr.matchDataMgr.gameReward;
        if(reward != null)
        {
            SetRewardInfo(reward);
        }
    }

    /// <summary>
    /// 받은 보상 표시
    /// </summary>
    void SetRewardInfo(Match.GameReward reward)
    {
        // The three gold lines share the event gold rate; the fourth frame shows the picked item
        // by its ID and count.
        uiRewardResult.ApplyGold(912062, reward.matchPoint, null, false, reward.eventGoldRate);
        uiRewardMatch.ApplyGold(912063, reward.activePoint, null, false, reward.eventGoldRate);
        uiRewardAdd.ApplyGold(912064, reward.additionPoint, null, false, reward.eventGoldRate);
        uiRewardPick.ApplyItem(912059, reward.pickItem.itemID, reward.pickItem.itemCount);
    }

    #endregion

    #region Event Methods
    /// <summary>
    /// Next click event
    /// </summary>
    public void OnClickNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The delegate is optional; without one a click only plays the sound.
        if (onClickNext != null)
        {
            onClickNext();
        }
    }
    #endregion
}
