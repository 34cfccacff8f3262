/*
 * Drives the sort and filter dropdowns of the enchant list. Two serializable nested groups hold
 * item buttons: FillterOption binds each button to a PlayerSortType and FillterMenu binds each to
 * a PositionFilterType. Both use the button's array index as the enum value and pass each item its
 * label string and callback. Setup hands the current onClickSort and onClickFilter to those items
 * and closes both groups. The two header buttons then open one group at a time.
 */
using UnityEngine;
using System;
using TeamManage.PlayerUpgrade;

public class PlayerEnchantSortUI : UIBase
{
    #region nested
    [Serializable]
    public class FillterOption
    {
        #region Inspector properties
        [SerializeField]
        GameObject group;

        [SerializeField]
        PlayerEnchantSortItemUI[] btn;
        #endregion
        public void Init(dgOnUIEventArg1 dgFilter)
        {
            if (null == btn)
            {
                return;
            }

            // Index i becomes the sort type, so the inspector array must follow PlayerSortType
            // order. A button whose index matches no case gets no type, label or callback.
            for (int i = 0; i < btn.Length; i++)
            {
                if (null == btn[i])
                {
                    continue;
                }

                btn[i].Init();
                Apply_SortBtn(btn[i], (PlayerSortType)i, dgFilter);
            }
        }

        private void Apply_SortBtn(PlayerEnchantSortItemUI btn, PlayerSortType type, dgOnUIEventArg1 dgFilter)
        {
            switch (type)
            {
                case PlayerSortType.HighOverall:
                    btn.Apply((int)type, 925518, group, dgFilter);
                    break;
                case PlayerSortType.LowOverall:
                    btn.Apply((int)type, 925519, group, dgFilter);
                    break;
                case PlayerSortType.OldPlayer:
                    btn.Apply((int)type, 925521, group, dgFilter);
                    break;
                case PlayerSortType.NewPlayer:
                    btn.Apply((int)type, 925520, group, dgFilter);
                    break;
            }
        }

        #region accessor
        /// <summary>
        /// Reads the group's own active flag, ignoring whether its parents are active.
        /// </summary>
        public bool IsActive { get { return group.activeSelf; } }
        public void SetActive(bool active)
        {
            UIUtil.SetActive(group, active);
        }
        #endregion
    }

    [Serializable]
    public class FillterMenu
    {
        #region Inspector properties
        [SerializeField]
        GameObject group;

        [SerializeField]
        PlayerEnchantSortItemUI[] btn;
        #endregion
        public void Init(dgOnUIEventArg1 dgSort)
        {
            if (null == btn)
            {
                return;
            }

            for (int i = 0; i < btn.Length; i++)
            {
                if (null == btn[i])
                {
                    continue;
                }

                btn[i].Init();
                // Follows the same index-to-enum rule as FillterOption, here for
                // PositionFilterType.
                Apply_SortBtn(btn[i], (PositionFilterType)i, dgSort);
            }
        }

        private void Apply_SortBtn(PlayerEnchantSortItemUI btn, PositionFilterType type, dgOnUIEventArg1 dgSort)
        {
            switch (type)
            {
                case PositionFilterType.PosAll:
                    btn.Apply((int)type, 925522, group, dgSort);
                    break;
                case PositionFilterType.PosBatter:
                    btn.Apply((int)type, 925524, group, dgSort);
                    break;
                case PositionFilterType.PosPitcher:
                    btn.Apply((int)type, 925523, group, dgSort);
                    break;
            }
        }

        #region accessor
        public bool IsActive { get { return group.activeSelf; } }
        public void SetActive(bool active)
        {
            UIUtil.SetActive(group, active);
        }
        #endregion
    }
    #endregion

    #region Inspector properties
    [SerializeField]
    FillterMenu fillterMenu;

    [SerializeField]
    FillterOption fillterOption;

    [SerializeField]
    UISprite sprite_Arrow;

    [SerializeField]
    UILabel label_Title;

    [SerializeField]
    UIButtonEx btn_Filter;
    [SerializeField]
    UIButtonEx btn_Sort;
    #endregion
    public dgOnUIEventArg1 onClickFilter;
    public dgOnUIEventArg1 onClickSort;

    public void Setup()
    {
        Init_StaticText();

        // The delegates are copied into the items at this point, so a later change to onClickSort
        // or onClickFilter does not reach them.
        fillterOption.Init(onClickSort);
        fillterMenu.Init(onClickFilter);

        // Both groups start closed after Setup.
        fillterOption.SetActive(false);
        fillterMenu.SetActive(false);
    }

    public void Clear()
    {
        fillterOption.SetActive(false);
        fillterMenu.SetActive(false);
    }

    private void Init_StaticText()
    {
        UIUtil.SetLabel(label_Title, 925704);
    }

    public void SetEnable(bool enable)
    {
        // Enables or disables both header buttons together.
        UIUtil.SetButton(btn_Filter, enable);
        UIUtil.SetButton(btn_Sort, enable);
    }

    public void ClickSortRuleBtn()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // Opening either group closes the other, so these buttons never leave both groups visible.
        fillterOption.SetActive(!fillterOption.IsActive);

        fillterMenu.SetActive(false);
    }

    public void ClickSortMenuBtn()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        fillterMenu.SetActive(!fillterMenu.IsActive);

        fillterOption.SetActive(false);
    }

    public void ClickSortGuideBtn()
    {
    }

    public void OnCloseFilterGroup()
    {
        // Each close handler hides only its own group and leaves the other as it is.
        if (null != fillterMenu)
        {
            fillterMenu.SetActive(false);
        }
    }

    public void OnCloseSortGroup()
    {
        if (null != fillterOption)
        {
            fillterOption.SetActive(false);
        }
    }
}
