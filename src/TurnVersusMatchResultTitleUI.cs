/*
 * Top title bar of the match result screen. Init creates the MatchTopTitleUI under goRoot_title,
 * so Apply must follow Init. Apply sets a fixed main title and a subtitle.
 */
using UnityEngine;

public class TurnVersusMatchResultTitleUI : UIBase
{
    #region SERIALIZED_FIELD
    [SerializeField] private GameObject goRoot_title;
    [SerializeField] private GameObject goPrefab_title;
    #endregion

    #region PROPERTY
    public MatchTopTitleUI uiTitle { get; set; }
    #endregion

    #region INHERITED_METHOD
    public override void Init()
    {
        base.Init();

        uiTitle = MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc("Match/MatchTopTitleUI", goPrefab_title), true, false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(TurnVersusManager turnVsMgr)
    {
        uiTitle.ApplyMainTitle(Manage.Utility.GetString(915023));

        // The subtitle format takes the current local year and the manager's week number.
        string sub = Manage.Utility.GetStringFormat(912002, System.DateTime.Now.Year, turnVsMgr.weeklyNo);
        uiTitle.ApplySubTitle(sub, Manage.Utility.GetString(915041));
    }
    #endregion
}
