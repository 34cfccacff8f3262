/*
 * Base panel for season player record lists. It pools the list items and owns the column titles,
 * the sort tags and the toggle between current and next records. Filling the list is left to
 * subclasses through RefreshRecordTitle and RefreshRecordList. Clicking a sort tag, the team title
 * or the next-record toggle updates the shared state fields and then asks the subclass to rebuild.
 * Subclasses use ClearRecords, ApplyRecord and RefreshUI to repopulate the grid from pooled items.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonPlayerRecordListGroupUI : UIBase 
{
    /// <summary>
    /// Used as indexes into label_Title.
    /// </summary>
    public enum TitleType
    {
        Rank = 0, Team, Name, Enchant, Pos, Max,
    }

    /// <summary>
    /// Chooses which team the Team column title names; OnClickTeamTitle flips it.
    /// </summary>
    protected bool isUserTeam;

    /// <summary>
    /// True while the next-record view is selected; SetNextRecord mirrors it into uiNextToggle.
    /// </summary>
    protected bool isNextRecord;

    [SerializeField]
    UILabel[] label_Title = new UILabel[5];

    [SerializeField]
    UIToggle uiNextToggle;
    [SerializeField]
    UILabel uiDescLabel;

    /// <summary>
    /// Each tag carries the record type it sorts by, and ApplyRecord copies these types into every
    /// list item by slot index.
    /// </summary>
    [SerializeField]
    Unit.SortRecordTagUI[] uiSortTag = new Unit.SortRecordTagUI[8];

    [SerializeField]
    UIScrollView svList;
    [SerializeField]
    UIGrid grid;

    protected GameObjectPool goPool;

    /// <summary>
    /// The current sort column and direction; clicking the same column again flips sortLesser.
    /// </summary>
    protected UnitEnum.PlayerRecord sortType;
    protected bool sortLesser;

    public override void Init()
    {
        base.Init();

        // The list items come from this pool, built from the SeasonPlayerRecordListItem resource;
        // ClearRecords and ApplyRecord both go through it.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Season/SeasonPlayerRecordListItem")), 16, 8);

        // Starts on the opponent title and the current-record view, and neither call rebuilds the
        // list.
        SetTeamTitle(false);
        SetNextRecord(false);

        foreach (Unit.SortRecordTagUI ui in uiSortTag)
        {
            // Null slots in the tag array are skipped here.
            if (null != ui)
            {
                ui.Init();
                ui.onClickSortTag = OnClickSortTag;
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }


    protected void SetTitle(int nameStringID)
    {
        // The Team column is left out because SetTeamTitle writes it separately, with its own
        // color.
        UIUtil.SetLabel(label_Title[(int)TitleType.Rank], 900151);  // 순위
        UIUtil.SetLabel(label_Title[(int)TitleType.Name], nameStringID);  // 이름
        UIUtil.SetLabel(label_Title[(int)TitleType.Enchant], 929208);  // 강화
        UIUtil.SetLabel(label_Title[(int)TitleType.Pos], 929209);  // 포지션
    }

    #region EventHandler
    public void OnClickTeamTitle()
    {
        AppSound.PlayUISound(UIEffectSound.Max);

        // Flips the team and rebuilds the list; the column titles are not refreshed.
        SetTeamTitle(!isUserTeam);
        RefreshRecordList();
    }

    public void SetTeamTitle(bool bUserTeam)
    {
        isUserTeam = bUserTeam;
        if (isUserTeam)
            UIUtil.SetLabel(label_Title[(int)TitleType.Team], 911087, CustomColor.Color_10);  // 내팀
        else
            UIUtil.SetLabel(label_Title[(int)TitleType.Team], 911086, CustomColor.Color_12);  // 상대팀
    }

    public void OnClickSortTag(UnitEnum.PlayerRecord type, Unit.SortRecordTagUI uiTag)
    {
        // Example: the first click on a new column sets sortLesser to false, a second click on it
        // sets true, and a third sets false again.
        if (sortType == type)
            sortLesser = !sortLesser;
        else
        {
            sortType = type;
            sortLesser = false;
        }

        SortList(sortType, sortLesser);
    }

    protected void SortList(UnitEnum.PlayerRecord type, bool bSortLesser)
    {
        // Highlights only the tag whose recType matches and resets the others, then has the
        // subclass rebuild the list.
        foreach (Unit.SortRecordTagUI tag in uiSortTag)
        {
            if (tag.recType == type)
                tag.Apply(true, sortLesser);
            else
                tag.Apply(false, false);
        }

        RefreshRecordList();
    }

    protected void SetSortTag(int index, UnitEnum.PlayerRecord type, string strName)
    {
        // Sets a tag's record type and caption in the unselected state; a null slot is skipped.
        if (uiSortTag[index] != null)
            uiSortTag[index].Apply(type, strName, false, false);
    }

    public void OnClickNextRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        SetNextRecord(!isNextRecord);
        // Unlike the team toggle, this also refreshes the column titles before the list.
        RefreshRecordTitle();
        RefreshRecordList();
    }

    protected void SetNextRecord(bool bNextRecord)
    {
        isNextRecord = bNextRecord;

        if (uiNextToggle != null)
            uiNextToggle.value = isNextRecord;

        int strBtnID = 911078;
        Color col_Right = new Color();
        Color col_Left = new Color();
        // The next-record view uses caption 911088 with Sprite_Right black and Sprite_Left white;
        // the current view uses 911078 with the two colors swapped.
        if (isNextRecord)
        {
            strBtnID = 911088;
            col_Right = Color.black;
            col_Left = Color.white;
        }
        else
        {
            strBtnID = 911078;
            col_Right = Color.white;
            col_Left = Color.black;
        }
        UIUtil.SetToggle(uiNextToggle, true, Manage.Utility.GetString(strBtnID));

        // The two side sprites are looked up by name under the toggle on every call, and a missing
        // one is simply not recolored.
        UISprite sp_Right = GameObjectUtil.FindChildComponentByName<UISprite>(uiNextToggle.transform, "Sprite_Right");
        if (sp_Right != null)
            UIUtil.SetColor(sp_Right, col_Right);
        UISprite sp_Left = GameObjectUtil.FindChildComponentByName<UISprite>(uiNextToggle.transform, "Sprite_Left");
        if (sp_Left != null)
            UIUtil.SetColor(sp_Left, col_Left);
    }
    #endregion

    #region Utility

    protected void SetDescLabel(string strDesc)
    {
        UIUtil.SetLabel(uiDescLabel, strDesc);
    }
    protected void SetDescLabel(int stringID)
    {
        UIUtil.SetLabel(uiDescLabel, stringID);
    }

    protected void ClearRecords()
    {
        // The grid is repositioned only when Remove returns true.
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }

    protected void ApplyRecord(int index, IRecord record, bool isPitcher, bool isUserTeamPlayer)
    {
        GameObject go = goPool.AddChild(grid.gameObject);
        // A null pooled object or a missing SeasonPlayerRecordListItem component silently skips
        // the row.
        if (go != null)
        {
            SeasonPlayerRecordListItem li = go.GetComponent<SeasonPlayerRecordListItem>();
            if (li != null)
            {
                // Each item gets the record type of every tag slot, so its columns line up with
                // the sort tags.
                for (int ii = 0; ii < uiSortTag.Length; ii++)
                {
                    if (uiSortTag[ii] != null)
                    {
                        li.SetRecordType(ii, uiSortTag[ii].recType);
                    }
                }

                // Names are zero-padded, so index 7 becomes Index.007 and the names compare in
                // index order.
                li.name = string.Format("Index.{0:000}", index);

                li.Apply(index, record, isPitcher, isUserTeamPlayer);
            }
        }
    }

    protected void RefreshUI()
    {
        // Turns off grid sorting so items keep their child order, resets the scroll view, and then
        // requests a reposition.
        if (grid != null)
            grid.sorting = UIGrid.Sorting.None;
        if (svList != null)
            svList.ResetPosition();

        if (grid != null)
            grid.repositionNow = true;
    }

    /// <summary>
    /// Overridden by subclasses; this hook and RefreshRecordList do nothing here.
    /// </summary>
    protected virtual void RefreshRecordTitle() { } 
    #endregion

    /// <summary>
    /// Called after every sort, team or next-record change; the subclass repopulates the grid here.
    /// </summary>
    protected virtual void RefreshRecordList() { }
}
