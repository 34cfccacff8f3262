/*
 * Lists the sets a player currently has active, one pooled item per set record, laid out by a
 * grid. Init creates the object pool, so it must run before Apply. Apply returns the previous
 * children to the pool, then adds and fills one child per entry in the player's set records, and
 * finally hides this view.
 */
using UnityEngine;
using System;

// ==================================================================================
// PlayerEquipView - Detail View Item UI
// ----------------------------------------------------------------------------------
public class EquipSetActiveDetailViewUI : UIBase
{
    #region ==================== VARIABLE

    [SerializeField]
    private UIGrid      uiGrid = null;                              // 그리드
    [SerializeField]
    private GameObject  goPrefab = null;                            // 아이템 Prefab
    public GameObjectPool                   goPool = null;          // 리스트 객체 Pool
    #endregion ------------------- VARIABLE

    #region ==================== UIBase virtual

    // --------------------------------------------------------------------
    // Init
    // --------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        // The pool is attached to this object and clones goPrefab for each child.
        goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 2, 2);
    }

    #endregion ------------------- UIBase virtual

    #region ==================== APPLY / RESET

    // --------------------------------------------------------------------
    // Apply
    // --------------------------------------------------------------------
    public void Apply(PlayerBase player)
    {
        // Old children go back to the pool first, so repeated Apply calls do not stack items.
        ClearPool();

        // player must not be null. A null or empty set list just leaves the grid empty.
        if (null != player.equipment.setEquips && 0 < player.equipment.setEquips.Count )
        {
            for (int i = 0; i < player.equipment.setEquips.Count; ++i)
            {
                GameObject goChild = goPool.AddChild(uiGrid.gameObject);
                if (null != goChild)
                {
                    EquipSetDetailInfoItemUI tempUI = goChild.GetComponent<EquipSetDetailInfoItemUI>();
                    if (null != tempUI)
                    {
                        // Each child gets the player and the table data for its record's setID.
                        tempUI.Apply(player, EquipSetTBL.GetData(player.equipment.setEquips[i].setID) );
                    }
                }
                // Runs once per child, inside the loop, after that child is added.
                uiGrid.Reposition();
            }
        }

        // The view is hidden once it is filled; showing it is up to the caller.
        SetActive(false);
    }

    // ================================================================
    // ClearPool
    // ================================================================
    private void ClearPool()
    {
        // A relayout is flagged only when the pool reports that it removed children from under the
        // grid.
        if (null != goPool && goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }
    }

    #endregion ------------------- APPLY / RESET
}
