/*
 * One selectable row in the season mission list. Apply shows the mission text with its goal filled
 * in and the number of players who achieved it. RefreshSelectMark shows or hides the row's
 * selection mark. Clicking a row that is not selected reports the mission's uID through
 * onClickSeasonMission.
 */
using UnityEngine;

public class SeasonMissionListItem : UIBase 
{
    [SerializeField]
    UILabel label_MissionDesc;  // 미션 설명
    [SerializeField]
    UILabel label_AchieveCount; // 미션 달성한 선수 수
    [SerializeField]
    UISprite sprite_AchieveBG;

    [SerializeField]
    GameObject go_SelectMark;

    public dgOnUIEventArg1 onClickSeasonMission;

    Season.MissionInfo currMissionInfo;

    /// <summary>
    /// 시즌 미션 UID
    /// </summary>
    public int SEASON_MISSON_UID { get { return currMissionInfo.uID; } }

    /// <summary>
    /// Mirrors the select mark, so clicking the row that is already selected only plays the sound.
    /// </summary>
    bool isSelected = false;

    /// <summary>
    /// 시즌 미션 정보를 적용
    /// </summary>
    /// <param name="info"></param>
    public void Apply(Season.MissionInfo info)
    {
        currMissionInfo = info;

        // The mission's string ID is used as a format string, with the goals value inserted into
        // the localized text.
        SetMissionDesc(info.data.stringID, info.data.goals);
        SetAchievePlayerCount(info.players.Count);
    }

    private void SetMissionDesc(int missionStringID, int goal)
    {
        UIUtil.SetLabel(label_MissionDesc, Manage.Utility.GetStringFormat(missionStringID, goal));
    }

    private void SetAchievePlayerCount(int count)
    {
        // A count of zero shows an empty label rather than "0". Any positive count also turns the
        // background green (21, 180, 0) instead of Color_09.
        UIUtil.SetLabel(label_AchieveCount, count != 0 ? count.ToString() : string.Empty, null);        
        UIUtil.SetColor(sprite_AchieveBG, count > 0 ? new UIColor(21, 180, 0) : CustomColor.Color_09);
    }

    public void RefreshSelectMark(bool isSelected)
    {
        this.isSelected = isSelected;
        UIUtil.SetActive(go_SelectMark, isSelected);
    }

    public void OnClickSelectMission()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // The sound plays even when the row is already selected; the callback fires only when the
        // selection would change.
        if (isSelected) return;

        if (onClickSeasonMission != null)
            onClickSeasonMission(currMissionInfo.uID);
    }
}
