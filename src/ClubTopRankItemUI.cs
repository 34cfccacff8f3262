/*
 * One club ranking row. It shows the club's base info and rank, enables the Enter button only for
 * a player who has not joined a club, and uses the stored ranking to open the club enter box or
 * request that club's member view by its key.
 */
using UnityEngine;

public class ClubTopRankItemUI : UIBase
{
    [SerializeField] private Unit.StringUIs unit_Strings;
    [SerializeField] private Unit.ClubBaseUI unit_ClubBase;
    [SerializeField] private UILabel label_Rank;

    [SerializeField] private UIButtonEx button_Enter;

    /// <summary>
    /// Used by OnEnter and OnMember, which both need Apply to have run with a non-null ranking.
    /// </summary>
    private Club.ClubRank clubRank;

    public void Apply( Club.ClubRank clubRank )
    {
        // Null input leaves the row showing its previous club.
        if( clubRank == null ) return;

        this.clubRank = clubRank;

        if( null != unit_ClubBase )
        {
            unit_ClubBase.Apply( clubRank.clubBase );
        }

        if( null != label_Rank )
        {
            UIUtil.SetLabel( label_Rank, clubRank.rank );
        }

        if( null != button_Enter )
        {
            // Join state is read only here, so the button does not change after joining until the
            // row is applied again.
            UIUtil.SetButtonEnable( button_Enter, false == Singleton<ClubManager>.Inst.isJoin );
        }

        ApplyStrings();
    }

    private void ApplyStrings()
    {
        Unit.StringUIs.SetLabel( unit_Strings, 0, 970008 );
        Unit.StringUIs.SetLabel( unit_Strings, 1, 970047 );

        Unit.StringUIs.SetLabel( unit_Strings, 2, 970053 );
        Unit.StringUIs.SetLabel( unit_Strings, 3, 970054 );
        Unit.StringUIs.SetLabel( unit_Strings, 4, 970050 );
        Unit.StringUIs.SetLabel( unit_Strings, 5, 970052 );
    }

    //-------------------------------------------------------------
    public void OnEnter()
    {
        var data = new ClubEnterBoxUI.SetInfo( clubRank.clubBase );
        ClubEnterBoxUI.Open( data );
    }

    public void OnMember()
    {
        ClubInterface.OnMemberView(clubRank.clubKey);
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
}
