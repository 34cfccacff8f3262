/*
 * Shows the report for one scouter: a title chosen by scout kind, its remaining time as minutes
 * and seconds, and up to four scouted players in fixed list slots. Apply resets every slot before
 * filling them in order from the scouter's player list. Recruit clicks from each item are
 * forwarded to the onClickRecruit delegate.
 */
using UnityEngine;

public class ScoutPlayerBoxUI : UIBase
{
    [SerializeField]
    private UILabel label_PlayerTitle = null;

    [SerializeField]
    private UILabel label_ScoutTimeTitle = null;

    [SerializeField]
    private UILabel label_ScoutTime = null;

    [SerializeField]
    private UILabel label_ListRefreshName = null;

    [SerializeField]
    private UIGrid uiGrid = null;

    [SerializeField]
    private ScoutPlayerListItem[] uiScoutPlayerItem;


    public dgOnClickRecruit onClickRecruit { get; set; }

    public override void Init()
    {
        base.Init();
        SetDefaultUI();        
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Hides every slot and re-lays the grid, so players left over from a previous scouter never
    /// show.
    /// </summary>
    private void ClearListItem()
    {
        foreach (var item in uiScoutPlayerItem)
        {
            if (item != null)
                item.gameObject.SetActive(false);
        }
        uiGrid.Reposition();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_ScoutTimeTitle, 931008);
        UIUtil.SetLabel(label_ListRefreshName, 931016);
    }

    public void RefreshScouterPlayer(int playerIndex)
    {
        // The loop runs up to the grid's child count and reads the serialized array by the same
        // index. It stops at the first item whose player index matches.
        int count = uiGrid.transform.childCount;

        for (int i = 0; i < count; ++i)
        {
            var item = uiScoutPlayerItem[i];
            if(item == null)
                continue;

            if (item.PLAYER_INDEX == playerIndex)
            {
                item.SetComplete();
                break;
            }
        }
    }
    public void Apply(Scouter scouter)
    {
        SetTopInfo(scouter);

        ClearListItem();

        int i = 0;
        foreach (var data in scouter.lstPlayerData)
        {
            AddItem(data, i);
            ++i;
        }

        uiGrid.Reposition();
    }    

    private void AddItem(ScouterPlayer data, int index)
    {
        // Only slots 0 to 3 are filled, so any player beyond the fourth in lstPlayerData is not
        // shown.
        if (0 > index || index > 3)
            return;

        var item = uiScoutPlayerItem[index];
        if (item != null)
        {
            item.gameObject.SetActive(true);
            item.Apply(data);
            // The handler is reassigned on every Apply, which replaces any earlier handler on that
            // item.
            item.onClickRecruit = OnClickRecruit;
        }
    }

    private void SetTopInfo(Scouter scouter)
    {
        SetTitle(scouter.btScoutKind);
        SetScouterTime_Player(scouter.nExpireSecond);
    }

    private void SetTitle(byte scoutKind)
    {
        string strTitle = string.Empty;
        // Kinds 1 to 4 have titles. Any other kind sets the label to an empty string.
        switch (scoutKind)
        {
            case 1:
                strTitle = Manage.Utility.GetString(931001);
                break;
            case 2:
                strTitle = Manage.Utility.GetString(931002);
                break;
            case 3:
                strTitle = Manage.Utility.GetString(931003);
                break;
            case 4:
                strTitle = Manage.Utility.GetString(931004);
                break;
        }
        UIUtil.SetLabel(label_PlayerTitle, strTitle);
    }

    public void SetScouterTime_Player(int nTimer)
    {
        // Integer division gives minutes and the remainder gives seconds, each padded to two
        // digits. For example, 185 becomes "03:05".
        UIUtil.SetLabel(label_ScoutTime, string.Format("{0:D2}:{1:D2}", nTimer / 60, nTimer % 60));
    }

    //////////////////////////////////////////////////////////////////////////
    // Event
    private void OnClickRecruit(byte playerIndex)
    {
        if(onClickRecruit != null)
        {
            onClickRecruit(playerIndex);
        }
    }
}
