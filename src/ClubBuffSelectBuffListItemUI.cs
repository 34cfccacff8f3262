/*
 * Shows one entry of the club buff selection list: SetEquip toggles its selection marker, and
 * OnEquip hands the entry itself to onEquip so the listener knows which was chosen.
 */
using System;
using UnityEngine;

public class ClubBuffSelectBuffListItemUI : UIBase
{
    #region Var
    [SerializeField] Unit.ClubBuffUI unit_BuffInfo;
    [SerializeField] UILabel label_Name;
    [SerializeField] GameObject object_Select;
    #endregion

    #region CallBack
    public System.Action<ClubBuffSelectBuffListItemUI> onEquip;
    #endregion

    #region System
    public void Apply()
    {
    }

    public void SetEquip(bool bEquip)
    {
        if(null != object_Select)
        {
            UIUtil.SetActive(object_Select, bEquip);
        }
    }

    public void OnEquip()
    {
        if(null != onEquip)
        {
            onEquip(this);
        }
    }
    #endregion
}
