/*
 * Shows a grid of club members picked by key, with a count label against the club's total members.
 * Init sets the fixed labels and creates a GameObjectPool of small member rows from a loaded
 * prefab. Apply rebuilds the rows from that pool under the grid, resolves each key through
 * ClubManager.members.Find, and then writes the count. Init has to run before Apply because goPool
 * is created there.
 */
using UnityEngine;
using System.Collections.Generic;
using Club;
using Manage;

public class ClubTodayCheckUI : UIBase
{
    [SerializeField]
    UIScrollView            uiScrollView;
    [SerializeField]
    UIGrid                  uiGrid;
    [SerializeField]
    UILabel                 label_TodayCheck;
    [SerializeField]
    UILabel                 label_CheckValue;
    [SerializeField]
    UILabel                 label_Accumulate;

    List<ClubSmallMemberItemUI> memberInfoList = new List<ClubSmallMemberItemUI>();

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel( label_TodayCheck, 970401 );
        UIUtil.SetLabel( label_Accumulate, 970402 );
        Init_CheckMember();
    }

    public GameObjectPool goPool                { get; private set; }    

    void Init_CheckMember()
    {
        goPool = GameObjectPool.MakeComponent( this.gameObject, UIManager.LoadOBJ( new UIResc("Club/ItemUI/ClubSmallMemberItemUI") ), 30, 10 );
    }

    public void Apply( List<int> memberList )
    {
        if ( null == memberList )
            return;

        Apply_memberList( memberList );

        // The first argument is the number of keys given and the second is the club's member
        // total; for example, 12 keys in a 30-member club format string 970403 with 12 and 30.
        UIUtil.SetLabel( label_CheckValue, string.Format( Manage.Utility.GetString( 970403 ), 
                                            memberList.Count, 
                                            Singleton<ClubManager>.Inst.members.length ) );
    }

    void Apply_memberList( List<int> memberList )
    {
        if ( null == memberList )
            return;

        // Existing rows under the grid go back through the pool first, so repeated calls do not
        // pile up rows.
        memberInfoList.Clear();
        goPool.Remove( uiGrid.gameObject );
    
        for ( int i = 0; i < memberList.Count; ++i )
        {
            GameObject clubMemberInfoOBJ = goPool.AddChild( uiGrid.gameObject );
            if ( null != clubMemberInfoOBJ )
            {
                ClubSmallMemberItemUI memberInfo = clubMemberInfoOBJ.GetComponent<ClubSmallMemberItemUI>();
                // A key no longer in the club gives a null member, and the row's Apply then
                // returns without filling it, so the row keeps whatever it showed before.
                Club.User user = Singleton<ClubManager>.Inst.members.Find( memberList[ i ] );                

                memberInfo.Apply( user );
                memberInfoList.Add( memberInfo );
            }
        }

        // The scroll position is reset and then the grid laid out, after all rows are added.
        uiScrollView.ResetPosition();
        uiGrid.Reposition();
    }
}
