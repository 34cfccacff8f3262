/*
 * Builds the list of scouters that can be sent, one pooled item per row of the send table, and
 * keeps each item's timers and costs current. ApplyDefault rebuilds the list from the table, and
 * Refresh then overlays each live scouter onto the item with the same scout kind. The countdown
 * setters find items by scout kind in the same way. When a free event's time runs out, this box
 * also writes the ended event back to ScoutManager.
 */
using UnityEngine;

public class ScoutSendBoxUI : UIBase
{
    public dgOnClickScouter onClickScout;

    [SerializeField]
    private UILabel label_Desc = null;

    [SerializeField]
    private UIScrollView uiScrollView = null;

    [SerializeField]
    private UIGrid uiGrid = null;

    [SerializeField]
    private UIBase prefab_ListItem = null;
    private GameObjectPool pool_ListItem;

    private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        // The pool is created only once, so repeated Init calls reuse the same pool of list items.
        if (pool_ListItem == null)
        {
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 4, 1);
        }

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        // The grid is re-laid only when the pool reports that it removed something.
        if (pool_ListItem.Remove(uiGrid.gameObject))
        {
            uiGrid.Reposition();
        }
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Desc, 931010);
    }

    public void ApplyDefault()
    {
        ClearListItem();

        var lst = ManageScoutSendTBL.GetDataList();
        for (int i = 0; i < lst.Count; i++)
        {
            var data = lst[i];
            if (data == null)
                continue;

            // Items come from the pool as children of the grid. Rows that are null, and items
            // without a ScouterListItem, are skipped.
            var itemObj = pool_ListItem.AddChild(uiGrid.gameObject);
            if (itemObj != null)
            {
                var scouterListItem = itemObj.GetComponent<ScouterListItem>();
                if (scouterListItem != null)
                {
                    scouterListItem.ApplyDefault(data);
                    scouterListItem.onClickScout = OnClickScout;
                    // The kind is padded to two digits, so kind 3 becomes "Scouter_03".
                    itemObj.name = string.Format("Scouter_{0}", data.nScoutKind.ToString("00"));
                }
            }
        }

        RefreshUI();
    }

    public void Refresh()
    {
        foreach (var info in scoutMgr.lstScouter)
        {
            if (info != null)
            {
                RefreshItem(info);
            }
        }
    }

    private void RefreshItem(Scouter info)
    {
        // Only the first item with a matching kind is updated. A scouter with no matching item
        // changes nothing.
        int nListCnt = uiGrid.transform.childCount;
        for(int i = 0; i < nListCnt; i++)
        {
            var listItem = uiGrid.GetChild(i).GetComponent<ScouterListItem>();
            if (listItem == null)
                continue;

            if (listItem.SCOUT_KIND == info.btScoutKind)
            {
                listItem.Apply(info);
                break;
            }
        }
    }

    private void RefreshUI()
    {
        if (uiScrollView != null)
            uiScrollView.ResetPosition();

        if (uiGrid != null)
            uiGrid.repositionNow = true;

        // Scrolling is enabled only when there are more than four items, for example five items or
        // more.
        uiScrollView.enabled = (uiGrid.transform.childCount > 4) ? true : false;
    }

    public void SetScouterTimeInfo(byte scoutKind, int nTimer)
    {
        int count = uiGrid.transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            var listItem = uiGrid.GetChild(i).GetComponent<ScouterListItem>();
            if (listItem.SCOUT_KIND == scoutKind)
            {
                listItem.SetScouterTimeInfo(nTimer);
                break;
            }
        }
    }

    public void RefrechFreeTimeInfo(byte scoutKind, int nTimer)
    {
        int count = uiGrid.transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            var listItem = uiGrid.GetChild(i).GetComponent<ScouterListItem>();
            if (listItem.SCOUT_KIND == scoutKind)
            {
                // Once the time reaches zero or below it is clamped to 0. The item's cost display
                // is reset, and a new ScoutFreeEvent(1, 0) is stored for that kind in the manager.
                if(0 >= nTimer)
                {
                    nTimer = 0;
                    listItem.SetCostInfo(true, 0);
                    scoutMgr.SetScoutFreeEvent(scoutKind, new ScoutFreeEvent(1, 0));
                }

                listItem.RefreshFreeEventTime(nTimer);
                break;
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    private void OnClickScout(byte scoutKind)
    {
        if(onClickScout != null)
        {
            onClickScout(scoutKind);
        }
    }
    //////////////////////////////////////////////////////////////////////////
}

//////////////////////////////////////////////////////////////////////////

public class ScouterCardEmblemItemUI : UIBase
{
    [SerializeField] UISprite sprite_CardEmblem = null;

    /// <summary>
    /// Sets the emblem sprite by name through the card icon helper.
    /// </summary>
    public void Apply(string emblemName)
    {
        Card.Utility.SetCardIcon(sprite_CardEmblem, emblemName);
    }
}
//////////////////////////////////////////////////////////////////////////
