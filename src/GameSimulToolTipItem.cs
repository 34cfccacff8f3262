/*
 * Team tooltip showing the deck ids and the uniform, hidden except while its tips button is held.
 * Init prepares the child views, and Apply fills them and hides the group. Disabling the object
 * also hides the group, so it never comes back already open.
 */
using UnityEngine;

public class GameSimulToolTipItem : UIBase
{
    [SerializeField]
    private GameObject object_MainGroup;

    [SerializeField]
    private TeamDeckIDsInfoUI item_TeamDecks;

    [SerializeField]
    private UniformInfoItemUI item_Uniform;

    public override void Init()
    {
        base.Init();
        if(item_TeamDecks != null)
            item_TeamDecks.Init();

        if(item_Uniform != null)
            item_Uniform.Init();
    }

    public void OnDisable()
    {
        SetActiveInfo(false);
    }

    public void Apply(Match.Team team)
    {
        if(item_TeamDecks != null)
        {
            item_TeamDecks.Apply(team.teamInfo.teamDeckIDs);
        }

        if(item_Uniform != null)
        {
            // A uniform id of zero or below skips the table lookup, and missing uniform info
            // passes an item id of 0.
            var uniformInfo = (team.teamInfo.teamUniformID <= 0) ? null : ManageUniformSpecTBL.GetBuffInfo(team.teamInfo.teamUniformID);
            item_Uniform.Apply(team.teamInfo.teamID, (uniformInfo == null) ? 0 : uniformInfo.ItemID);
        }

        SetActiveInfo(false);
    }

    public void SetActiveInfo(bool bActive)
    {
        if(object_MainGroup != null)
        {
            UIUtil.SetActive(object_MainGroup, bActive);
        }
    }

    public void OnPressTips()
    {
        SetActiveInfo(true);
    }

    public void OnReleaseTips()
    {
        SetActiveInfo(false);
    }
}
