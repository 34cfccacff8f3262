/*
 * Fills one team's panel on the match-start screen from a Match.TeamInfo: the starting pitcher
 * card, the home/away label, the team and player names, the pitcher, batter and team overall
 * totals, the logo, the main color and the nation flag. Awake builds the pitcher card once, so
 * Apply must run after Awake for the card to be filled. Most widgets are null-checked.
 * sprite_Nation is used without a check, so it must be assigned.
 */
using UnityEngine;

public class MatchStartTeamInfo : MonoBehaviour
{
    #region SERIALIZED_FIELD
    [SerializeField] private UILabel label_FieldType;
    [SerializeField] private UILabel label_TeamName;
    [SerializeField] private UILabel label_PlayerName;
    [SerializeField] private UILabel label_PitcherOverall;
    [SerializeField] private UILabel label_BatterOverall;
    [SerializeField] private UILabel label_TeamOverall;
    [SerializeField] private UISprite sprite_Nation;
    [SerializeField] private UISprite sprite_TeamColor;
    [SerializeField] private UISprite sprite_TeamLogo;

    [SerializeField] private GameObject RootFrontCard;
    #endregion

    private CardUI uiCardItem;

    #region UNITY_CALLBACK
    void Awake()
    {
        if(RootFrontCard != null)
        {
            // Instantiates the "PlayerCard/FrontCard" prefab from Resources under RootFrontCard.
            // If RootFrontCard is unassigned, uiCardItem stays null and Apply skips the pitcher
            // card.
            uiCardItem = UIUtil.GetPrefab<CardUI>(RootFrontCard, Resources.Load<GameObject>("PlayerCard/FrontCard"));
        }
    }
    #endregion

    #region PUBLIC_METHOD
    public void Apply(Match.TeamInfo teamInfo)
    {
        if (null != uiCardItem)
        {
            uiCardItem.Apply(teamInfo.startPitcher);
        }
        
        if (label_FieldType != null)
        {
            UIUtil.SetLabel(label_FieldType, GetFieldType(teamInfo.fieldType));
        }

        if (label_TeamName != null)
        {
            // The team name comes from teamNo cast to byte, in the Korean short form, not from
            // teamInfo.teamName, which goes to the player-name label below.
            UIUtil.SetLabel(label_TeamName, Manage.Utility.GetTeamName((byte)teamInfo.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Short));
        }

        UIUtil.SetLabel(label_PlayerName, teamInfo.teamName);

        // The same total is requested with true, then false, then no argument, to fill the
        // pitcher, batter and team labels in turn.
        UIUtil.SetLabel(label_PitcherOverall, teamInfo.GetLineupTotalOverall(true).ToString());
        UIUtil.SetLabel(label_BatterOverall, teamInfo.GetLineupTotalOverall(false).ToString());
        UIUtil.SetLabel(label_TeamOverall, teamInfo.GetLineupTotalOverall().ToString());

        TeamListData teamData = Manage.Utility.GetTeamListData(teamInfo.teamID);

        if (sprite_TeamLogo != null)
        {
            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_TeamLogo), teamData.teamSymbol);
        }

        // The color is found through two tables: the team group keyed by teamNo gives
        // teamMainColorId, which is then looked up in the color table. The logo above is keyed by
        // teamID instead.
        TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamInfo.teamNo);
        TeamColorData teamColorData = TeamColorTBL.GetData(teamGroupData.teamMainColorId);

        if (sprite_TeamColor != null)
        {
            sprite_TeamColor.color = teamColorData.color;
        }

        // The nation flag is shown only in the MLB configuration; otherwise its object is
        // deactivated.
        if (Config.isMLB)
        {
            Manage.Utility.SetNationIcon(sprite_Nation, teamInfo.countryCode, true);
        }
        else
        {
            sprite_Nation.gameObject.SetActive(false);
        }
    }
    #endregion
    #region PRIVATE_METHOD

    /// <summary>
    /// Away and Home map to localized strings. Any other FieldType value falls through to "-".
    /// </summary>
    private string GetFieldType(FieldType eField)
    {
        switch (eField)
        {
            case FieldType.Away:
                return Manage.Utility.GetString(900412);

            case FieldType.Home:
                return Manage.Utility.GetString(900413);
        }

        return "-";
    }
    #endregion

}
