/*
 * One row of the friends list that shows a single FriendData and turns its button presses into
 * callbacks. Apply stores the data, fills in the name, team logo and color, the nation icon (MLB
 * project only) and the online status, then calls Refresh. Refresh only sets which buttons are
 * enabled, so it can run again without redrawing the row. Each button handler passes the stored
 * data, or its friendIndex, to a delegate that FriendListSceneUI assigns right after Apply.
 */
using System;
using UnityEngine;

public class FriendListItem : UIDragScrollView
{
    [SerializeField]
    private UILabel[] label;

    [SerializeField]
    private UILabel label_name;

    [SerializeField]
    private UILabel label_onoff;

    [SerializeField]
    private UISprite sprite_logo;

    [SerializeField]
    private UISprite sprite_nation;

    [SerializeField]
    private UISprite sprite_onoff;

    [SerializeField]
    private UIButton btn_send;

    [SerializeField]
    private UIButton btn_receive;

    [SerializeField]
    private UIButton btn_match;

    [SerializeField]
    private UIButton btn_invite;

    [SerializeField]
    private UISprite sprite_teamColor;
    
    public Action<int> match;

    public Action<FriendData> onSend;

    public Action<FriendData> onReceive;

    public Action<FriendData> onInvite;

    public Action<int, byte, bool> onUserLineupView;

    private FriendData data;

    public void Awake()
    {
        // Awake sets the four fixed labels by string-table id; Apply later rewrites label[0] for
        // each friend, in both the online and the offline branch.
        UIUtil.SetLabel(this.label[0], 961004, null);
        UIUtil.SetLabel(this.label[1], 961005, null);
        UIUtil.SetLabel(this.label[2], 961006, null);
        UIUtil.SetLabel(this.label[3], 970427, null);
    }

    public void Apply(FriendData _data)
    {
        this.data = _data;
        UIUtil.SetLabel(this.label_name, this.data.friendName, null);
        // The team number is converted to a team id to find the table row; if there is no row, the
        // logo sprite keeps whatever it showed before.
        TeamListData data = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO((byte)this.data.friendTeamNo));
        if (data != null)
        {
            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(this.sprite_logo), data.teamLogo_Temp01, true);
        }

        if (Config.project == Config.ProjectType.MLB)
        {
            Manage.Utility.SetNationIcon(this.sprite_nation, this.data.nation, true);
        }
        else
        {
            this.sprite_nation.gameObject.SetActive(false);
        }

        if (this.data.isOnline)
        {
            UIUtil.SetLabel(this.label_onoff, 910061, null);
            this.sprite_onoff.spriteName = "BG_BLUE";
            UIUtil.SetLabel(this.label[0], 961004, null);
        }
        else
        {
            UIUtil.SetLabel(this.label_onoff, 910062, null);
            this.sprite_onoff.spriteName = "BG_BLACK";
            // Offline ladder: 0 uses a fixed text, 1 to 23 is shown as is, and 24 to 359 is
            // divided by 24 with integer division (50 shows 2). 360 or more uses another fixed
            // text.
            if (this.data.elapsedLoginTime < 1u)
            {
                UIUtil.SetLabel(this.label[0], 961037, null);
            }
            else if (this.data.elapsedLoginTime < 24u)
            {
                UIUtil.SetLabel(this.label[0], Manage.Utility.GetStringFormat(912007, new object[]
                {
                    this.data.elapsedLoginTime.ToString()
                }), null);
            }
            else if (this.data.elapsedLoginTime / 24u < 15u)
            {
                UIUtil.SetLabel(this.label[0], Manage.Utility.GetStringFormat(929005, new object[]
                {
                    (this.data.elapsedLoginTime / 24u).ToString()
                }), null);
            }
            else
            {
                UIUtil.SetLabel(this.label[0], 961011, null);
            }
        }
        this.sprite_teamColor.color = Manage.Utility.GetTeamSymbolColor((byte)_data.friendTeamNo);
        this.Refresh();
    }

    public void Refresh()
    {
        this.btn_match.isEnabled = this.data.isOnline;
        this.btn_receive.isEnabled = this.data.isRecvOK;
        this.btn_send.isEnabled = this.data.isSendOK;
        // Invite is enabled only when the local user has joined a club and the friend's clubKey is
        // zero or less.
        this.btn_invite.isEnabled = (Singleton<ClubManager>.Inst.isJoin && this.data.clubKey <= 0L);
    }

    public void OnMatch()
    {
        this.match(this.data.friendIndex);
    }

    public void OnSend()
    {
        this.onSend(this.data);
    }

    public void OnReceive()
    {
        this.onReceive(this.data);
    }

    public void OnInvite()
    {
        if (this.onInvite != null)
        {
            this.onInvite(this.data);
        }
    }

    public void OnUserLineupView()
    {
        // Sends friendIndex and friendDivision with the friend flag set to true; nothing happens
        // if either the delegate or the data is missing.
        if (null != this.onUserLineupView && null != this.data)
        {
            this.onUserLineupView(this.data.friendIndex, this.data.friendDivision, true);
        }
    }
}
