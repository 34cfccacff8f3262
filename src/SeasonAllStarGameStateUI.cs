/*
 * Fills the all-star state panel of the season screen from the SeasonManager singleton. Init sets
 * a fixed title and button text. Apply then picks the button text by match-waiting state, loads
 * the emblem sprite and shows the reward for the current season level. Refresh is empty, so the
 * panel changes only when Apply is called again.
 */
using UnityEngine;


//=================================================
// game state
//=================================================
public class SeasonAllStarGameStateUI : UIBase, SeasonStateInfoUI.IAction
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
        
        UIUtil.SetLabel(label_SeasonTitle, 911801);
        UIUtil.SetLabel(label_ButtonName, 911802);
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
        SetPlayButton();
        SetEventEmblem();
        SetRewardInfo();
    }

    public void Refresh()
    {
        
    }



    private void SetPlayButton()
    {
        // While a match is waiting, the button keeps the same string ID that Init set; otherwise
        // it switches to a different one.
        if (seasonMgr.seasonInfo.isMatchWaiting)
            UIUtil.SetLabel(label_ButtonName, 911802);
        else
            UIUtil.SetLabel(label_ButtonName, 911026);
    }

    private void SetEventEmblem()
    {
        // If no emblem atlas can be set for the "BG_ALLSTAR" key, the sprite is hidden.
        if (!Manage.Utility.SetEventEmblemAtlas(sprite_Emblem, "BG_ALLSTAR"))
            UIUtil.SetActive(sprite_Emblem, false);
    }

    private void SetRewardInfo()
    {
        ItemUnit leagueReward = default(ItemUnit);
        leagueReward = SeasonAllStarBonusRewardTBL.GetData(seasonMgr.seasonLevel);
        // An invalid reward for this level returns before the frame is touched, so the frame keeps
        // whatever it showed before.
        if (!leagueReward.isValid)
            return;

        if (null != frame_Reward)
        {
            frame_Reward.SetTitle(911803);
            frame_Reward.SetItemIcon(leagueReward, new UIResc(AppResc.uiItemIcon64));
            frame_Reward.SetItemValue(leagueReward.itemID, leagueReward.itemCount);
            // The info button is switched off with no handler, unlike the home run derby panel,
            // whose button opens a reward box.
            frame_Reward.SetActiveBtnInfo(false, null);
        }
    }
}
