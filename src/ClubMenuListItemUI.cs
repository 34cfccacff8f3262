/*
 * Shows one menu entry whose name appears in both a selected and a deselected group; only one
 * group is visible at a time. The visible group follows isSelect, but a press shows the selected
 * group until release restores it. A click plays a sound and passes the entry's data to onAction.
 */
using System;
using UnityEngine;

public class ClubMenuListItemUI : UIBase
{
    public interface IMenuItemData
    {
        string GetName();
    }

    [Header("Select Group")]
    [SerializeField] GameObject group_Select;
    [SerializeField] UILabel label_Name_1;

    [Header("Deselect Group")]
    [SerializeField] GameObject group_Deselect;
    [SerializeField] UILabel label_Name_2;

    public bool isSelect { get; set; }
    public Action<IMenuItemData> onAction { get; set; }
    public IMenuItemData data { get; private set; }

    public class BaseMenuData : IMenuItemData
    {
        public int type;
        public string name;

        public BaseMenuData(int type, string name)
        {
            this.type = type;
            this.name = name;
        }

        public string GetName()
        {
            return this.name;
        }
    }

    public void Apply(IMenuItemData data)
    {
        // Callers must pass non-null data: GetName is called on it with no check.
        this.data = data;

        // 메뉴 이름 설정
        if (null != label_Name_1)
        {
            UIUtil.SetLabel(label_Name_1, data.GetName());
        }

        if (null != label_Name_2)
        {
            UIUtil.SetLabel(label_Name_2, data.GetName());
        }

        // Matches the groups to the current isSelect, so applying new data clears any leftover
        // pressed look.
        OnReleaseAction();
    }

    public void SetSelect(bool bSelect)
    {
        isSelect = bSelect;
        OnSelect(isSelect);
    }

    void OnSelect(bool bSelect)
    {
        if (null != group_Select)
        {
            // Either flag shows the selected group. A press passes true, which shows it even when
            // isSelect is false; release passes false, so isSelect alone decides.
            UIUtil.SetActive(group_Select, (bSelect || isSelect) ? true : false);
        }

        if (null != group_Deselect)
        {
            UIUtil.SetActive(group_Deselect, (!bSelect && !isSelect) ? true : false);
        }
    }

    public void OnClickAction()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onAction != null)
        {
            onAction(data);
        }
    }

    public void OnPressAction()
    {
        OnSelect(true);
    }

    public void OnReleaseAction()
    {
        OnSelect(false);
    }
}
