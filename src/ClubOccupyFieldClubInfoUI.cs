/*
 * Shows one side of an occupy match, listing the club's party users in a pooled grid together with
 * the club's emblem and color. Apply hides the user select panel, clears the pool, adds one item
 * per user and wires the select panel's callbacks. A user item click toggles the select panel. For
 * users that are not the player's own, the click also reports the chosen slot through
 * onClickEnemy, or reports zeros when the panel was already open. The lineup and info clicks from
 * the panel are passed on through the matching public Actions.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ClubOccupyFieldClubInfoUI : UIBase
{
    #region Member Variable
    [SerializeField] private UIScrollView sv;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool goPool;
    [SerializeField] private GameObject goPrefab;
    [SerializeField] private UITexture texture_TeamLogo;
    [SerializeField] private UISprite sprite_TeamColor;
    [SerializeField] private ClubOccupyFieldUserSelectUI uiSelect;
    #endregion
    #region Public Variable
    /// <summary>
    /// Each of these receives a pair of ints: for onClickEnemy and onClickInfo the pair is a field
    /// index and a slot index, and for onClickLineup it is a user key and a division.
    /// </summary>
    public Action<int, int> onClickEnemy;
    public Action<int, int> onClickLineup;
    public Action<int, int> onClickInfo;
    #endregion
    #region Public Method
    public override void Init()
    {
        base.Init();

        if (null == goPool)
        {
           goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 5, 2);
        }
    }
    /// <summary>
    /// The pooled items are removed before the pool reference is dropped.
    /// </summary>
    public override void Clear()
    {
        ClearPool();
        goPool = null;
        base.Clear();
    }
    /// <summary>
    /// club must be non-null, with party.users set, because both are read without any checks.
    /// </summary>
    public void Apply(Club.OccupyMatchClub club, bool isHome)
    {
        UIUtil.SetActive(uiSelect, false);

        ClearPool();
        SetList(club.party.users, isHome);
        SetTeam(club.clubBase.emblem);
        SetSelect();
    }
    #endregion

    #region Private Method
    void SetTeam(Club.Emblem emblem)
    {
        // The emblem key is cast to byte before the icon lookup, so only its low eight bits are
        // used.
        UIUtil.SetTexture(texture_TeamLogo, Club.Utility.GetEmblemIcon((byte)emblem.emblemKey));
        UIUtil.SetColor(sprite_TeamColor, Club.Utility.GetEmblemBGColor(emblem.designColorID));
    }
    void SetSelect()
    {
        if (null != uiSelect)
        {
            uiSelect.onClickLineup = OnClickLineup;
            uiSelect.onClickInfo = OnClickInfo;
            UIUtil.SetActive(uiSelect, false);
        }
    }
    private void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
        {
            grid.repositionNow = true;
        }
    }
    /// <summary>
    /// A null user ends the loop, so none of the users after it get an item. The grid is
    /// repositioned after each item, and the scroll view is reset once at the end.
    /// </summary>
    private void SetList(List<Club.OccupyUser> users, bool isHome)
    {
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i] == null) return;

            AddItem(users[i], isHome);

            if (null != grid)
            {
                grid.Reposition();
            }
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }
    }
    private void AddItem(Club.OccupyUser user, bool isHome)
    {
        GameObject goItem = goPool.AddChild(grid.gameObject);
        if (null != goItem)
        {
            ClubOccupyFieldMatchUserItemUI ui = goItem.GetComponent<ClubOccupyFieldMatchUserItemUI>();
            if (null != ui)
            {
                ui.Apply(user);
                ui.onClickUser = OnClickUser;
            }
        }
    }
    /// <summary>
    /// The panel's state is read before it is toggled, and that earlier state is what OnClickEnemy
    /// receives. The panel is filled with the clicked user whether it is opening or closing.
    /// </summary>
    private void OnClickUser(Club.OccupyUser user)
    {
        if (null != uiSelect)
        {
            bool isActive = uiSelect.isActive;
            UIUtil.SetActive(uiSelect, !isActive);
            uiSelect.Apply(user, user.isBlindInfo);
            OnClickEnemy(user, isActive);
        }
    }
    /// <summary>
    /// The player's own users never raise onClickEnemy. When the panel was closed and is now
    /// opening, the clicked user's field and slot are reported; when it was open and is now
    /// closing, (0, 0) is reported instead.
    /// </summary>
    private void OnClickEnemy(Club.OccupyUser user, bool isOpen)
    {
        if (false == user.isMyUser)
        {
            if (false == isOpen)
            {
                if (null != onClickEnemy)
                {
                    onClickEnemy(user.fieldIdx, user.slotIdx);
                }
            }
            else
            {
                if (null != onClickEnemy)
                {
                    onClickEnemy(0, 0);
                }
            }
        }
    }
    private void OnClickLineup(int userKey, int division)
    {
        if (null != onClickLineup)
        {
            onClickLineup(userKey, division);
        }
    }
    private void OnClickInfo(int fieldIdx, int slotIdx)
    {
        if (null != onClickInfo)
        {
            onClickInfo(fieldIdx, slotIdx);
        }
    }
    #endregion
}
