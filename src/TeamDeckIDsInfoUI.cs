/*
 * Shows a team deck's name and total stats, or a fallback text and an empty-state group when the
 * IDs are not valid. Init sets three fixed labels found by name under this transform. Apply then
 * sets the deck name and switches between the stat view and the empty group according to isValid.
 */
using AddStatViewUI = Unit.AddStatViewUI;
using UnityEngine;
using Manage;

public class TeamDeckIDsInfoUI : UIBase
{
    [SerializeField]
    private UILabel label_TeamDeckTotal;

    [SerializeField]
    private AddStatViewUI uiAddStatView;

    [SerializeField]
    private GameObject goNullGroup;    //편성 기본상태 - (장착 해제 중일 때 출력됨.)

    public override void Init()
    {
        base.Init();
        SetStaticUI();
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_NullDesc", 925401);
        UIUtil.SetLabel(transform, "Label_PitcherText", 925216);
        UIUtil.SetLabel(transform, "Label_BatterText", 925217);
    }

    public void Apply(TeamDeck.IDs teamDeckIDs)
    {
        SetTeamDeckTotal(teamDeckIDs);
        SetTeamDeckStatInfo(teamDeckIDs);
    }

    private void SetTeamDeckTotal(TeamDeck.IDs teamDeckIDs)
    {
        if(teamDeckIDs.isValid)
        {
            UIUtil.SetLabel(label_TeamDeckTotal, Manage.Utility.GetTeamDeckName(teamDeckIDs, false));
        }
        else
        {
            UIUtil.SetLabel(label_TeamDeckTotal, Manage.Utility.GetString(921163));
        }
    }

    private void SetTeamDeckStatInfo(TeamDeck.IDs teamDeckIDs)
    {
        // The stat view and the empty group are always set to opposite states, so exactly one of
        // them is shown.
        UIUtil.SetActive(uiAddStatView, teamDeckIDs.isValid);
        UIUtil.SetActive(goNullGroup, !teamDeckIDs.isValid);

        if (teamDeckIDs.isValid)
        {
            SetStatView(teamDeckIDs);
        }
    }

    private void SetStatView(TeamDeck.IDs teamDeckIDs)
    {
        if (null != uiAddStatView)
        {
            // Stat names are applied before values; the values come from the deck's total stats
            // array.
            uiAddStatView.ApplyStatName();
            uiAddStatView.ApplyStatValue(teamDeckIDs.GetTotalStatsArray());
        }
    }

}
