/*
 * Shows one club card. Add instantiates the card prefab under a root and applies the club. Apply
 * fills the fixed caption labels, the ranking text and the club base unit.
 */
using UnityEngine;

public class ClubCardUI : UIBase
{
    #region SerializeField
    [SerializeField] private Unit.ClubBaseUI        unit_ClubBase   = null;
    [SerializeField] private UILabel                label_Ranking   = null;
    [SerializeField] private Unit.StringUIs         unit_Strings    = null;
    #endregion

    #region Static
    /// <summary>
    /// Returns null without creating anything when root or club is null.
    /// </summary>
    public static ClubCardUI Add(GameObject root, Club.ClubBase clubBase)
    {
        if (null == root || null == clubBase)
            return null;

        ClubCardUI ui = UIUtil.GetPrefab<ClubCardUI>(root, new UIResc("BoxUI/Club/ClubCardUI"), true);
        if (null != ui)
            ui.Apply(clubBase);

        return ui;        
    }
    #endregion

    #region Apply
    /// <summary>
    /// Returns false for a null club, or when no club base unit is bound; in that second case
    /// captions and ranking are still set.
    /// </summary>
    public bool Apply(Club.ClubBase clubBase)
    {
        if (null == clubBase)
            return false;

        ApplyStrings();
        ApplyClubRanking(clubBase);
        return ApplyClubBase(clubBase);
    }

    private bool ApplyClubBase(Club.ClubBase clubBase)
    {
        if (null == unit_ClubBase)
            return false;

        unit_ClubBase.Apply(clubBase);
        return true;
    }

    private void ApplyClubRanking(Club.ClubBase clubBase)
    {
        if (null == label_Ranking)
            return;

        // A ranking above 0 fills {0} in string 970146, so ranking 3 gives that text with 3; 0 or
        // below uses string 970501.
        string rankingString = clubBase.ranking > 0 ? Manage.Utility.GetStringFormat(970146, clubBase.ranking) : Manage.Utility.GetString(970501);  // {0}위 / 세부 등록 대기
        UIUtil.SetLabel(label_Ranking, rankingString);
    }
    #endregion

    #region Common
    private void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970049);   // 클럽 정보   
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970050);   // 클럽 순위   
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970051);   // 클럽 멤버   
        Unit.StringUIs.SetLabel(unit_Strings, 3, 970052);   // 슈퍼랭킹 순위
        Unit.StringUIs.SetLabel(unit_Strings, 4, 970500);   // 최고 순위의 클럽
    }
    #endregion
}
