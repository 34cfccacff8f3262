/*
 * Fills the home run derby state panel. Init sets a fixed title and button strings. Apply loads
 * the "EVENT_EMBLEM_256" emblem and shows the winner reward for the current season level, read
 * from the SeasonManager singleton. The reward frame's info button opens the derby reward box.
 * Refresh is empty.
 */
using UnityEngine;

//=================================================
// game state
//=================================================
public class SeasonHomerunDerbyStateUI : UIBase, SeasonStateInfoUI.IAction
{
    [SerializeField]
    private UILabel label_SeasonTitle;
    [SerializeField]
    private UILabel label_ButtonName;
    [SerializeField]
    private UISprite sprite_Emblem;
    [SerializeField]
    private MatchRewardViewFrameUI frame_Reward;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }


    // =============================================
    // 내부 데이터
    // =============================================

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_SeasonTitle, 911703);
        UIUtil.SetLabel(label_ButtonName, 911704);
    }

    public override void Clear()
    {
        base.Clear();
    }


    // ----------------------------------------------
    // 외부 요청 처리
    // ----------------------------------------------
    public void Apply()
    {
        SetEventEmblem();
        SetRewardInfo();
    }

    public void Refresh()
    {
        
    }


    private void SetEventEmblem()
    {
        // The sprite is hidden when the emblem atlas cannot be set.
        if (!Manage.Utility.SetEventEmblemAtlas(sprite_Emblem, "EVENT_EMBLEM_256"))
            UIUtil.SetActive(sprite_Emblem, false);
    }

    private void SetRewardInfo()
    {
        ItemUnit leagueReward = default(ItemUnit);
        SeasonHomerunResultRewards rewards = SeasonHomerunResultRewardTBL.GetData(seasonMgr.seasonLevel);
        // With no reward data for this level, leagueReward stays default and the frame is still
        // filled with it, unlike the all-star panel, which returns early on an invalid reward.
        if (rewards != null)
            leagueReward = rewards.GetWinnerReward();

        if (null != frame_Reward)
        {
            frame_Reward.SetTitle(911705);
            frame_Reward.SetItemIcon(leagueReward, new UIResc(AppResc.uiItemIcon64));
            frame_Reward.SetItemValue(leagueReward.itemID, leagueReward.itemCount);
            frame_Reward.SetActiveBtnInfo(true, new dgOnUIEvent(OnOpenHRDerbyRewardBox));
        }
    }

    private void OnOpenHRDerbyRewardBox()
    {
        SeasonHRDerbyRewardBoxUI.Open();
    }
}
