/*
 * Meant to list up to five club members in a grid, using pooled copies of a prefab, beneath the
 * club header. Init builds the pool once. Apply would then draw the header and the members.
 * Because IsShow returns false, Apply deactivates the object and returns before any member is
 * drawn. Refresh does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubMainTopPlayerItemUI : UIBase, ClubMyInfoListUI.IMenu
{
    #region MemberField
    /// <summary>
    /// The pool is created with CreateCount instances, while ApplyMembers uses its own literal
    /// limit of five.
    /// </summary>
    private const int          CreateCount      = 5;


    [SerializeField] private GameObject           go_Prefab;    
    [SerializeField] private Unit.ClubBaseUI      unit_ClubBase;
    [SerializeField] private Unit.StringUIs       unit_Strings;
    [SerializeField] private UIGrid               grid_Object;
    
    private GameObjectPool goPool;
    private List<ClubSmallMemberItemUI> lstMembers;
    #endregion
    #region Property
    private ClubManager clubMgr  { get { return Singleton<ClubManager>.Inst; } }
    #endregion
    #region Mono
    #endregion
    #region Virtual
    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(unit_Strings, 0, 970116);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970134);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970117);

        // The pool is made only on the first Init, so calling Init again reuses the existing pool
        // instead of adding another component.
        if (goPool == null)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, go_Prefab, CreateCount, 1);
        }        
    }
    #endregion
    #region ClubMyInfoListUI.IMenu
    public void Apply()
    {
        if (IsShow() == false)
        {
            SetActive(false);
            return;
        }

        ApplyClubBase();
        ApplyMembers();
    }
    #endregion
    #region CorrespondField
    private void ApplyClubBase()
    {
        if(unit_ClubBase == null)
        {
            return;
        }

        unit_ClubBase.Apply(clubMgr.clubBase);
    }
    /// <summary>
    /// Sorts the shared members list with SortByPrevWeekPointAsc and takes entries 0 to 4 in that
    /// order. The loop stops early when the list is shorter than five, and null entries are skipped
    /// without being replaced. Items are added to the grid without removing earlier ones first.
    /// </summary>
    private void ApplyMembers()
    {
        clubMgr.members.SortByPrevWeekPointAsc();

        for (int i = 0; i < 5; ++i)
        {
            if (clubMgr.members.length <= i)
            {
                break;
            }

            if (clubMgr.members[i] == null)
            {
                continue;
            }

            var goItem = goPool.AddChild(grid_Object.gameObject);
            if (goItem != null)
            {
                ClubSmallMemberItemUI ui = goItem.GetComponent<ClubSmallMemberItemUI>();
                if (ui != null)
                {
                    ui.Apply(clubMgr.members[i]);
                }
            }
        }

        // Re-sorts the shared list with SortByAccPointAsc before returning, so other readers of
        // clubMgr.members see that order rather than the weekly one.
        clubMgr.members.SortByAccPointAsc();
    }
    #endregion
    #region CorrespondProcess
    #endregion
    #region CorrespondPacket
    public void Refresh()
    {
        
    }

    public bool IsShow()
    {
        return false;
    }
    #endregion
    #region SystemMessage
    #endregion
    #region CommonMessage
    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    #endregion
}
