/*
 * Title banner for the match-result screens that creates a title widget under a root object and,
 * for each result page, writes a main title and two subtitles. The result, pick and reward pages
 * share a title based on the rank balance state. The growth page shows a roster-based title. Any
 * other page leaves the banner unchanged.
 */
using UnityEngine;

public class VersusMatchTitleUI : UIBase
{
    #region Member Variables
    /// <summary>
    /// Title UI prefab root object
    /// </summary>
    [SerializeField] GameObject goRoot_title;
    /// <summary>
    /// Title UI prefab object
    /// </summary>
    [SerializeField] GameObject goPrefab_title;
    public MatchTopTitleUI uiTitle { get; set; }

    #endregion

    #region Initialize
    /// <summary>
    /// Initialize
    /// </summary>
    public override void Init()
    {
        base.Init();

        // Apply returns early until this widget exists, so Init must run first.
        uiTitle = MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc("Match/MatchTopTitleUI", goPrefab_title));
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region Apply
    public void Apply(VersusManager versusMgr, VersusMatchResultSceneUI.UIs page)
    {
        if(null == uiTitle)
        {
            return;
        }

        VersusInfo vsInfo = versusMgr.vsCurrent;
        Versus.eBalanceType balance = vsInfo.GetBalance(false);

        switch(page)
        {
            case VersusMatchResultSceneUI.UIs.ResultView:
            case VersusMatchResultSceneUI.UIs.RewardPick:
            case VersusMatchResultSceneUI.UIs.RewardView:
                SetResultTitle(versusMgr, vsInfo, balance);
                break;

            case VersusMatchResultSceneUI.UIs.ResultGrow:
                SetGrowTitle(vsInfo);
                break;
        }
    }

    void SetResultTitle(VersusManager versusMgr, VersusInfo info, Versus.eBalanceType type)
    {
        // Challenger, Demotion and Rank each get their own string and color; any other balance
        // leaves the main title untouched.
        switch(type)
        {
            case Versus.eBalanceType.Challenger:
                uiTitle.ApplyMainTitle(Manage.Utility.GetString(912033), CustomColor.Color_17);
                break;

            case Versus.eBalanceType.Demotion:
                uiTitle.ApplyMainTitle(Manage.Utility.GetString(912034), CustomColor.Color_15);
                break;

            case Versus.eBalanceType.Rank:
                uiTitle.ApplyMainTitle(Manage.Utility.GetString(912035), CustomColor.Color_20);
                break;
        }

        // The date subtitle combines the device's current year with the season number from the
        // versus description.
        string subDate = Manage.Utility.GetStringFormat(912002, System.DateTime.Now.Year, versusMgr.vsDescInfo.seasonNo);
        string subMode = Manage.Utility.GetString((info.modeType == Versus.eModeType.Action) ? 912013 : 912012);
        uiTitle.ApplySubTitle(subDate, subMode);
    }

    void SetGrowTitle(VersusInfo info)
    {
        uiTitle.ApplyMainTitle(Manage.Utility.GetString(910924));

        // Roster 1 picks one string and any other roster value picks the other; mode Action picks
        // one string and every other mode the second.
        string subRoster = Manage.Utility.GetString((info.playRoster == 1) ? 910926 : 910927);
        string subMode = Manage.Utility.GetString((info.modeType == Versus.eModeType.Action) ? 912013 : 912012);
        uiTitle.ApplySubTitle(subRoster, subMode);
    }
    #endregion

    #region Event Methods
    #endregion
}
