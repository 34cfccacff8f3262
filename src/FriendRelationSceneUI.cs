/*
 * The relation screen's view. Three toggles choose which FriendManager list is shown, and
 * SetFriendList rebuilds pooled FriendRelationListItem rows for it, shows an empty notice when
 * there are no entries, and routes row actions to public delegates set by the scene. Apply and
 * GetType both read the toggles to find the selected tab. The refresh button uses the same
 * cooldown as the friends list: OnRefresh starts refreshTimer, and Update re-enables the button
 * when it expires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendRelationSceneUI : UIBase
{
    /// <summary>
    /// The values double as indexes into toggle (Recommend 0, Receive 1, Request 2), so the toggle
    /// array order must match.
    /// </summary>
    public enum Type
    {
        Recommend,
        Receive,
        Request,
    }

    [SerializeField]
    private GameObjectPool pool;

    [SerializeField]
    private UIGrid Grid;

    [SerializeField]
    private UIScrollView scroll;

    [SerializeField]
    private UIToggleEx[] toggle;

    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UILabel label_Timer;

    [SerializeField]
    private UISprite sprite_refresh;

    [SerializeField]
    private UIButton btn_Refresh;
    
    public Action<FriendData> onCancel;

    public Action<FriendData> onAccept;

    public Action<FriendData> onDelete;

    public Action<FriendData> onRequest;

    public Action onRefresh;

    private ExpireTimer refreshTimer;

    [SerializeField]
    private UILabel label_empty;

    public override void Init()
    {
        UIUtil.SetLabel(this.toggle[(int)Type.Recommend].textLabel, 961031, null);
        UIUtil.SetLabel(this.toggle[(int)Type.Receive].textLabel, 961032, null);
        UIUtil.SetLabel(this.toggle[(int)Type.Request].textLabel, 961033, null);
        Unit.StringUIs.SetLabel(this.stringUIs, 0, 961034);
        base.Init();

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

    public void Apply()
    {
        // Skipped while the view is inactive. Otherwise the first toggle whose value is true
        // decides the list; with none selected, nothing is rebuilt.
        if (!base.gameObject.activeSelf)
            return;

        for (int i = 0; i < toggle.Length; i++)
        {
            if (toggle[i].value == true)
            {
                SetFriendList((Type)i);
                break;
            }
        }
    }

    public Type GetType()
    {
        // Returns the first selected toggle as a Type, or Receive when no toggle is on.
        for (int i = 0; i < toggle.Length; i++)
        {
            if (toggle[i].value == true)
            {
                return (Type)i;
            }
        }

        return Type.Receive;
    }

    private void SetFriendList(Type type)
    {
        FriendList list = null;
        // Receive maps to the Respond list, Request to Request and Recommend to Recommend, each
        // with its own empty-list text.
        if (type == Type.Receive)
        {
            list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond);
            UIUtil.SetLabel(label_empty, 961043, null);
        }
        else if (type == Type.Request)
        {
            list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Request);
            UIUtil.SetLabel(label_empty, 961044, null);
        }
        else if (type == Type.Recommend)
        {
            list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Recommend);
            UIUtil.SetLabel(label_empty, 961042, null);
        }

        // Old rows go back to the pool before new ones are added, so the grid matches the chosen
        // list.
        pool.Remove(this.Grid.gameObject);
        for (int i = 0; i < list.friendCount; i++)
        {
            GameObject child = this.pool.AddChild(this.Grid.gameObject);
            // Every row gets all four callbacks; the row decides from type which buttons are
            // visible.
            child.GetComponent<FriendRelationListItem>().Apply(list[i], type);
            child.GetComponent<FriendRelationListItem>().onCancel = new Action<FriendData>(OnCancel);
            child.GetComponent<FriendRelationListItem>().onAccept = new Action<FriendData>(OnAccept);
            child.GetComponent<FriendRelationListItem>().onDelete = new Action<FriendData>(OnDelete);
            child.GetComponent<FriendRelationListItem>().onRequest = new Action<FriendData>(OnRequest);
        }

        // With zero entries the empty label shows, e.g. an empty Respond list shows the Receive
        // tab's notice.
        if (list.friendCount == 0)
            label_empty.gameObject.SetActive(true);
        else
            label_empty.gameObject.SetActive(false);

        this.scroll.ResetPosition();
        this.Grid.Reposition();
    }

    public void OnToggleRecommand()
    {
        // Toggle handlers load the list with their fixed type directly instead of reading the
        // toggle values.
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.SetFriendList(Type.Recommend);
    }

    public void OnToggleReceive()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.SetFriendList(Type.Receive);
    }
    
    public void OnToggleSend()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.SetFriendList(Type.Request);
    }

    private void OnCancel(FriendData data)
    {
        this.onCancel(data);
    }

    private void OnAccept(FriendData data)
    {
        this.onAccept(data);
    }

    private void OnDelete(FriendData data)
    {
        this.onDelete(data);
    }

    private void OnRequest(FriendData data)
    {
        this.onRequest(data);
    }

    public void OnRefresh()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

        this.onRefresh();
        this.btn_Refresh.isEnabled = false;
        // The cooldown length is the FRIEND_REFRESH_TIME common-table value; Update re-enables the
        // button once refreshTimer expires.
        this.refreshTimer.Active(GameCommonTBL.GetData(GameCommonData.FRIEND_REFRESH_TIME));

        this.label_Timer.gameObject.SetActive(true);
        this.sprite_refresh.gameObject.SetActive(false);
    }

    public void Update()
    {
        // While the button is disabled, the countdown label is rewritten every frame, also on the
        // frame it is hidden.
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
}
