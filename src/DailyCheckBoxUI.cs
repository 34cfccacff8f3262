/*
 * Attendance box view that holds three pages, their tab toggles and a remaining-time panel. A
 * toggle's index equals its DailyCheckBoxTapType value. OnClickTap records tapType and calls
 * onClickTap; the controller answers through SetPage with the data to apply. tapType also decides
 * where AdjustCheck goes and whether CloseCheck blocks closing while a check effect is playing.
 * While the box is enabled, a coroutine refreshes the remaining time once per second until the end
 * date passes.
 */
using System;
using System.Collections;
using UnityEngine;

using Manage;

public class DailyCheckBoxUI : UIBase
{
    [SerializeField]
    UIToggle[] toggleGroup = null;

    [SerializeField]
    UILabel label_DailyCheck = null;
    [SerializeField]
    UILabel label_NewDailyCheck = null;
    [SerializeField]
    UILabel label_NewDailyMission = null;

    public dgOnUIEvent onClickClose = null;
    public dgOnUIEventArg1 onClickTap = null;
    public dgOnUIEventArg1 onClickAddAtendance = null;

    [SerializeField]
    RemainTime remainTime = null;

    [SerializeField]
    DailyCheckUI dailyCheckGroup = null;
    [SerializeField]
    NewDailyCheckUI newDailyCheckGroup = null;
    [SerializeField]
    NewDailyMissionUI newDailyCheckMissionGroup = null;

    /// <summary>
    /// Reset to None by Init, OnClose and OnClickClose, so the next OnClickTap for any tab is not
    /// ignored as a repeat.
    /// </summary>
    public DailyCheckBoxTapType tapType { get; private set; }
    /// <summary>
    /// Read live. Init casts it to RemainTime.UserType, so by enum order 0, 1 and 2 map to BASIC,
    /// NEW and RETURN.
    /// </summary>
    public int userCase { get { return Singleton<UserBase>.Inst.newDailyData.userCase; } }
    public override void Init()
    {
        base.Init();

        this.tapType = DailyCheckBoxTapType.None;

        Init_TapName();
        dailyCheckGroup.Init();
        newDailyCheckGroup.Init();
        newDailyCheckMissionGroup.Init();

        remainTime.Initialize((RemainTime.UserType)userCase);
    }

    /// <summary>
    /// Only userCase 1 and 2 set the labels of the two new tabs; any other value leaves those
    /// labels untouched.
    /// </summary>
    void Init_TapName()
    {
        UIUtil.SetLabel(this.label_DailyCheck, 936001);

        if (this.userCase == 1)
        {
            UIUtil.SetLabel(this.label_NewDailyCheck, 936002);
            UIUtil.SetLabel(this.label_NewDailyMission, 936003);
        }
        else if (this.userCase == 2)
        {
            UIUtil.SetLabel(this.label_NewDailyCheck, 936030);
            UIUtil.SetLabel(this.label_NewDailyMission, 936031);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Tries OnClose and always returns false. OnClose may leave the box open while a check effect
    /// is playing.
    /// </summary>
    public override bool Shuts()
    {
        base.Shuts();
        OnClose();
        return false;
    }

    /// <summary>
    /// Expects at least three toggles. Indexes 0 to 2 are shown or hidden together.
    /// </summary>
    public void SetTapState(bool isNew)
    {
        if (this.toggleGroup == null)
        {
            return;
        }

        UIUtil.SetActive(this.toggleGroup[0], isNew);
        UIUtil.SetActive(this.toggleGroup[1], isNew);
        UIUtil.SetActive(this.toggleGroup[2], isNew);
    }

    /// <summary>
    /// Checks bounds and null first, then turns the toggle on. OnClickTap is called directly, so it
    /// still returns early if tapType already equals type. For example, right after Init tapType is
    /// None, so SetToggle(0) builds the DailyCheck page.
    /// </summary>
    public void SetToggle(int type)
    {
        if (this.toggleGroup == null || this.toggleGroup.Length <= type || null == this.toggleGroup[type])
        {
            return;
        }

        this.toggleGroup[type].value = true;
        OnClickTap(type);
    }
    
    /// <summary>
    /// Only the DailyCheck page receives the add-attendance callback. The new-daily remaining-time
    /// group is shown only for the two new tabs.
    /// </summary>
    public void SetPage(int type, DailyCheckBox.ListData listData)
    {
        DailyCheckBoxTapType tapType = (DailyCheckBoxTapType)type;
        switch (tapType)
        {
            case DailyCheckBoxTapType.DailyCheck:
                UIUtil.SetActive(this.dailyCheckGroup, true);
                UIUtil.SetActive(this.newDailyCheckGroup, false);
                UIUtil.SetActive(this.newDailyCheckMissionGroup, false);

                this.dailyCheckGroup.onClickAddAtendance = this.onClickAddAtendance;
                listData.Apply(dailyCheckGroup);

                this.remainTime.ActiveNewDailyGroup(false);
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                UIUtil.SetActive(this.dailyCheckGroup, false);
                UIUtil.SetActive(this.newDailyCheckGroup, true);
                UIUtil.SetActive(this.newDailyCheckMissionGroup, false);

                listData.Apply(newDailyCheckGroup);

                this.remainTime.ActiveNewDailyGroup(true);
                break;

            case DailyCheckBoxTapType.NewDailyCheckMission:
                UIUtil.SetActive(this.dailyCheckGroup, false);
                UIUtil.SetActive(this.newDailyCheckGroup, false);
                UIUtil.SetActive(this.newDailyCheckMissionGroup, true);

                listData.Apply(newDailyCheckMissionGroup);

                this.remainTime.ActiveNewDailyGroup(true);
                break;
        }
    }

    /// <summary>
    /// On the mission tab, or with no tab set, the day is ignored.
    /// </summary>
    public void AdjustCheck(int day)
    {
        switch (this.tapType)
        {
            case DailyCheckBoxTapType.DailyCheck:
                this.dailyCheckGroup.AdjustCheck(day);
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                this.newDailyCheckGroup.AdjustCheck(day);
                break;
        }
    }

    public void AdjustNewDailyMission(int missionStep, int recvRewardCnt)
    {
        this.newDailyCheckMissionGroup.Adjust(missionStep, recvRewardCnt);
    }


    /// <summary>
    /// Starts a new refresh coroutine every time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        if (this.remainTime != null) StartCoroutine(this.RefreshRemainTime());
    }

    /// <summary>
    /// Sets bForceTutorialTry only when TutorialManager reports bCreate.
    /// </summary>
    void OnDestroy()
    {
        if (Singleton<TutorialManager>.Inst.bCreate == true)
        {
            Singleton<TutorialManager>.Inst.bForceTutorialTry = true;
        }
    }

    /// <summary>
    /// Stops once endDate has no seconds left. If endDate is already zero or negative, the label is
    /// never refreshed.
    /// </summary>
    IEnumerator RefreshRemainTime()
    {
        if(this.remainTime == null) yield break;

        while (0 < Singleton<UserBase>.Inst.newDailyData.endDate.TotalSeconds)
        {
            this.remainTime.Refresh();
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Hides this view directly. It does not invoke onClickClose, so the controller's cleanup does
    /// not run on this path.
    /// </summary>
    public void OnClose()
    {
        if (false == CloseCheck())
        {
            return;
        }

        this.tapType = DailyCheckBoxTapType.None;
        UIUtil.SetActive(this, false);
        Singleton<TutorialManager>.Inst.OnTutorialTry();
    }

    /// <summary>
    /// Returns false while the current page is playing its check effect. The mission tab, and
    /// having no tab, never block closing.
    /// </summary>
    public bool CloseCheck()
    {
        switch (tapType)
        {
            case DailyCheckBoxTapType.DailyCheck:
                if (dailyCheckGroup.ActiveEffectCheck() == true)
                {
                    return false;
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                if (newDailyCheckGroup.ActiveEffectCheck() == true)
                {
                    return false;
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// The click sound plays even when CloseCheck blocks the close.
    /// </summary>
    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (false == CloseCheck())
        {
            return;
        }

        this.tapType = DailyCheckBoxTapType.None;

        if (null != onClickClose)
        {
            onClickClose();
        }
    }

    /// <summary>
    /// The sound plays first. A click on the tab that is already current is then ignored.
    /// </summary>
    public void OnClickTap(int type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if ((int)tapType == type)
        {
            return;
        }

        this.tapType = (DailyCheckBoxTapType)type;

        if (null != onClickTap)
        {
            onClickTap(type);
        }
    }

    /// <summary>
    /// Plain serializable class, so its label and group references are filled in the inspector as
    /// part of DailyCheckBoxUI.
    /// </summary>
    [Serializable]
    public class RemainTime
    {
        [SerializeField]
        GameObject goDailyGroup = null;
        [SerializeField]
        UILabel label_DailyTitle = null;
        [SerializeField]
        UILabel label_DailyValue = null;

        [SerializeField]
        GameObject goNewDailyGroup = null;
        [SerializeField]
        UILabel label_NewDailyTitle = null;
        [SerializeField]
        UILabel label_NewDailyValue = null;

        UserType userType = UserType.BASIC;

        public enum UserType
        {
            BASIC,
            NEW,
            RETURN,
        }

        /// <summary>
        /// BASIC leaves the new-daily title untouched. The daily value starts formatted with "00"
        /// and "00".
        /// </summary>
        public void Initialize(UserType type)
        {
            if (type == UserType.NEW)
            {
                UIUtil.SetLabel(this.label_NewDailyTitle, 936007);  // 신규 유저
            }
            else if (type == UserType.RETURN)
            {
                UIUtil.SetLabel(this.label_NewDailyTitle, 936032);  // 컴백 유저
            }
            UIUtil.SetLabel(this.label_DailyTitle, 936004);
            UIUtil.SetLabel(this.label_DailyValue, string.Format(Utility.GetString(936005), "00", "00"));
        }

        public void ActiveDailyGroup(bool active)
        {
            UIUtil.SetActive(this.goDailyGroup, active);
        }

        public void ActiveNewDailyGroup(bool active)
        {
            UIUtil.SetActive(this.goNewDailyGroup, active);
        }

        public void Refresh()
        {
            UIUtil.SetLabel(this.label_NewDailyValue, this.GetNewDailyRemainTime());
        }
        
        /// <summary>
        /// For example, 0 days 5 hours 30 minutes has Days below 1, so it uses the
        /// hours-and-minutes string with 5 and 30. 2 days 3 hours uses the days-and-hours string
        /// with 2 and 3.
        /// </summary>
        string GetNewDailyRemainTime()
        {
            TimeSpan timeSpan = Singleton<UserBase>.Inst.newDailyData.endDate;
            if (1 > timeSpan.Days)
            {
                return string.Format(Utility.GetString(936325), timeSpan.Hours, timeSpan.Minutes);
            }

            return string.Format(Utility.GetString(936337), timeSpan.Days, timeSpan.Hours);
        }
    }
}
