/*
 * Exposes three callbacks for an owner to assign and empties its buff scroll list on Clear. Apply
 * only raises onRequestList, and the private OnUnLockSlot and OnChangeBuff pass through to their
 * callbacks. Each does nothing when its callback is unassigned.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class ClubMainBuffUI : UIBase
{
    [SerializeField]
    private ScrollViewUI unit_BuffList;

    public Action onRequestList;
    public Action onUnLockSlot;
    public Action<List<int>> onChangeBuff;

    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    #region base
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        // The list is emptied before base.Clear runs.
        if (unit_BuffList != null)
        {
            unit_BuffList.RemoveAll();
        }

        base.Clear();
    }
    #endregion
    public void Apply()
    {
        if (onRequestList != null)
        {
            onRequestList();
        }
    }

    public void Refrsh()
    {
    }

    #region On...

    private void OnUnLockSlot()
    {
        if (onUnLockSlot != null)
        {
            onUnLockSlot();
        }
    }

    private void OnChangeBuff(List<int> lst)
    {
        if (onChangeBuff != null)
        {
            onChangeBuff(lst);
        }
    }
    #endregion
}
