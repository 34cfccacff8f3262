/*
 * Shows one formation entry in a shift-change menu. SetFormation fills the icon, name and auto
 * marker from formation data, SetSelected and SetAuto recolour the entry, and a click reports the
 * stored formID to whatever handler was set in onClickItem. An empty slot is hidden with formID -1
 * and ignores clicks, while SetDefault resets the ID to 0 and shows a fixed label.
 */
using UnityEngine;
using System;
using Match;

//시프트변경메뉴 아이템
public class GameFormShiftItem : UIBase
{
    [SerializeField] UIToggleEx toggle_Object;
    [SerializeField] UISprite sprite_Icon;
    [SerializeField] UILabel label_FormName;
    [SerializeField] GameObject object_Auto;
    [SerializeField] UISprite sprite_AutoBG;


    /// <summary>
    /// Holds formData.group_ID after SetFormation, -1 for an empty slot, or 0 after SetDefault, and
    /// OnClickItem forwards it unchanged.
    /// </summary>
    public int formID { get; private set; }
    public Action<int> onClickItem { get; set; }


    public void SetDefault()
    {
        formID = 0;
        if (object_Auto != null)
            UIUtil.SetActive(object_Auto, false);
        if (label_FormName != null)
            UIUtil.SetLabel(label_FormName, 910069);
        SetSelected(false);
    }
    public void SetFormation(FormationData formData, AutoFormationData autoFormData, bool bAuto)
    {
        if (formData == null)
        {
            // Hides the slot with -1 so that OnClickItem returns early instead of reporting a
            // stale ID.
            formID = -1;
            SetActive(false);
            return;
        }
        formID = formData.group_ID;
        SetActive(true);
        SetSelected(false);
        if (sprite_Icon != null)
            UIUtil.SetSprite(sprite_Icon, formData.mapIcon);
        if (label_FormName != null)
            UIUtil.SetLabel(label_FormName, Manage.Utility.GetString(formData.formNameID));
        // The auto marker shows only when auto data exists and sets isAutoIcon. A null
        // autoFormData hides it.
        if (object_Auto != null)
            UIUtil.SetActive(object_Auto, autoFormData != null && autoFormData.isAutoIcon == true);
        SetAuto(bAuto);
    }

    public void SetSelected(bool bSelect)
    {
        if (toggle_Object != null)
            toggle_Object.Set(bSelect);
        if (label_FormName!=null)
            UIUtil.SetColor(label_FormName, bSelect ? CustomColor.Color_07 : CustomColor.Color_08);
    }

    public void SetAuto(bool bAuto)
    {
        if(sprite_AutoBG != null)
        {
            UIUtil.SetColor(sprite_AutoBG,  bAuto ? CustomColor.Color_15 : CustomColor.Color_03);
        }
    }

    public void OnClickItem()
    {
        if (formID == -1) return;
        if (onClickItem != null)
        {
            onClickItem(formID);
        }
    }

}
