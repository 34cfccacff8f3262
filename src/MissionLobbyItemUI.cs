/*
 * Drives one tile of the mission lobby, showing the section that Apply chooses. Each tile has a
 * title, a description line, and, for the mission, achievement and collection sections, a progress
 * bar with a percentage. For the hall-of-fame section, Update rewrites the description every frame
 * with the time left until the weekly rank expires. Press and release swap the background sprite
 * and label colours, and each click handler reports its section's sub-scene type through
 * onClickAction.
 */
using System;
using UnityEngine;

public class MissionLobbyItemUI : UIBase {
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UISprite sprite_Background;
    [SerializeField] private UILabel label_DescTitle;
    [SerializeField] private UILabel label_Desc;

    [SerializeField] private GameObject goProgressGroup;
    [SerializeField] private UIProgressBar uiProgressInfo;
    [SerializeField] private UILabel label_ProgressRate;
    [SerializeField] private UILabel label_Precent;
    [SerializeField] private GameObject go_EventGroup;
    [SerializeField] private NoticeMarkUI ui_NoticeMark;

    public Action<MissionSubScene.Type> onClickAction;

    /// <summary>
    /// Starts as Max, so Update does nothing until Apply has set a real section.
    /// </summary>
    private MissionLobbySelectUI.BTN btnType = MissionLobbySelectUI.BTN.Max;

    public override void Init() {
    }
    
    void Update() {
        if (btnType == MissionLobbySelectUI.BTN.HallofFame) {
            // The countdown overwrites the empty description set by SetHallofFame, and it stops
            // updating once the remaining time is negative.
            if (Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.remainTime.TotalSeconds >= 0)
                UpdateHallofFameExpireTime(Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.remainTime);
        }
    }

    public void Apply(MissionLobbySelectUI.BTN type, int achieveCount) {
        btnType = type;
        // A type without a case leaves the tile unchanged apart from btnType.
        switch (type) {
            case MissionLobbySelectUI.BTN.Mission:
                SetMission(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.Achievement:
                SetAchievement(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.Collection:
                SetCollection(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.HallofFame:
                SetHallofFame(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.ClubMission:
                SetClubMission(achieveCount);
                break;
        }
    }

    /// <summary>
    /// 미션
    /// </summary>
    private void SetMission(int achieveCount) {
        SetTitle(901040);

        int totalCount = Singleton<MissionDailyManager>.Inst.m_missionDailyList.Count;
        // The percentage truncates toward zero: 7 of 9 gives 77.77, shown as "77%(7/9)".
        int achievePer = (int)(((float)achieveCount / totalCount) * 100);

        SetDescInfo(901044, String.Format("{0}%({1}/{2})", achievePer, achieveCount, totalCount));
        SetProgressInfo(achievePer, true);
        SetEvnetInfo(false);
    }
    /// <summary>
    /// 업적
    /// </summary>
    private void SetAchievement(int achieveCount) {
        SetTitle(901041);

        int totalCount = Singleton<AchievementManager>.Inst.TotalCount;
        int achievePer = (int)(((float)achieveCount / totalCount) * 100);

        SetDescInfo(901044, String.Format("{0}%({1}/{2})", achievePer, achieveCount, totalCount));
        SetProgressInfo(achievePer, true);
        SetEvnetInfo(false);
    }
    /// <summary>
    /// 수집
    /// </summary>
    private void SetCollection(int achieveCount) {
        SetTitle(901042);

        // The total is the number of collection IDs in the table, not a count kept by a manager.
        int totalCount = CollectionTBL.GetCollectionIDList().Count;
        int achievePer = (int)(((float)achieveCount / totalCount) * 100);

        SetDescInfo(901044, String.Format("{0}%({1}/{2})", achievePer, achieveCount, totalCount));
        SetProgressInfo(achievePer, true);
        SetEvnetInfo(false);
    }
    /// <summary>
    /// 명예의 전당
    /// </summary>
    private void SetHallofFame(int achieveCount) {
        SetTitle(901043);

        // The description starts empty here; Update then fills it with the countdown.
        SetDescInfo(901045, string.Empty);
        SetProgressInfo(0, false);
        SetEvnetInfo(false);
    }
    /// <summary>
    /// 클럽미션 추가
    /// </summary>
    private void SetClubMission(int achieveCount) {
        // The description, progress and event parts keep whatever state they already had.
        SetTitle(970104);
        // 다른 항목 셋팅 없음.
    }
    
    private void UpdateHallofFameExpireTime(TimeSpan dt) {
        UIUtil.SetLabel(label_Desc, GetExpireTime(dt));
    }

    /// <summary>
    /// 제목 표시
    /// </summary>
    /// <param name="stringID"></param>
    private void SetTitle(int stringID) {
        UIUtil.SetLabel(label_Title, stringID);
    }

    /// <summary>
    /// 업무별할당된 현황정보 표시
    /// </summary>
    private void SetDescInfo(int descTitleID, string desc) {
        UIUtil.SetLabel(label_DescTitle, descTitleID);
        UIUtil.SetLabel(label_Desc, desc);
    }

    /// <summary>
    /// 진행상황 표시 라벨 Row
    /// </summary>
    private void SetProgressInfo(int achievePer, bool isActive) {
        UIUtil.SetActive(goProgressGroup, isActive);
        if (isActive) {
            // The bar takes a fraction from 0 to 1, so 77 becomes 0.77.
            UIUtil.SetLabel(label_ProgressRate, achievePer);
            UIUtil.SetLabel(label_Precent, "%");
            UIUtil.SetProgressBar(uiProgressInfo, achievePer / 100.0f);
        }
    }

    /// <summary>
    /// 이벤트 표시
    /// </summary>
    private void SetEvnetInfo(bool isActive) {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    private string GetExpireTime(TimeSpan dt) {
        string str = string.Empty;
        // Shows only the largest non-zero unit: 2 days 5 hours gives the day format with 2, and 3
        // hours 40 minutes gives the hour format with 3. Under a minute, the text is just "1".
        if (0 < dt.Days)  str = Manage.Utility.GetStringFormat(901019, dt.Days);
        else if (0 < dt.Hours) str = Manage.Utility.GetStringFormat(901020, dt.Hours);
        else if (0 < dt.Minutes) str = Manage.Utility.GetStringFormat(901021, dt.Minutes);
        else str = "1";

        return str;
    }
    /// <summary>
    /// Pressed uses PATTERN_003 and released uses PATTERN_002; each label colour is set only if
    /// that label is assigned.
    /// </summary>
    private void RefreshUIByMouseClickEvent(bool isPress) {
        UIUtil.SetSprite(sprite_Background, string.Format("PATTERN_00{0}", isPress ? 3 : 2));
        if (label_Title != null) label_Title.color = isPress ? CustomColor.Color_07 : CustomColor.Color_08;
        if (label_DescTitle != null) label_DescTitle.color = isPress ? CustomColor.Color_07 : CustomColor.Color_10;
        if (label_Desc != null) label_Desc.color = isPress ? CustomColor.Color_07 : CustomColor.Color_19;
    }

    #region UILabel Events -------------------------------------------------------------------------
    public void OnPress() {
        RefreshUIByMouseClickEvent(true);
    }
    public void OnRelease() {
        RefreshUIByMouseClickEvent(false);
    }
    #endregion UILabel Events ----------------------------------------------------------------------

    public void OnMission() {
        // These four handlers call onClickAction without a null check, so it must be assigned
        // before any click; only OnClubMission checks for null.
        onClickAction(MissionSubScene.Type.Mission);
    }

    public void OnAchievement() {
        onClickAction(MissionSubScene.Type.Achievement);
    }

    public void OnCollection() {
        onClickAction(MissionSubScene.Type.Collection);
    }

    public void OnHallofFame() {
        onClickAction(MissionSubScene.Type.HallofFame);
    }

    public void OnClubMission() {
        if (onClickAction != null) onClickAction(MissionSubScene.Type.ClubMission);
    }
}
