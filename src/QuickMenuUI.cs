/*
 * Quick menu panel that builds its entries from CommonQuickMenuTBL, nests each Sub entry under the
 * last Main entry before it, and opens and closes the whole group. Items report back through
 * callbacks set in AddItem. onUpdate makes this panel broadcast SetSelect, so one Main expands and
 * the rest collapse. onClickItem navigates through AppMove and then closes the panel. isUpdate
 * stays true from such a broadcast until a tween reports that it has finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuickMenuUI : UIBase
{
    [SerializeField]
    private UIPanel uiPanel;

    [SerializeField]
    UIScrollView    uiScrollView;

    [SerializeField]
    UITable         uiTable;

    [SerializeField]
    private GameObject goItem = null;

    [SerializeField]
    private GameObject group_QuickMenu = null;

    [SerializeField]
    private UIButton button_QuickMenu = null;

    private GameObjectPool goPool;

    public bool isUpdate;

    private List<QuickMenuItem> lstItem;

    public bool isOpen
    {
        get;
        private set;
    }

    public bool isInit
    {
        get;
        private set;
    }

    void Update()
    {
        // Flags the table for relayout every frame, so rows stay packed while entries expand and
        // collapse.
        uiTable.repositionNow = true;
    }

    public override void Init()
    {
        base.Init();

        if (goPool == null && goItem != null)
        {
            // The pool is made once from the goItem template; without it AddItem creates nothing.
            goPool = GameObjectPool.MakeComponent(this.gameObject, goItem);
        }

        if (lstItem == null)
        {
            lstItem = new List<QuickMenuItem>();
        }

        InitList();

        // Starts with every entry collapsed.
        SetSelect(null);

        isInit = true;

        isOpen = false;
    }

    private void InitList()
    {
        List<CommonQuickMenuData> lstQuickMenu = CommonQuickMenuTBL.GetList();

        for (int i = 0; i < lstQuickMenu.Count; i++)
        {
            // Null rows are skipped. Row order matters, because a Sub row attaches to the nearest
            // Main row above it.
            if (lstQuickMenu[i] != null)
            {
                AddItem(lstQuickMenu[i]);
            }
        }
    }

    public override void Clear()
    {
        base.Clear();

        if (goPool.Remove(uiTable.gameObject))
        {
            uiTable.repositionNow = true;
        }

        lstItem.Clear();
    }

    public void Apply(int depth = -1)
    {
        if (!isInit)
        {
            Init();
        }

        // -1 keeps the current depths. Otherwise the panel goes one above the given depth and the
        // scroll view two above, so depth 10 gives 11 and 12 and keeps the list over the panel.
        if (depth != -1)
        {
            uiPanel.depth = depth + 1;
            uiScrollView.GetComponent<UIPanel>().depth = depth + 2;
        }

        // Every Apply leaves the menu closed.
        CloseQuickMenu();
    }

    /// <summary>
    /// 리스트를 새로 갱신합니다.
    /// </summary>
    public void ApplyList()
    {
        for (int i = 0; i < lstItem.Count; i++)
        {
            // Only top-level items are held here; each Refresh also collapses its own sub items.
            lstItem[i].Refresh();
        }
    }

    private void RePosition()
    {
        if (uiTable != null)
        {
            uiTable.repositionNow = true;
            uiTable.Reposition();
        }

        if (uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }
    }

    public void SetActiveButton(bool bActive)
    {
        UIUtil.SetActive(button_QuickMenu, bActive);
    }

    private void AddItem(CommonQuickMenuData data)
    {
        if (goPool == null || goItem == null)
        {
            return;
        }

        GameObject go = goPool.AddChild(uiTable.gameObject);

        QuickMenuItem item = go.GetComponent<QuickMenuItem>();
        if (item == null)
        {
            return;
        }

        UIDragScrollView dragScrollView = item.GetComponent<UIDragScrollView>();
        // Adds a UIDragScrollView when missing, so drags that start on an entry scroll the list.
        if(dragScrollView == null)
        {
            item.gameObject.AddComponent<UIDragScrollView>();
        }

        item.Init();
        item.Apply(data);
        // Every item reports back into this panel; see OnUpdate and MoveScene.
        item.onClickItem = MoveScene;
        item.onClickMenuSelectSound = OnClickMenuSelectSound;
        item.onClickOKSound = OnClickOKSound;
        item.onUpdate = OnUpdate;
        item.onFinished = OnFinished;

        GameObjectUtil.AttachObject(uiTable.gameObject, item.gameObject);

        // Main and Quick entries are tracked here at top level; Sub entries are not.
        if (data.type != QuickType.Sub)
        {
            lstItem.Add(item);
        }
        else
        {
            // 등록된 마지막 메인 메뉴에 추가한다.
            bool isAdd = false;

            // Scans backward: with rows Main A, Quick Q, Sub x, the scan passes Q and x joins A's
            // table.
            for (int i = lstItem.Count - 1; i >= 0; i--)
            {
                if (lstItem[i].itemType == QuickMenuItem.type.Main)
                {
                    lstItem[i].AddItem(item);
                    isAdd = true;
                    break;
                }
            }

            // When no Main precedes the Sub, it stays under the top table but is not listed, so
            // refresh and selection never reach it.
            if (!isAdd)
            {
                Debug.LogErrorFormat("{0} AddItem is Failed : {0} {1}", item.data.link_Type, item.data.link_Sub_Type);
            }
        }
    }

    public void OnClickMainMenu()
    {
        OnClickOKSound();

        MoveScene(100, 0);
    }

    public void OnClickQuickMenu()
    {
        OnClickMenuSelectSound();
        
        if (isOpen == false)
        {
            OpenQuickMenu();
        }
        else
        {
            CloseQuickMenu();
        }
    }

    private void OpenQuickMenu()
    {
        if (group_QuickMenu != null)
        {
            // The group is activated first here and hidden last in CloseQuickMenu, so refresh and
            // relayout always run while it is visible.
            group_QuickMenu.SetActive(true);

            ApplyList();
            SetSelect(null);

            RePosition();
        }

        // isOpen flips even when no group is assigned.
        isOpen = true;
    }

    private void CloseQuickMenu()
    {
        if (group_QuickMenu != null)
        {
            ApplyList();
            SetSelect(null);
            RePosition();

            group_QuickMenu.SetActive(false);
        }

        isOpen = false;
    }

    private void OnUpdate(CommonQuickMenuData data)
    {
        // Stays true until an item's tween calls OnFinished.
        isUpdate = true;

        // Broadcasting to every item expands only the entry whose data matches; null collapses all
        // of them.
        SetSelect(data);
    }

    private void OnFinished()
    {
        isUpdate = false;
    }

    private void SetSelect(CommonQuickMenuData data)
    {
        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].SetSelect(data);
        }
    }

    private void MoveScene(int link_Type, int link_Sub_Type)
    {
        AppMove.Action(link_Type, link_Sub_Type);

        // Closing after navigation also collapses every entry.
        CloseQuickMenu();
    }

    private void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    private void OnClickMenuSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    private QuickMenuItem Clone(CommonQuickMenuData data)
    {
        // Builds a Sub-typed entry the same way AddItem does, but does not add it to lstItem or to
        // any Main; the caller receives it.
        GameObject go = goPool.AddChild(uiTable.gameObject);

        QuickMenuItem item = go.GetComponent<QuickMenuItem>();
        if (item == null)
        {
            return null;
        }

        UIDragScrollView dragScrollView = item.GetComponent<UIDragScrollView>();
        if (dragScrollView == null)
        {
            item.gameObject.AddComponent<UIDragScrollView>();
        }

        item.Init();
        item.Apply(data, QuickType.Sub);
        item.onClickItem = MoveScene;
        item.onClickMenuSelectSound = OnClickMenuSelectSound;
        item.onClickOKSound = OnClickOKSound;
        item.onUpdate = OnUpdate;
        item.onFinished = OnFinished;

        // The label joins the entry's own string and string 916001 with a space.
        string labelStr = string.Format("{0} {1}", StringTBL.GetString(data.stringID), StringTBL.GetString(916001));
        item.SetLabel(labelStr);

        return item;
    }
}
