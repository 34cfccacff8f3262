/*
 * The list screen's view. Apply rebuilds one pooled FriendListItem per accepted friend and points
 * each row's callbacks at this class; its relays play a click sound and forward to the public
 * delegates that the scene assigns. Refresh only re-evaluates button states on the existing rows.
 * The refresh button has a cooldown: OnRefresh disables it and starts refreshTimer, and Update
 * shows the remaining seconds until the timer expires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendListSceneUI : UIBase
{
    [SerializeField]
    private GameObjectPool pool;

    [SerializeField]
    private UIGrid Grid;

    [SerializeField]
    private UIScrollView scroll;

    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UILabel label_Timer;

    [SerializeField]
    private UISprite sprite_refresh;

    [SerializeField]
    private UIButton btn_Refresh;

    public Action<int> match;

    public Action<FriendData> onSend;

    public Action<FriendData> onReceive;

    public Action<FriendData> onInvite;
    
    public Action onSendAll;

    public Action onReceiveAll;

    public Action onRefresh;

    public Action<int, byte, bool> onUserLineupView;

    private ExpireTimer refreshTimer;

    public override void Init()
    {
        Unit.StringUIs.SetLabel(this.stringUIs, 0, 961007);
        Unit.StringUIs.SetLabel(this.stringUIs, 1, 961008);
        base.Init();

        // The countdown label stays hidden until the first refresh press starts the cooldown.
        this.label_Timer.gameObject.SetActive(false);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void OnMatch(int index)
    {
        this.match(index);
    }

    public void OnSend(FriendData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onSend(data);
    }

    public void OnReceive(FriendData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onReceive(data);
    }

    public void OnInvite(FriendData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onInvite(data);
    }
    
    public void OnSendAll()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onSendAll();
    }

    public void OnReceiveAll()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onReceiveAll();
    }

    public void Apply()
    {
        FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
        // Rows already under the grid go back to the pool first, so the grid ends up with exactly
        // one row per accepted friend.
        this.pool.Remove(this.Grid.gameObject);
        for (int i = 0; i < friends.friendCount; i++)
        {
            GameObject child = this.pool.AddChild(this.Grid.gameObject);
			child.GetComponent<FriendListItem>().Apply(friends[i]);
			// Callbacks are set after the row's Apply and point at this UI's relays, not at the
			// scene directly.
			child.GetComponent<FriendListItem>().match = new Action<int>(this.OnMatch);
			child.GetComponent<FriendListItem>().onSend = new Action<FriendData>(this.OnSend);
			child.GetComponent<FriendListItem>().onReceive = new Action<FriendData>(this.OnReceive);
			child.GetComponent<FriendListItem>().onInvite = new Action<FriendData>(this.OnInvite);
            child.GetComponent<FriendListItem>().onUserLineupView = new Action<int, byte, bool>(this.OnUserLineupView);
        }
		this.scroll.ResetPosition();
		this.Grid.Reposition();
    }

    public void Refresh()
    {
        // Assumes every grid child carries a FriendListItem.
        for (int i = 0; i < this.Grid.transform.childCount; i++)
        {
            this.Grid.GetChild(i).GetComponent<FriendListItem>().Refresh();
        }
    }

    public void OnRefresh()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

        this.onRefresh();
        // The button stays disabled for the FRIEND_REFRESH_TIME value read from the common table;
        // Update re-enables it.
        this.btn_Refresh.isEnabled = false;
        this.refreshTimer.Active(GameCommonTBL.GetData(GameCommonData.FRIEND_REFRESH_TIME));

        this.label_Timer.gameObject.SetActive(true);
        this.sprite_refresh.gameObject.SetActive(false);
    }

    public void Update()
    {
        // Runs only while the button is disabled; the label is written every frame, including the
        // frame on which the timer expires and the label is hidden.
        if (!this.btn_Refresh.isEnabled)
        {
            if (this.refreshTimer.isExpire)
            {
                this.btn_Refresh.isEnabled = true;
                this.label_Timer.gameObject.SetActive(false);
                this.sprite_refresh.gameObject.SetActive(true);
            }

            UIUtil.SetLabel(this.label_Timer, this.refreshTimer.seconds.ToString(), null);
        }
    }
    
    private void OnUserLineupView(int userIndex, byte division, bool bFriend)
    {
        if (null != this.onUserLineupView)
        {
            this.onUserLineupView(userIndex, division, bFriend);
        }
    }
}
