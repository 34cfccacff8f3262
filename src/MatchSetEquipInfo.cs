/*
 * Shows whether a player has set-equipment effects and builds a tooltip listing each set's
 * details. Apply sets up the object pool on first use and rebuilds the grid with one pooled
 * EquipSetDetailInfoItemUI per set. It then sizes and anchors the tooltip background, colors the
 * icon and sets the label. The tooltip itself stays hidden after Apply and is shown only between
 * OnPress and OnRelease.
 */
using UnityEngine;

public class MatchSetEquipInfo : UIBase
{
    private enum Direction
    {
        left,
        right
    }

    [SerializeField] private UISprite sprite_ToolTip = null;

    [SerializeField] private UISprite sprite_Icon = null;

    [SerializeField] private UILabel label_SetEquip = null;

    [SerializeField] private GameObject tool_tip;

    [SerializeField] private GameObject goItem;

    private GameObjectPool goPool;

    [SerializeField] private UIGrid uiGrid;

    [SerializeField] private UISprite sprite_ToolTipBG = null;

    [SerializeField] private UISprite sprite_ToolTipBG2 = null;

    [SerializeField] private Direction direction;

    private bool isInit;

    /// <summary>
    /// Padding that CaculateRect adds to the grid size: x goes to the width and y to the height.
    /// </summary>
    private Vector2 spacing = new Vector2(10f, 8f);

    public void Init()
    {
        if (null == goPool && null != goItem)
        {
            // Apply calls Init itself if it has not run yet, so callers need not call it first.
            goPool = GameObjectPool.MakeComponent(base.gameObject, goItem, 1, 1);
        }

        isInit = true;
    }

    public void Clear()
    {
        ClearPool();
    }

    private void ClearPool()
    {
        if (null != goPool && null != uiGrid)
        {
            goPool.Remove(uiGrid.gameObject);
        }
    }

    public void Apply(Match.Player player)
    {
        if (!isInit)
        {
            Init();
        }

        // Emptying the pool's grid first keeps the previous player's entries from piling up with
        // the new ones.
        ClearPool();

        bool isSetEff = false;
        if (null != player.playerBase.equipment.setEquips && 0 < player.playerBase.equipment.setEquips.Count)
        {
            isSetEff = true;
            for (int i = 0; i < player.playerBase.equipment.setEquips.Count; i++)
            {
                GameObject goInfo = goPool.AddChild(uiGrid.gameObject);
                if (null != goInfo)
                {
                    EquipSetDetailInfoItemUI info = goInfo.GetComponent<EquipSetDetailInfoItemUI>();
                    if (null != info)
                    {
                        info.Apply(player.playerBase, EquipSetTBL.GetData(player.playerBase.equipment.setEquips[i].setID));
                    }
                }

                // Repositioned after each added entry, so the grid is laid out again once per set.
                uiGrid.Reposition();
            }
            // The background is resized only when there is at least one set. With none, the old
            // size stays and the tooltip sprite is simply hidden.
            CaculateRect(player.playerBase.equipment.setEquips.Count);
        }

        UIUtil.SetActive(sprite_ToolTip, isSetEff);
        UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor((!isSetEff) ? 11 : 13));
        UIUtil.SetActive(tool_tip, false);

        SetString(player);
    }

    private void SetString(Match.Player player)
    {
        if (null == label_SetEquip)
            return;

        if (null != player.playerBase.equipment.setEquips && 0 < player.playerBase.equipment.setEquips.Count)
        {
            UIUtil.SetLabel(label_SetEquip, 910132, ContentsColorTBL.GetColor(7));
        }
        else
        {
            UIUtil.SetLabel(label_SetEquip, "-", ContentsColorTBL.GetColor(11));
        }
    }

    private void CaculateRect(int count)
    {
        if (null == uiGrid)
            return;

        // Worked example: cellWidth 200, cellHeight 40 and 3 sets give an inner background of 210
        // by 128 and an outer one of 214 by 132.
        sprite_ToolTipBG.width = (int)(uiGrid.cellWidth + spacing.x);
        sprite_ToolTipBG.height = (int)(uiGrid.cellHeight * count + spacing.y);
        sprite_ToolTipBG2.width = sprite_ToolTipBG.width + 4;
        sprite_ToolTipBG2.height = sprite_ToolTipBG.height + 4;

        switch (direction)
        {
            case Direction.left:
                {
                    sprite_ToolTipBG.pivot = UIWidget.Pivot.BottomRight;
                    sprite_ToolTipBG2.pivot = UIWidget.Pivot.BottomRight;
                    break;
                }
            case Direction.right:
                {
                    sprite_ToolTipBG.pivot = UIWidget.Pivot.BottomLeft;
                    sprite_ToolTipBG2.pivot = UIWidget.Pivot.BottomLeft;
                    break;
                }
        }

        // The outer background sits at the origin and the inner one moves 2 units sideways and 2
        // up from the shared pivot corner, leaving a 2-unit border on every side. Left grows the
        // tooltip leftward from its bottom-right corner, and right grows it rightward from its
        // bottom-left corner.
        sprite_ToolTipBG.transform.localPosition = new Vector3(2 * ((direction == Direction.left) ? -1 : 1), 2f, 0f);
        sprite_ToolTipBG2.transform.localPosition = Vector3.zero;
    }

    public void OnPress()
    {
        UIUtil.SetActive(tool_tip, true);
    }

    public void OnRelease()
    {
        UIUtil.SetActive(tool_tip, false);
    }
}
