/*
 * Top-level panel of the friend screen, built on NGUI widgets. Init labels the tabs and shows or
 * hides the second tab and the hive object by project type and a common-table flag. ActiveUI loads
 * each sub-scene panel into its own slot keyed by UIType. Button handlers play a sound and then
 * call delegates that FriendScene assigns, so tab changes always go through FriendScene's state
 * manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendSceneUI : UIManager
{
    /// <summary>
    /// Slot indices follow the same order as FriendSubScene.Type (List 0, Invite 1, relation 2).
    /// This lets a Type be cast straight to an index for both the toggle array and the slots.
    /// </summary>
    public enum UIType
    {
        List,
        Invite,
        Relation,
        Max
    }

    [SerializeField]
    UIToggle[] toggle;

    [SerializeField]
    Unit.StringUIs stringUIs;

    [SerializeField]
    UILabel label_friend;

    [SerializeField]
    UILabel label_mileage;

    [SerializeField]
    UIInput input_friend;

    [SerializeField]
    GameObject hive;

    // for delegate
    public Action<FriendSubScene.Type> stateChange;
    public Action<string> onSearchFriend;
    public Action onMileage;

    public override void Init()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 961001);
        Unit.StringUIs.SetLabel(stringUIs, 1, 961002);
        Unit.StringUIs.SetLabel(stringUIs, 2, 961003);
        Unit.StringUIs.SetLabel(stringUIs, 3, 991014);
        Unit.StringUIs.SetLabel(stringUIs, 4, 961009);
        // Toggle 1 is the Invite tab by that ordering. Toggle 1 and hive are shown only in the MLB
        // project when HIVE_FRIEND_ON is 1, and are hidden otherwise.
        if(Config.project == Config.ProjectType.MLB)
        {
            toggle[1].gameObject.SetActive(GameCommonTBL.GetData(GameCommonData.HIVE_FRIEND_ON) == 1);
            hive.SetActive(GameCommonTBL.GetData(GameCommonData.HIVE_FRIEND_ON) == 1);
        }
        else
        {
            toggle[1].gameObject.SetActive(false);
            hive.SetActive(false);
        }

        // 뷰포인트
        NewBases(3);

        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public UIBase ActiveUI(FriendSubScene.Type type)
    {
        // The tab is marked before its panel loads. A type with no case, such as Max, still
        // indexes toggle and then returns null.
        toggle[(int)type].value = true;

        switch (type)
        {
        case FriendSubScene.Type.List: return Active<FriendListSceneUI>((int)UIType.List, new UIResc("Friend/FriendListSceneUI"), this.gameObject, false, true);
        case FriendSubScene.Type.Invite: return Active<FriendInviteSceneUI>((int)UIType.Invite, new UIResc("Friend/FriendInviteSceneUI"), this.gameObject, false, true);
        case FriendSubScene.Type.relation: return Active<FriendRelationSceneUI>((int)UIType.Relation, new UIResc("Friend/FriendRelationSceneUI"), this.gameObject, false, true);
        }
        return null;
    }

    public void InActiveUI(FriendSubScene.Type type)
    {
        switch (type)
        {
        case FriendSubScene.Type.List: Inactive<FriendListSceneUI>((int)UIType.List); break;
        case FriendSubScene.Type.Invite: Inactive<FriendInviteSceneUI>((int)UIType.Invite); break;
        case FriendSubScene.Type.relation: Inactive<FriendRelationSceneUI>((int)UIType.Relation); break;
        }
    }

    public void RefreshMileage()
    {
        UIUtil.SetLabel(label_mileage, Manage.Utility.GetMoneyText(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_MILEAGE)));
    }

    public void RefreshFriendCount()
    {
        // Shows the accepted-friend count against FriendListMax, and resets the search input's
        // label on every call.
        UIUtil.SetLabel(label_friend, Manage.Utility.GetStringFormat(961010, Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).friendCount, GameCommonTBL.GetData(GameCommonData.FriendListMax)));
        UIUtil.SetLabel(input_friend.label, 961012);
    }

    public void OnSearchFriend()
    {
        // Passes the raw input text on. FriendScene ignores it when empty and asks for
        // confirmation before searching.
        onSearchFriend(input_friend.value);
    }

    public void OnFriendList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        // The delegates are invoked without a null check, so these handlers rely on
        // FriendScene.Initialize having assigned them.
        stateChange(FriendSubScene.Type.List);
    }

    public void OnFriendInvite()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        stateChange(FriendSubScene.Type.Invite);
    }

    public void OnFriendRelation()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        stateChange(FriendSubScene.Type.relation);
    }

    public void OnMileage()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        onMileage();
    }
}
