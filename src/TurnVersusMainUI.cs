/*
 * Drives the main turn-versus screen: the season header, the match or history list with a turn
 * filter, and the player's grade with point progress. It also shows the weekly sub-scores, the
 * grade rewards, a two-page pager and the roster label. Init prepares the item slots, the list
 * pool and the pager hook, and sets the filter to All. Apply then redraws every section from
 * TurnVersusManager and the point tables. User actions go out through the public Action fields,
 * which TurnVersusMain assigns before Apply; the filter, the toggles and the pager redraw only the
 * part they change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Manage;
using Utility = Manage.Utility;
using Unit;
using UnityEngine;
using UnitEnum;

public class TurnVersusMainUI : UIBase
{
    /// <summary>
    /// OnLineupChange and OnMatch are called without a null check, so the owner must set them
    /// before those buttons are used. OnPlay, OnInfo and OnPush are copied into the list items when
    /// the list is built.
    /// </summary>
    public System.Action<int> OnRoasterChange;
    public System.Action OnLineupChange;
    public System.Action<TurnVersus.MatchInfo> OnPlay;
    public System.Action<TurnVersus.MatchInfo> OnInfo;
    public System.Action<TurnVersus.MatchInfo> OnPush;
    public System.Action OnMatch;

    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private UIToggle[] toggle_match;

    //--------------------상단 정보 ---------------------//
    [SerializeField] private RosterSelectBoxUI uiRosterSelectBox;
    [SerializeField] private ComboSelectBoxUI uiComboBox;
    [SerializeField] private UIButton button_SelectType;
    [SerializeField] private UILabel label_remainTime;
    [SerializeField] private UILabel label_weekly;

    //--------------------리스트 정보 ---------------------//
    [SerializeField] private ScrollViewUI uiScrollView_List;

    //--------------------유저 정보 ---------------------//
    [SerializeField] private UILabel label_curpoint;
    [SerializeField] private UILabel label_maxpoint;
    [SerializeField] private UILabel label_grade;
    [SerializeField] private UISprite sprite_grade;
    [SerializeField] private UISprite sprite_grade2;

    //--------------------유저 추가 정보 ---------------------//
    [SerializeField] private UILabel[] label_SubSectionTitle;
    [SerializeField] private UILabel[] label_SubSectionValue;

    [SerializeField] private Unit.ItemUnitUX[] uxItemUnits;
    [SerializeField] private UISlider slier_Point;

    //--------------------페이지 기능---------------------//
    [SerializeField] private ScrollViewUI uiScrollView_Page;
    [SerializeField] private UISprite sprite_PageIcon1;
    [SerializeField] private UISprite sprite_PageIcon2;
    //--------------------로스터 정보 ---------------------//
    [SerializeField] private UILabel label_roaster;
    
    /// <summary>
    /// Values are cast to byte for the combo box and cast back in OnFilterSelect, so the numbers
    /// themselves carry the choice.
    /// </summary>
    public enum TurnVersusFilterType
    {
        All = 1,
        UserTurn = 2,
        OtherTurn = 3,
    }
    /// <summary>
    /// Holds the current filter. UpdateList reads it on every rebuild, and only SetSelectItemType
    /// sets it.
    /// </summary>
    private TurnVersusFilterType currFilterType;

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(this.stringUIs, 0, 915001);
        Unit.StringUIs.SetLabel(this.stringUIs, 1, 915002);
        Unit.StringUIs.SetLabel(this.stringUIs, 2, 933048);
        Unit.StringUIs.SetLabel(this.stringUIs, 3, 915064);
        Unit.StringUIs.SetLabel(this.stringUIs, 4, 915009);
        Unit.StringUIs.SetLabel(this.stringUIs, 5, 915010);
        Unit.StringUIs.SetLabel(this.stringUIs, 6, 915011);
        Unit.StringUIs.SetLabel(this.stringUIs, 7, 915065);

        for (int n = 0; n < uxItemUnits.Length; ++n)
        {
            uxItemUnits[n].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
            uxItemUnits[n].goItemRoot.SetActive(false);
        }

        // The list's item pool is created here once, before any UpdateList adds items to this
        // scroll view.
        uiScrollView_List.MakeGameObjectPool(10, 5);
        // Whenever the pager centers a page, OnCenteredPage recolours the page icons to match.
        uiScrollView_Page.grid.GetComponent<UICenterOnChild>().onCenter = OnCenteredPage;
        // The filter starts as All on every Init, so no match is hidden on the first list build.
        SetSelectItemType(TurnVersusFilterType.All);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public override bool Shuts()
    {
        // Closing this screen goes back to the previous scene instead of just hiding the UI.
        AppScene.Back();
        AppSound.PlayUISound(UIEffectSound.Cancel);
        return true;
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public override void Clear()
    {
        base.Clear();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void Start()
    {

    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void Apply()
    {
        // Each call redraws one section from current manager data, and the match list is rebuilt
        // from scratch each time.
        SetBaseInfoGroup();
        SetMatchList();
        SetMatchInfoGroup();
        SetRoaster();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void SetRoaster()
    {
        string roster = string.Empty;

        // Roster 1 shows as A; every other value shows as B.
        if (Singleton<TurnVersusManager>.Inst.playRoster == 1)
            roster = "A";
        else
            roster = "B";

        UIUtil.SetLabel(label_roaster, Utility.GetStringFormat(912017, roster));
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    /// <summary>
    /// 기본 정보
    /// </summary>
    void SetBaseInfoGroup()
    {
        SetRemainTime();
        UIUtil.SetLabel(label_weekly, Utility.GetStringFormat(915030, Singleton<TurnVersusManager>.Inst.weeklyNo));
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetRemainTime()
    {
        TimeSpan ts = Singleton<TurnVersusManager>.Inst.remainTime;

        // Only the two largest units are shown. 1 day 5 h 30 m passes (1, 5) to the day format, 3
        // h 10 m passes (3, 10), 45 m passes 45, and anything under a minute shows 0.
        if (ts.Days >= 1)
        {
            UIUtil.SetLabel(label_remainTime, string.Format(Utility.GetString(929006), ts.Days, ts.Hours));
        }
        else if (ts.Hours >= 1)
        {
            UIUtil.SetLabel(label_remainTime, string.Format(Utility.GetString(929007), ts.Hours, ts.Minutes));
        }
        else
        {
            UIUtil.SetLabel(label_remainTime, string.Format(Utility.GetString(929008), ts.Minutes));
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    /// <summary>
    /// 리스트 정보
    /// </summary>
    void SetMatchList()
    {
        // The first match toggle chooses between the playable match list and the history list;
        // bPlay tells each item which of the two it belongs to.
        if (toggle_match[0].value) UpdateList(Singleton<TurnVersusManager>.Inst.matchList, true);
        else UpdateList(Singleton<TurnVersusManager>.Inst.historyList, false);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void UpdateList(List<TurnVersus.MatchInfo> list, bool bPlay)
    {
        // Items from the previous build are removed first, so calling this again does not
        // duplicate rows.
        uiScrollView_List.RemoveAll();

        for (int n = 0; n < list.Count; ++n)
        {
            // UserTurn keeps only matches where isMyTurn is true, OtherTurn keeps only those where
            // it is false, and All keeps every match.
            if (currFilterType == TurnVersusFilterType.UserTurn && list[n].isMyTurn == false) continue;
            else if (currFilterType == TurnVersusFilterType.OtherTurn && list[n].isMyTurn == true) continue;

            TurnVersusMatchItemUI item = uiScrollView_List.AddItem<TurnVersusMatchItemUI>();
            if (item != null)
            {
                item.Apply(list[n], bPlay);
                item.OnPlay = OnPlay;
                item.OnInfo = OnInfo;
                item.OnPush = OnPush;
                // The name joins 0 for the user's turn (1 otherwise), 256 minus the inning, and
                // the list index. For example, a user-turn match in inning 3 at index 4 becomes
                // 0_253_TurnVersusMatchItemUI_4.
                item.gameObject.name = string.Format("{0}_{1}_TurnVersusMatchItemUI_{2}", list[n].isMyTurn ? 0 : 1, 256 - list[n].inning, n);
            }
        }

        // The position is reset and the grid laid out again only after all items have been added.
        uiScrollView_List.ResetPosition();
        uiScrollView_List.Reposition();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    /// <summary>
    /// 유저 정보
    /// </summary>
    void SetMatchInfoGroup()
    {
        SetUserMatchInfo();
        SetSubSectionInfo();
        SetUserRewardInfo();
        SetPageIcon(0);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetUserMatchInfo()
    {
        TurnVersusActivePointGrade data = TurnVersusActivePointGradeTBL.GetDataByPoint(Singleton<TurnVersusManager>.Inst.gradePoint);
        // With no grade row for the point, the whole user section keeps its previous contents.
        if (data == null) return;

        if (!Utility.SetGradeEmblemAtlas(sprite_grade, data.MainGradeIcon, UnitEnum.IconSize.IconSize_128))
            UIUtil.SetActive(sprite_grade, false);

        sprite_grade2.spriteName = data.SubGradeIcon;
        UIUtil.SetLabel(label_grade, data.GradeName);

        UIUtil.SetLabel(label_maxpoint, string.Format("/ {0}",data.GradeMax));
        UIUtil.SetLabel(label_curpoint, Singleton<TurnVersusManager>.Inst.gradePoint);
        // Progress inside the current grade. The float cast makes this a fractional division, so
        // point 150 in a grade running from 100 to 200 gives 0.5.
        slier_Point.value = (float)(Singleton<TurnVersusManager>.Inst.gradePoint - data.GradeMin) / (data.GradeMax - data.GradeMin);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetSubSectionInfo()
    {
        List<TurnVersusActivePoint> dataList = TurnVersusActivePointTBL.GetDataList();
        for (int n = 0; n < label_SubSectionTitle.Length; ++n)
        {
            // Rows come from the point table in order, and labels past its end show a dash.
            // weeklyRecord needs an entry for each table row shown, and label_SubSectionValue must
            // be as long as label_SubSectionTitle.
            if ( n < dataList.Count )
            {
                // Each value is a weekly count times the row's ActivePoint, so 3 records with
                // ActivePoint 10 show 30.
                string value = (Singleton<TurnVersusManager>.Inst.weeklyInfo.weeklyRecord[n] * dataList[n].ActivePoint).ToString(); 
                UIUtil.SetLabel(label_SubSectionValue[n], value);
                UIUtil.SetLabel(label_SubSectionTitle[n], TurnVersusActivePointTBL.GetTypeString(dataList[n].type));
            }
            else
            {
                UIUtil.SetLabel(label_SubSectionValue[n], "-");
                UIUtil.SetLabel(label_SubSectionTitle[n], "-");
            }
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetUserRewardInfo()
    {
        // 보상 아이템 정보 요청 //
        TurnVersusActivePointGrade data = TurnVersusActivePointGradeTBL.GetDataByPoint(Singleton<TurnVersusManager>.Inst.gradePoint);

        // 골드 설정
        int ItemID = Manage.App.Utility.GetDefaultGoldItemID();
        // Slot 0 always holds gold, and reward item n goes to slot n + 1, so uxItemUnits needs one
        // more slot than RewardItem has entries.
        uxItemUnits[0].Apply(new ItemUnit(ItemID, data.RewardGold), true, false);

        for (int n = 0; n < data.RewardItem.Length; ++n)
        {
            // Ids of zero or below are skipped, and their slots keep what they showed before,
            // which is hidden after Init.
            if (0 < data.RewardItem[n])
            {
                ItemUnit unit = new ItemUnit(data.RewardItem[n], data.RewardItemValue[n]);
                uxItemUnits[n + 1].Apply(unit, true, false);
            }
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetRosterSelectBox(bool bActive)
    {
        if (uiRosterSelectBox != null)
        {
            // The box is initialised again on every open and handed the current roster, so it
            // reflects the manager each time.
            uiRosterSelectBox.Init();
            uiRosterSelectBox.Apply(Singleton<TurnVersusManager>.Inst.playRoster);
            uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
            uiRosterSelectBox.SetActive(bActive);
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetSelectItemType(TurnVersusFilterType type)
    {
        currFilterType = type;

        int textID = 0;

        switch (type)
        {
            case TurnVersusFilterType.All:
                textID = 915061;
                break;
            case TurnVersusFilterType.UserTurn:
                textID = 915003;
                break;
            case TurnVersusFilterType.OtherTurn:
                textID = 915004;
                break;
        }
        // A type outside the enum leaves textID at 0.
        UIUtil.SetButton(button_SelectType, true, textID);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetItemFilterComboBox(bool bActive, TurnVersusFilterType type)
    {
        if (uiComboBox != null)
        {
            // The combo box is given the current filter before it is shown, and its selection
            // comes back through OnFilterSelect.
            uiComboBox.Apply((byte)type);
            uiComboBox.SetActive(bActive);
            uiComboBox.SetPanelDepth(10);
            uiComboBox.onSelectCombo = OnFilterSelect;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    void SetPageIcon(int index)
    {
        // Page 0 lights the first icon and dims the second, and page 1 does the reverse; any other
        // index dims both.
        UIUtil.SetColor(sprite_PageIcon1, index == 0 ? CustomColor.Color_21 : CustomColor.Color_08);
        UIUtil.SetColor(sprite_PageIcon2, index == 1 ? CustomColor.Color_21 : CustomColor.Color_08);
    }
    #region OnToggle
    public void OnToggle_Match()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The toggles rebuild only the list; the filter and the other sections stay as they are.
        UpdateList(Singleton<TurnVersusManager>.Inst.matchList, true);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnToggle_History()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        UpdateList(Singleton<TurnVersusManager>.Inst.historyList, false);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    #endregion
    public void OnClick_Match()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMatch();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClick_GradeInfo()
    {
        // Opens the grade popup, which reads the same grade point as this screen.
        AppSound.PlayUISound(UIEffectSound.Ok);
        TurnVersusGradeInfoBoxUI.Open();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClick_LineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // A null box means it did not open, so no lineup callback is set.
        VersusLineupViewBoxUI lineupViewBoxUI = VersusLineupViewBoxUI.Open(LineupView.ContentsType.TurnVersus, Singleton<TurnVersusManager>.Inst.playRoster);
        if ( null != lineupViewBoxUI )
        {
            lineupViewBoxUI.onChangeLineup = OnClick_ChangeLineup;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClick_ChangeLineup()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Reached both from the lineup view box and directly; TurnVersusMain answers with a
        // confirmation before it loads the team screen.
        OnLineupChange();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClick_RosterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (uiRosterSelectBox != null)
        {
            SetRosterSelectBox(true);
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClick_SelectRoster(int roster)
    {
        if (uiRosterSelectBox != null)
        {
            uiRosterSelectBox.SetActive(false);
        }

        // Choosing the roster already in use only closes the box.
        if (Singleton<TurnVersusManager>.Inst.playRoster == roster) return;

        if (OnRoasterChange != null)
        {
            // In TurnVersusMain, OnRoasterChange only opens a confirmation, so SetRoaster here
            // still shows the current roster. The confirmation's handler redraws the label after
            // the roster really changes.
            OnRoasterChange(roster);
            SetRoaster();
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClickComboBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetItemFilterComboBox(true, currFilterType);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnFilterSelect(byte type)
    {
        if (uiComboBox != null)
        {
            uiComboBox.SetActive(false);
        }

        // Reselecting the current filter only closes the combo box; a new filter is stored and the
        // shown list is rebuilt.
        if (currFilterType == (TurnVersusFilterType)type) return;

        SetSelectItemType((TurnVersusFilterType)type);
        SetMatchList();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnClick_PageIcon()
    {
        int index = 0;
        // The first page that is not centered gets centered next and its index is shown. With two
        // pages this alternates between them, and with no pages the index stays 0.
        for (int n = 0; n < uiScrollView_Page.grid.transform.childCount; ++n)
        {
            UnityEngine.GameObject go = uiScrollView_Page.grid.GetChild(n).gameObject;

            if (go == uiScrollView_Page.scrollView.centerOnChild.centeredObject) continue;

            index = n;
            uiScrollView_Page.scrollView.centerOnChild.CenterOn(go.transform);
            break;
        }
        SetPageIcon(index);
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------//
    public void OnCenteredPage(GameObject goCenter)
    {
        int index = 0;
        for (int n = 0; n < uiScrollView_Page.grid.transform.childCount; ++n)
        {
            UnityEngine.GameObject go = uiScrollView_Page.grid.GetChild(n).gameObject;

            // If goCenter is not one of the pages, the index stays 0 and the first icon is lit.
            if (go == goCenter)
            {
                index = n;
                break;
            }
        }

        SetPageIcon(index);
    }
}
