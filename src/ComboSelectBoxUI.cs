/*
 * Fills each child of the grid as a numbered combo choice and highlights the selected one. A
 * picked choice's index is forwarded to onSelectCombo. Applying the selection also repositions the
 * grid and hides this box.
 */
using UnityEngine;

public class ComboSelectBoxUI : UIBase
{
    #region Property
    [SerializeField] UIGrid uiGrid;
    [SerializeField] UIBase prefab_ListItem;

    GameObjectPool pool_ListItem = null;

    public dgOnSelectCombo onSelectCombo = null;
    #endregion

    #region Game Event
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region Member Function
    public void SetPanelDepth(int depth)
    {
        UIPanel panel = this.gameObject.GetComponent<UIPanel>();
        if (panel != null) panel.depth = depth;
    }

    public void Apply(byte selectedIndex)
    {
        // Child i gets item number i + 1, so child 0 is choice 1; children without a
        // ComboSelectListItem are skipped.
        for (byte iLoop = 0; iLoop < this.uiGrid.transform.childCount; iLoop++)
            ApplyItem(iLoop, selectedIndex);

        // RefreshUI ends by calling OnClose, so Apply both updates the items and hides the box.
        RefreshUI();
    }

    void ApplyItem(byte index, byte selectedIndex)
    {
        var obj = this.uiGrid.GetChild(index).GetComponent<ComboSelectListItem>();

        if (obj != null)
        {
            obj.Apply((byte)(index + 1), selectedIndex);
            // Assigned again on every Apply, replacing the item's handler rather than adding to
            // it.
            obj.onSelectCombo = new dgOnSelectCombo(OnClick_SelectComboItem);
        }
    }
    #endregion

    #region Refresh
    void RefreshUI()
    {
        if (this.uiGrid != null)
            this.uiGrid.repositionNow = true;

        // 닫기.
        OnClose();
    }
    #endregion

    #region Event Handler
    public void OnClick_SelectComboItem(byte index)
    {
        if (this.onSelectCombo != null)
            this.onSelectCombo(index);
    }

    // 닫기 버튼 클릭 이벤트 핸들러.
    public void OnClose()
    {
        SetActive(false);
    }
    #endregion
}
