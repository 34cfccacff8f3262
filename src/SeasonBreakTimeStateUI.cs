/*
 * Shows the break-time state panel. Init fixes the button text. Apply writes the current series
 * name as the title, a framed round caption and the "BG_REST" emblem, all read from the
 * SeasonManager singleton. Refresh is empty.
 */
using UnityEngine;


//=================================================
// game state
//=================================================
public class SeasonBreakTimeStateUI : UIBase, SeasonStateInfoUI.IAction
{
    [SerializeField]
    private UILabel label_SeasonTitle;
    [SerializeField]
    private UILabel label_RoundNumber;
    [SerializeField]
    private UILabel label_ButtonName;
    [SerializeField]
    private UISprite sprite_Emblem;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    // =============================================
    // 내부 데이터
    // =============================================

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_ButtonName, 911179);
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
        SetSeriesName(seasonMgr.seriesType);
        SetEventEmblem();
    }

    public void Refresh()
    {
        
    }


    private void SetSeriesName(SeasonSeries series)
    {
        UIUtil.SetLabel(label_SeasonTitle, Season.App.Utility.GetSeasonSeriesName(series));
        // The round line holds no number here; it wraps one fixed string in dashes, so a string X
        // shows as "--- X ---".
        UIUtil.SetLabel(label_RoundNumber, string.Format("--- {0} ---", Manage.Utility.GetString(911064)));
    }

    private void SetEventEmblem()
    {
        // The sprite is hidden when no emblem atlas can be set for "BG_REST".
        if (!Manage.Utility.SetEventEmblemAtlas(sprite_Emblem, "BG_REST"))
            UIUtil.SetActive(sprite_Emblem, false);
    }
}
