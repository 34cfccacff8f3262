/*
 * Club member list dialog. Apply returns the previously pooled rows, fills the header with the
 * club's name, emblem, nation and member count, then builds one pooled row per member and resets
 * the scroll. When the member list is null or empty, only the "none" object is shown.
 */
using UnityEngine;
using Club;
using Manage;

public class ClubMemberBoxUI : UIBase
{
    [SerializeField] UILabel label_None;

    [Space(5)]
    [SerializeField] UIScrollView sv;
    [SerializeField] UIGrid grid;
    /// <summary>
    /// Rows are taken from this pool and handed back to it, so reopening reuses row objects.
    /// </summary>
    [SerializeField] GameObjectPool goPool;
    [SerializeField] GameObject goPrefab;
    [SerializeField] GameObject goNone;

    [Space(5)]
    [SerializeField] MyInfoUI uiMyInfo;

    SetInfo _setInfo;
    /*  Layer Function		*/
    // --------------------------------
    public static ClubMemberBoxUI Open(SetInfo setInfo)
    {
        ClubMemberBoxUI ui = MainUI.ActiveUI<ClubMemberBoxUI>(UI.ClubMemberBoxUI, new UIResc("Club/BoxUI/ClubMemberBoxUI"));
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<ClubMemberBoxUI>(UI.ClubMemberBoxUI);
    }

    public override void Init()
    {
        base.Init();

        if (null == goPool)
        {
            // The pool is built at Init only when none is assigned in the inspector, using
            // goPrefab.
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
        }

        UIUtil.SetLabel(label_None, 970069);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    private void ClearPool()
    {
        // The grid is repositioned only when rows were actually handed back to the pool.
        if (goPool.Remove(grid.gameObject))
        {
            grid.repositionNow = true;
        }
    }

    public void Apply(SetInfo setInfo)
    {
        _setInfo = setInfo;

        ClearPool();

        SetClubInfo(setInfo);
        // setInfo must be non-null; SetClubInfo also reads clubUsers.Count when uiMyInfo is set.
        SetList(setInfo.clubUsers);
    }
    
    private void SetClubInfo(SetInfo setInfo)
    {
        if (uiMyInfo != null)
        {
            uiMyInfo.ApplyInfo(setInfo.clubBase, setInfo.clubUsers.Count);
        }
    }

    private void SetList(System.Collections.Generic.List<Club.User> lst)
    {
        if (lst == null || lst.Count < 1)
        { 
            UIUtil.SetActive(goNone, true);
            return;
        }
        UIUtil.SetActive(goNone, false);

        // Reverse works in place on the caller's list, so applying the same list twice flips it
        // back to its original order.
        lst.Reverse();

        for (int idx = 0; idx < lst.Count; idx++)
        {
            Club.User user = lst[idx];
            if (user == null) continue;

            AddItem(user, user.IsMyInfo());

            if (null != grid)
            {
                // The grid is repositioned after each added row.
                grid.Reposition();
            }
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }
    }

    private void AddItem(Club.User user, bool isMyMem)
    {
        // Rows come from the pool as children of the grid.
        GameObject childGo = goPool.AddChild(grid.gameObject);

        if (null != childGo)
        {
            ClubMemeberListItemUI item = childGo.GetComponent<ClubMemeberListItemUI>();
            if (null != item)
            {
                item.Init();
                item.Apply(false, user);
            }
        }
    }

    public void OnClickClose()
    {
        Close();
    }

    [System.Serializable]
    public class MyInfoUI
    {
        public UILabel label_Name;
        public UISprite sprite_Nation;

        public UISprite sprite_LogoBg;
        public UITexture texture_Logo;
        public UILabel label_Desc;

        public void ApplyInfo(Club.ClubBase clubBase, int memberCount)
        {
            SetNation(clubBase.nationNO);
            UIUtil.SetActive(texture_Logo, true);
            UIUtil.SetTexture(texture_Logo, Club.Utility.GetEmblemIcon(clubBase.emblem.iconID), false);
            UIUtil.SetColor(sprite_LogoBg, Club.Utility.GetEmblemBGColor(clubBase.emblem.designColorID));

            UIUtil.SetLabel(label_Name, clubBase.clubName);
            UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(970059, memberCount));
        }
        private void SetNation(int nation)
        {
            if (null != sprite_Nation)
            {
                // Outside the MLB config the index is forced to 0, so no flag is shown. An index
                // of 0 or less shows a "-" sprite 2 pixels wide.
                int nationIDX = (Config.isMLB == false) ? 0 : nation;
                if (0 < nationIDX)
                {
                    Manage.Utility.SetNationIcon(sprite_Nation, nationIDX, true);
                    sprite_Nation.MakePixelPerfect();
                }
                else
                {
                    UIUtil.SetSprite(sprite_Nation, "-", true);
                    sprite_Nation.width = 2;
                }
            }
        }
        /// <summary>
        /// Sets the header to placeholder text, a neutral grey background and no logo or flag.
        /// </summary>
        public void ApplyNone()
        {
            SetNation(0);
            UIUtil.SetActive(texture_Logo, false);

            UIUtil.SetLabel(label_Name, 970055);
            UIUtil.SetLabel(label_Desc, 970056);
            UIUtil.SetColor(sprite_LogoBg, new UIColor(150, 152, 160));
        }
    }

    public class SetInfo
    {
        public Club.ClubBase clubBase;
        public System.Collections.Generic.List<Club.User> clubUsers;
    }
}
