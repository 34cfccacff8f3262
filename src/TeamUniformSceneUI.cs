/*
 * Lays out two roster uniform panels and the uniform list, and decides which equip actions the
 * current selection allows. Init registers the three children at indexes 0 to 2 and points both
 * roster panels at the same handlers. Apply feeds roster numbers and lock state to the panels and
 * callbacks to the list. Selection changes on either side rerun OnCheckEquipEnable, and equip,
 * delete, expire and unequip are forwarded through public actions that the owning scene sets.
 */
using UnityEngine;
using System;

public class TeamUniformSceneUI : UIManager
{
    [SerializeField]
    private RosterUniformUI uiRosterA = null;
    [SerializeField]
    private RosterUniformUI uiRosterB = null;
    [SerializeField]
    private TeamUniformListUI uiUniforms = null;

    #region override
    public override void Init()
    {
        // Space for three children is reserved before base.Init and before the Add calls that fill
        // it.
        NewBases(3);
        base.Init();

        Add<RosterUniformUI>(0, uiRosterA.gameObject, gameObject);
        uiRosterA.onSelect = OnSelectRoster;
        uiRosterA.onUnEquip = UnEquipUniform;
        uiRosterA.onEndItem = OnExpireUniform;

        Add<RosterUniformUI>(1, uiRosterB.gameObject, gameObject);
        uiRosterB.onSelect = OnSelectRoster;
        uiRosterB.onUnEquip = UnEquipUniform;
        uiRosterB.onEndItem = OnExpireUniform;

        Add<TeamUniformListUI>(2, uiUniforms.gameObject, gameObject);
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    public void Apply()
    {
        SetRosterUI();
        SetUniformUI();
    }

    public void Refresh()
    {
        Apply();
    }

    private void SetRosterUI()
    {
        // Panel A shows the default roster number and panel B the max roster number; the second
        // argument is true when that roster is not valid.
        uiRosterA.Apply(
            Roster.defRosterNo,
            !Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo));
        uiRosterB.Apply(
            Roster.maxRosterNo,
            !Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo));
    }

    private void SetUniformUI()
    {
        uiUniforms.Apply(
            OnSelectUniform,
            OnDeleteUniform,
            OnEquipUniform,
            OnExpireUniform
        );
    }

    /// <summary>
    /// Equip is enabled when a uniform is selected (ID above 0) and at least one roster panel is
    /// selected, in use and wearing a different item. Example: selected uniform 7 with panel A
    /// selected, used and wearing 3 enables it.
    /// </summary>
    private void OnCheckEquipEnable()
    {
        bool bEnable = false;

        var selInvenID = uiUniforms.uSelectedInvenID;
        if (0 < selInvenID)
        {
            if (uiRosterA.isSelect && uiRosterA.isUsed &&
                uiRosterA.invenID != selInvenID)
            {
                bEnable = true;
            }

            if (uiRosterB.isSelect && uiRosterB.isUsed &&
                uiRosterB.invenID != selInvenID)
            {
                bEnable = true;
            }
        }
        uiUniforms.OnEquipEnable(bEnable);
    }

    private void OnSelectRoster()
    {
        OnCheckEquipEnable();
    }

    private void UnEquipUniform(int rosterNo, int invenID)
    {
        if (null != unEquipUniform)
        {
            unEquipUniform(rosterNo, invenID);
        }
    }

    private void OnSelectUniform()
    {
        OnCheckEquipEnable();
    }

    #region control callback action
    public System.Action<int> onDeleteUniform = null;
    private void OnDeleteUniform(int invenID)
    {
        if (null != onDeleteUniform)
        {
            onDeleteUniform(invenID);
        }
    }

    public System.Action<int, int> unEquipUniform = null;

    public System.Action<Bit32Flag, int, bool> onEquipUniform = null;
    /// <summary>
    /// Sets a slot bit for each selected, used panel not already wearing invenID, and flags a
    /// change when any such panel already wears something. Example: with A wearing 3 and B wearing
    /// 0, both selected and used, equipping 7 sets both bits and makes changeReq true.
    /// </summary>
    private void OnEquipUniform(int invenID)
    {
        bool changeReq = false;

        Bit32Flag xEquipSlot = new Bit32Flag();

        if (uiRosterA.isSelect && uiRosterA.isUsed &&
        uiRosterA.invenID != invenID)
        {
            if (0 < uiRosterA.invenID)
            {
                changeReq = true;
            }

            xEquipSlot.Active(uiRosterA.rosterNo);
        }

        if (uiRosterB.isSelect && uiRosterB.isUsed &&
            uiRosterB.invenID != invenID)
        {
            if (0 < uiRosterB.invenID)
            {
                changeReq = true;
            }

            xEquipSlot.Active(uiRosterB.rosterNo);
        }

        if (null != onEquipUniform)
        {
            onEquipUniform(xEquipSlot, invenID, changeReq);
        }
    }

    public System.Action<ItemData> onExpireUniform = null;
    private void OnExpireUniform(ItemData data)
    {
        if (null != onExpireUniform)
        {
            onExpireUniform(data);
        }
    }
    #endregion
}
