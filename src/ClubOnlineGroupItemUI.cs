/*
 * Holds a fixed array of small member slots. Init hides every slot, and Apply shows and fills the
 * slot at idx, ignoring indices past the end of the array.
 */
using UnityEngine;

public class ClubOnlineGroupItemUI : UIBase
{
    [SerializeField] private ClubSmallMemberItemUI[] uiItems;

    public override void Init()
    {
        if (null == uiItems || uiItems.Length <= 0) return;

        for( int i = 0; i < uiItems.Length; ++i)
        {
            uiItems[i].SetActive(false);
        }
    }


    public void Apply( int idx, Club.User user )
    {
        if (null == uiItems || uiItems.Length <= idx) return;

        if ( null != uiItems[idx] )
        {
            uiItems[idx].SetActive(true);
            uiItems[idx].Apply(user);
        }
    }
}
