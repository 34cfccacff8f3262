/*
 * Runs a sliding box that lists an occupy's fields and, below them, the user slots of the chosen
 * field. The Open that takes fields loads or activates the box, copies the caller's callbacks,
 * builds the pools and lists the fields with the first one selected. Open with users and Refresh
 * only fetch an instance that already exists through GetUI, so they do nothing until the first
 * Open has run. Field icons and user rows come from two pooled grids, and their clicks go through
 * private handlers to the caller's Actions. Closing goes through Shuts, which sets OnClose as the
 * frame's finish callback.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class ClubOccupySituationBoxUI : UIBase
{
    [SerializeField] private ClubSlideBoxBaseFrameUI uiFrame = null;

    [SerializeField] private UIScrollView sv_Field = null;
    [SerializeField] private UIGrid grid_Field = null;
    [SerializeField] private GameObjectPool goPool_Field = null;
    [SerializeField] private GameObject goPrefab_Field = null;

    [SerializeField] private UIScrollView sv_User = null;
    [SerializeField] private UIGrid grid_User = null;
    [SerializeField] private GameObjectPool goPool_User = null;
    [SerializeField] private GameObject goPrefab_User = null;

    [SerializeField] private UILabel label_ChangeDesc = null;


    /// <summary>
    /// Set to true each time a user list is applied through Open(users) or Refresh.
    /// </summary>
    public bool isApply = false;
    public Actions actions = new Actions();

    /// <summary>
    /// Caller-supplied handlers; the private On* methods skip any that are null.
    /// </summary>
    public class Actions
    {
        public Action<int> onClickField = null;
        public Action<int, int> onClickRegist = null;
        public Action<ClubMemberControllMenuType, Club.OccupyUser> onControl = null;

        /// <summary>
        /// Copies the three handlers from the given object into this one, so the argument must not
        /// be null.
        /// </summary>
        public void CopyTo(ClubOccupySituationBoxUI.Actions _actions)
        {
            this.onClickField = _actions.onClickField;
            this.onClickRegist = _actions.onClickRegist;
            this.onControl = _actions.onControl;
        }
    }


    public static ClubOccupySituationBoxUI Open(List<Club.OccupyField> fields, Actions actions)
    {
        ClubOccupySituationBoxUI ui = MainUI.ActiveUI<ClubOccupySituationBoxUI>(UI.ClubOccupySituationBoxUI, new UIResc("Club/BoxUI/ClubOccupySituationBoxUI"), true, false);

        if (null != ui)
        {
            // Callbacks are copied before the field list is built, so that selecting the first
            // field inside AddItem can already reach the caller's handlers.
            ui.actions.CopyTo(actions);

            // Init has to come before Apply_Field because it creates the pools that AddItem draws
            // from.
            ui.Init();
            ui.SetBox();
            ui.Apply_Field(fields);
        }

        return ui;
    }

    public static ClubOccupySituationBoxUI Open(List<Club.OccupyUser> users)
    {
        // GetUI only returns an instance that already exists; when the box was never opened, the
        // result is null and nothing happens.
        ClubOccupySituationBoxUI ui = MainUI.GetUI<ClubOccupySituationBoxUI>(UI.ClubOccupySituationBoxUI);

        if (null != ui)
        {
            ui.isApply = true;

            ui.StartTween();

            ui.Apply_User(users);
        }

        return ui;
    }

    public static ClubOccupySituationBoxUI Refresh(List<Club.OccupyUser> users, int selectIdx)
    {
        ClubOccupySituationBoxUI ui = MainUI.GetUI<ClubOccupySituationBoxUI>(UI.ClubOccupySituationBoxUI);

        if (null != ui)
        {
            ui.isApply = true;

            // Rebuilds the field list from my club's fields, not from the list passed to the first
            // Open, and moves the selection.
            ui.Refresh_Field(selectIdx);

            ui.Apply_User(users);
        }

        return ui;
    }

    public static void Close()
    {

    }

    public override void Init()
    {
        base.Init();

        // A pool is created on this GameObject only when none was assigned in the inspector.
        if (null == goPool_Field)
        {
            goPool_Field = GameObjectPool.MakeComponent(gameObject, goPrefab_Field, 5, 2);
        }

        if (null == goPool_User)
        {
            goPool_User = GameObjectPool.MakeComponent(gameObject, goPrefab_User, 5, 2);
        }

        UIUtil.SetLabel(label_ChangeDesc, StringTable.ID.STR_ID970641);
    }

    public override void Clear()
    {
        base.Clear();

        // Dropping the pool references makes the next Init build fresh pools.
        goPool_Field = null;
        goPool_User = null;
    }

    public override bool Shuts()
    {
        // The box is not hidden here: OnFinishTween stops the frame tween and sets OnClose as its
        // finish callback, and OnClose is what deactivates the box.
        OnFinishTween();

        return true;
    }

    #region [FIELD]
    public void ClearPool_Field()
    {
        // The grid is laid out again only when Remove reports that it removed something.
        if (goPool_Field.Remove(grid_Field.gameObject))
        {
            grid_Field.Reposition();
        }
    }

    public void Apply_Field(List<Club.OccupyField> fields)
    {
        this.ClearPool_Field();

        SetList(fields, 0);
    }

    void SetList(List<Club.OccupyField> fields, int selectIdx)
    {
        // Null entries are skipped but still use up their index, so selectIdx counts list
        // positions with the nulls included: for [A, null, B], selectIdx 2 selects B.
        for (int i = 0; i < fields.Count; i++)
        {
            if (null == fields[i])
                continue;

            AddItem(fields[i], i, selectIdx);

            if (null != grid_Field)
            {
                grid_Field.Reposition();
            }
        }

        if (null != sv_Field)
        {
            sv_Field.ResetPosition();
        }
    }

    void AddItem(Club.OccupyField field, int idx, int selecIdx)
    {
        GameObject go = goPool_Field.AddChild(grid_Field.gameObject);

        if (null != go)
        {
            ClubOccupyFieldIconUI ui = go.GetComponent<ClubOccupyFieldIconUI>();

            if (null != ui)
            {
                ui.onClickField = OnClickField;
                ui.Apply(field, Singleton<ClubManager>.Inst.occupyMgr.state);

                // Every icon starts deselected, and only the one at selecIdx is clicked and
                // highlighted. When selecIdx matches no position, no field is selected.
                ui.OnSelectUI(false);
                if (idx == selecIdx)
                {
                    ui.OnClickField();
                    ui.OnSelectUI(true);
                }
            }
        }
    }

    void Refresh_Field(int selectIdx)
    {
        this.ClearPool_Field();

        // The incoming selectIdx counts from one: a value of 1 selects list position 0, and 0 or
        // less selects no field.
        SetList(Singleton<ClubManager>.Inst.occupyMgr.myClub.fields, selectIdx-1);
    }
    #endregion

    #region [USER]
    public void ClearPool_Users()
    {
        if (goPool_User.Remove(grid_User.gameObject))
        {
            grid_User.Reposition();
        }
    }

    public void Apply_User(List<Club.OccupyUser> users)
    {
        this.ClearPool_Users();

        SetList(users);
    }

    void SetList(List<Club.OccupyUser> users)
    {
        // Same pattern as the field list, but without any selection.
        for (int i = 0; i < users.Count; i++)
        {
            if (null == users[i])
                continue;
            
            AddItem(users[i]);

            if (null != grid_User)
            {
                grid_User.Reposition();
            }
        }

        if (null != sv_User)
        {
            sv_User.ResetPosition();
        }
    }

    void AddItem(Club.OccupyUser user)
    {
        GameObject go = goPool_User.AddChild(grid_User.gameObject);

        if (null != go)
        {
            ClubOccupySituationUserListItemUI ui = go.GetComponent<ClubOccupySituationUserListItemUI>();

            if (null != ui)
            {
                ui.Apply(user);
                // The row's register and control events are routed to this box's handlers, which
                // forward them to Actions.
                ui.onClickRegist = this.OnClickRegist;
                ui.onControl = this.OnControl;
            }
        }
    }
    #endregion

    #region [COMMON]
    void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (null != uiFrame)
        {
            // The finish callback is cleared before the box is deactivated, so OnClose is not
            // called a second time.
            uiFrame.onFinish = null;
        }

        SetActive(false);
    }

    void SetBox()
    {
        if (null != uiFrame)
        {
            uiFrame.SetTitle(StringTable.ID.STR_ID970614);
            uiFrame.SetLabelClose(StringTable.ID.STR_ID970614);
        }
    }

    void StartTween()
    {
        if (null != uiFrame)
        {
            uiFrame.StartTween();
        }
    }

    /// <summary>
    /// Called by Shuts. The box then closes when the frame invokes onFinish.
    /// </summary>
    public void OnFinishTween()
    {
        if (null != uiFrame)
        {
            uiFrame.StopTween();
            uiFrame.onFinish = OnClose;
        }
    }

    void OnClickRegist(int fieldIdx, int slotIdx)
    {
        if (null != actions.onClickRegist)
        {
            actions.onClickRegist(fieldIdx, slotIdx);
        }
    }

    void OnControl(ClubMemberControllMenuType type, Club.OccupyUser user)
    {
        if (null != actions.onControl)
        {
            actions.onControl(type, user);
        }
    }

    void OnClickField(int fieldIdx)
    {
        if (null != actions.onClickField)
        {
            actions.onClickField(fieldIdx);
        }
    }
    #endregion
}
