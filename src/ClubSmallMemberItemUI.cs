/*
 * Fills one small member row with the member's authority icon and name; a null member leaves the
 * row unchanged, and each widget is optional.
 */
using Club;
using UnityEngine;

public class ClubSmallMemberItemUI : UIBase
{
    [SerializeField]
    UISprite sprite_LevelIcon;
    [SerializeField]
    UILabel label_UserName;

    public void Apply( Club.User user )
    {
        if ( null == user )
            return;

        if ( null != sprite_LevelIcon )
        {
            Club.Utility.SetAuthImage( sprite_LevelIcon, user.authLevel, false );
        }

        if ( null != label_UserName )
        {
            UIUtil.SetLabel( label_UserName, user.userName );
        }
    }

}
