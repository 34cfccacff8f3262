/*
 * Popup for the weekly turn-versus settlement. It shows the grade emblems, the active point total,
 * the gold and item rewards for that grade, and a list of the week's records by category. Open
 * activates the UI and calls Apply. Init readies the reward slots hidden, and Apply looks up the
 * grade from TurnVersusManager.weeklyResult.activePoint. Slot 0 always holds gold and slots 1
 * onward hold reward items, so uxItemUnits needs at least RewardItem.Length + 1 entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurnVersusGradeResultBoxUI : UIBase
{
    #region SERIALIZED_FIELD
    [SerializeField] private UILabel[] label;

    [SerializeField] private UILabel label_point;
    [SerializeField] private UISprite sprite_grade;
    [SerializeField] private UISprite sprite_grade2;

    [SerializeField] private UIScrollView scrool;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool pool;

    [SerializeField] private BoxBaseFrameUI baseframe;

    [SerializeField] private Unit.ItemUnitUX[] uxItemUnits;
    #endregion

    #region STATIC_METHOD
    public static TurnVersusGradeResultBoxUI Open()
    {
        // May return null; Apply is called only on a non-null instance.
        var ui = MainUI.ActiveUI<TurnVersusGradeResultBoxUI>(UI.TurnVersusGradeResultBoxUI,
            new UIResc("TurnVersus/TurnVersusGradeResultBoxUI"), true, false);

        if (ui != null)
            ui.Apply();

        return ui;
    }
    #endregion

    public void Start()
    {
        // The label array must hold at least six entries, indices 0 to 5.
        UIUtil.SetLabel(label[0], 912080);
        UIUtil.SetLabel(label[1], 915031); // 주간 전적 정산 결과
        UIUtil.SetLabel(label[2], 915032); // 승수 기준
        UIUtil.SetLabel(label[3], 912076);
        UIUtil.SetLabel(label[4], 915033);
        UIUtil.SetLabel(label[5], 915034);
    }

    #region INHERITED_METHOD
    public override void Init()
    {
        base.Init();

        InitItem();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing only deactivates the popup through OnClose and reports the request as handled.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply()
    {
        TurnVersusActivePointGrade gradeData = TurnVersusActivePointGradeTBL.GetDataByPoint(
            Singleton<TurnVersusManager>.Inst.weeklyResult.activePoint);

        SetItemGold(gradeData); // 제일 앞에 둔다.
        SetItemReward(gradeData);

        // If the main emblem cannot be set, the sprite is hidden. The sub-grade icon below is
        // assigned by name with no such fallback.
        if (Manage.Utility.SetGradeEmblemAtlas(sprite_grade, gradeData.MainGradeIcon) == false)
            UIUtil.SetActive(sprite_grade, false);

        sprite_grade2.spriteName = gradeData.SubGradeIcon;

        UIUtil.SetLabel(label_point, Singleton<TurnVersusManager>.Inst.weeklyResult.activePoint);
        baseframe.SetTitleString(Manage.Utility.GetStringFormat(915030, Singleton<TurnVersusManager>.Inst.weeklyResult.weeklyNo)); // %d주차

        // The record list is built only once. When the grid already has rows from an earlier
        // Apply, the method returns here, so later calls refresh the grade and rewards but leave
        // the rows as they were.
        if (grid.transform.childCount != 0)
            return;

        List<TurnVersusActivePoint> dataList = TurnVersusActivePointTBL.GetDataList();
        for (int i = 0; i < dataList.Count; ++i)
        {
            GameObject goItem = pool.AddChild(grid.gameObject);
            TurnVersusGradeResultListItem item = goItem.GetComponent<TurnVersusGradeResultListItem>();
            // weeklyRecord is indexed in step with the table's data list, so it needs at least as
            // many entries as the table has rows.
            item.Apply(dataList[i], Singleton<TurnVersusManager>.Inst.weeklyResult.weeklyRecord[i]);
        }

        // Rows are added first, then the scroll position is reset and the grid laid out.
        scrool.ResetPosition();
        grid.Reposition();
    }
    #endregion

    #region PRIVATE_METHOD
    private void InitItem()
    {
        for (int i = 0; i < uxItemUnits.Length; ++i)
        {
            // Every slot uses the 64-size item unit resource and the shared tooltip, and its root
            // starts hidden.
            uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
            uxItemUnits[i].goItemRoot.SetActive(false);
        }
    }

    private void SetItemGold(TurnVersusActivePointGrade data)
    {
        int item_id = Manage.App.Utility.GetDefaultGoldItemID();

        ItemUnit item = new ItemUnit(item_id, data.RewardGold);
        uxItemUnits[0].Apply(item, true);
    }

    private void SetItemReward(TurnVersusActivePointGrade data)
    {
        for (int i = 0; i < data.RewardItem.Length; ++i)
        {
            // Ids of 0 or less are skipped and leave their slot untouched. Item i goes to slot i +
            // 1, after gold: RewardItem {0, 5001} fills only slot 2.
            if (0 < data.RewardItem[i])
            {
                ItemUnit item = new ItemUnit(data.RewardItem[i], data.RewardItemValue[i]);
                uxItemUnits[i + 1].Apply(item, true);
            }
        }
    }
    #endregion

    #region INPUT_HANDLER
    public void OnClose()
    {
        SetActive(false);
    }
    #endregion
}
