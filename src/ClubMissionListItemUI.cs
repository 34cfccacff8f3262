/*
 * One row of the club mission list, filled from either daily or weekly mission data. Both Apply
 * overloads read the same fields, the weekly one from data.defaultData. They cache the mission uID
 * and a scene pair for the buttons, show progress as current/target, and enable the reward button
 * only in the Reward state. OnClickReward sends the uID and OnClickMove sends the scene pair.
 */
using System;
using UnityEngine;

public class ClubMissionListItemUI : UIBase
{
    [SerializeField]
    private UILabel label_Condition;
    [SerializeField]
    private UILabel label_Name;
    [SerializeField]
    private UILabel label_Text;

    [SerializeField]
    private UIButton button_Reward;

    /// <summary>
    /// These stay 0 until an Apply runs, so a click before that passes zeros.
    /// </summary>
    private int uID;
    private int scene;
    private int subScene;

    public Action<int> onClickReward { get; set; }
    public Action<int, int> onClickMove { get; set; }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Club.MissionDailyData daily)
    {
        // Requires daily.data to be non-null; daily.condition is the current count and
        // data.condition is the target.
        SetData(daily.uID, daily.data.scene, daily.data.subScene);
        SetCondition(daily.condition, daily.data.condition);
        SetName(daily.data.name);
        SetText(daily.data.text, daily.data.condition);
        SetButton(daily.state);
    }

    public void Apply(Club.MissionWeeklyData weekly)
    {
        SetData(weekly.uID, weekly.data.defaultData.scene, weekly.data.defaultData.subScene);
        SetCondition(weekly.condition, weekly.data.defaultData.condition);
        SetName(weekly.data.defaultData.name);
        SetText(weekly.data.defaultData.text, weekly.data.defaultData.condition);
        SetButton(weekly.state);
    }

    private void SetData(int uID, int scene, int subScene)
    {
        this.uID = uID;
        this.scene = scene;
        this.subScene = subScene;
    }

    /// <summary>
    /// For example, 3 done out of 5 shows "3/5"; the counts are not clamped, so 6 of 5 shows "6/5".
    /// </summary>
    private void SetCondition(int currCount, int maxCount)
    {
        UIUtil.SetLabel(label_Condition, string.Format("{0}/{1}", currCount, maxCount));
    }

    private void SetName(string name)
    {
        UIUtil.SetLabel(label_Name, name);
    }

    private void SetName(int stringID)
    {
        UIUtil.SetLabel(label_Name, stringID);
    }

    /// <summary>
    /// The target count is passed as the format argument of the localized text.
    /// </summary>
    private void SetText(int stringID, int condition)
    {
        UIUtil.SetLabel(label_Text, Manage.Utility.GetStringFormat(stringID, condition));
    }

    /// <summary>
    /// Any state not listed leaves the button as it was.
    /// </summary>
    private void SetButton(Club.MissionState stat)
    {
        switch (stat)
        {
            case Club.MissionState.Reward:  UIUtil.SetButton(button_Reward, true);  break;
            case Club.MissionState.Doing:   UIUtil.SetButton(button_Reward, false); break;
            case Club.MissionState.Complete:UIUtil.SetButton(button_Reward, false); break;
        }
    }

    public void OnClickReward()
    {
        if (onClickReward != null)
        {
            onClickReward(uID);
        }
    }

    public void OnClickMove()
    {
        if (onClickMove != null)
        {
            onClickMove(scene, subScene);
        }
    }
}
