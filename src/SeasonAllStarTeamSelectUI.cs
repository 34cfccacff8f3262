using UnityEngine;

/// <summary>
/// The switch between the two all-star teams; the scene decides which team follows.
/// </summary>
public class SeasonAllStarTeamSelectUI : UIBase
{
    public dgOnUIEvent onChangeTeam;

    public void Apply()
    {
        SetActive(true);
    }
}
