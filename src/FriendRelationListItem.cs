/*
 * One row of the friend-relation list. It shows a FriendData's name, team logo and team color,
 * plus the nation icon for MLB, and shows only the buttons that fit the list type passed to Apply.
 * Each button handler plays a click sound and hands the stored data to the matching delegate,
 * which FriendRelationSceneUI sets after Apply.
 */
using System;
using UnityEngine;

public class FriendRelationListItem : UIDragScrollView
{
    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UILabel label_name;

    [SerializeField]
    private UISprite sprite_logo;

    [SerializeField]
    private UISprite sprite_nation;

    [SerializeField]
    private UISprite sprite_teamColor;

    [SerializeField]
    private UIButton btn_Cancel;

    [SerializeField]
    private UIButton btn_Accept;

    [SerializeField]
    private UIButton btn_Delete;

    [SerializeField]
    private UIButton btn_Request;
    
    public Action<FriendData> onCancel;

    public Action<FriendData> onAccept;

    public Action<FriendData> onDelete;

    public Action<FriendData> onRequest;

    private FriendData data;
    
    public void Awake()
    {
        // The three fixed labels are set once by string-table id; Apply never changes them.
        Unit.StringUIs.SetLabel(this.stringUIs, 0, 900082);
        Unit.StringUIs.SetLabel(this.stringUIs, 1, 961036);
        Unit.StringUIs.SetLabel(this.stringUIs, 2, 961035);
    }

    public void Apply(FriendData _data, FriendRelationSceneUI.Type type)
    {
        this.data = _data;
        UIUtil.SetLabel(this.label_name, this.data.friendName, null);

        // If no team table row is found, the logo sprite is left as it was.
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

        // All four buttons are hidden before the type is checked, so only the current type's
        // buttons stay visible, even if the row was earlier shown with another type.
        this.btn_Cancel.gameObject.SetActive(false);
        this.btn_Accept.gameObject.SetActive(false);
        this.btn_Delete.gameObject.SetActive(false);
        this.btn_Request.gameObject.SetActive(false);
        // Receive shows accept and delete, Recommend shows request, and any other type, such as
        // Request, shows cancel.
        if (type == FriendRelationSceneUI.Type.Receive)
        {
            this.btn_Accept.gameObject.SetActive(true);
            this.btn_Delete.gameObject.SetActive(true);
        }
        else if (type == FriendRelationSceneUI.Type.Recommend)
        {
            this.btn_Request.gameObject.SetActive(true);
        }
        else
        {
            this.btn_Cancel.gameObject.SetActive(true);
        }

        sprite_teamColor.color = Manage.Utility.GetTeamSymbolColor((byte)_data.friendTeamNo);
    }
    public void OnCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onCancel(this.data);
    }

    public void OnAccept()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onAccept(this.data);
    }

    public void OnDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onDelete(this.data);
    }

    public void OnRequest()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        this.onRequest(this.data);
    }
}
