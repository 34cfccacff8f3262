/*
 * A UI screen whose Init, Shuts and Clear only defer to UIBase.
 */
using UnityEngine;

public class FriendInviteSceneUI : UIBase
{
    public override void Init()
    {
        base.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }
}
