/*
 * Plays a versus-match result sequence that animates the player's point change on a gauge, marks
 * the upgrade and degrade thresholds, shows rank movement and ends on the grade icon. Apply gives
 * the same match data and the same advance callback to seven nested step objects. It then
 * registers them in a state manager and starts at Ready. Each step calls that callback when its
 * delay, tween or animation finishes, and the callback moves to the next EffectStep value, so the
 * enum order is the playback order. Update drives the manager every frame, and two static
 * fractions are shared by the point steps and the threshold step.
 */
using UnityEngine;
using System;
using Manage;

public class MatchResultVsPointGradeUI : UIBase
{
    #region define

    /// <summary>
    /// The declaration order is the playback order, because OnNextStep advances by adding one to
    /// the current state; End has no registered step.
    /// </summary>
    public enum EffectStep
    {
        Ready,
        PrevStep,
        CurrStep,
        DescStep,
        GapRankStep,
        RankingStep,
        GradeIconStep,
        End
    }

    /// <summary>
    /// Holds the sequence for a fixed delay before the first animated step; Apply must run before
    /// Enter so the delay and the callback are set.
    /// </summary>
    [Serializable]
    public class ReadyUI : IState
    {
        public Action onNextStep;

        private float delayTime;
        private float currTime;

        public void Apply(float delay, Action onNext = null)
        {
            delayTime = delay;
            onNextStep = onNext;
        }

        public void Enter()
        {
            currTime = 0.0f;
        }
        public void Execute()
        {
            // Dividing the scaled frame time by the time scale recovers real seconds, so the
            // 2-second wait set by the owner's Apply is not stretched or shrunk when the game's
            // time scale changes.
            currTime += Time.deltaTime / Time.timeScale;

            // Once the delay is reached this check holds on every later frame, so the advance
            // relies on the callback leaving this state.
            if (delayTime <= currTime)
                OnNextStep();
        }
        public void Exit()
        {
            currTime = 0.0f;
        }

        private void OnNextStep()
        {
            if (null != onNextStep)
                onNextStep();
        }
    }

    /// <summary>
    /// Animates the point label and progress bar from the pre-match point to the post-match point
    /// over two seconds, and colours the bar and the delta text by whether points rose.
    /// </summary>
    [Serializable]
    public class PrevStepUI : IState
    {
        [SerializeField]
        private UILabel label_Point;
        [SerializeField]
        private UILabel label_AddPoint;
        [SerializeField]
        private UIProgressBar progressBar;
        [SerializeField]
        private UISprite sprite_ProgBar;

        public Action onNextStep;

        private int prevPoint;
        private int currPoint;
        private float startValue;
        private float endValue;
        /// <summary>
        /// Guard flags so each TweenValue is created once and reused across repeated Apply calls.
        /// </summary>
        private bool isTwnLabel;
        private bool isTwnProgress;

        private PointGaugeValue gaugeValue = new PointGaugeValue();

        public Unit.TweenValue tweenValueLabel          { get; private set; }
        public Unit.TweenValue tweenValueProgBar         { get; private set; }
        public VersusUserGroupPointData vsPointData      { get; private set; }

        /// <summary>
        /// Signed change; for example, 1200 before and 1150 after gives -50.
        /// </summary>
        private int addPoint { get { return currPoint - prevPoint; } }
        
        /// <summary>
        /// True only for a strict gain; an unchanged point counts as not plus.
        /// </summary>
        public bool isPlus { get { return prevPoint < currPoint ? true : false; } }
        
        /// <summary>
        /// Callbacks are reassigned on every call, so a reused tween reports to this step; no
        /// finish callback is set on the label tween here, so the bar's finish alone advances the
        /// sequence.
        /// </summary>
        public void Reset()
        {
            if (false == isTwnLabel)
            {
                tweenValueLabel = new Unit.TweenValue();
                isTwnLabel = true;
            }

            if (false == isTwnProgress)
            {
                tweenValueProgBar = new Unit.TweenValue();
                isTwnProgress = true;
            }

            tweenValueLabel.Reset();
            tweenValueLabel.onPlaying = OnChangeTweenLabel;

            tweenValueProgBar.Reset();
            tweenValueProgBar.onPlaying = OnChangeTweenProgress;
            tweenValueProgBar.onFinish = OnFinishTweenProgress;

            // Gives the gauge the shared 0.2 and 0.8 fractions before Apply supplies the band's
            // point limits.
            gaugeValue.SetValueA(degrade_value);
            gaugeValue.SetValueB(upgrade_value);
        }

        public void Apply(VersusInfo vsInfo, Action onNext)
        {
            Reset();

            prevPoint =  vsInfo.rateInfo.currSeasonPrevPoint;
            currPoint = vsInfo.rateInfo.currSeasonCurrPoint;
            onNextStep = onNext;

            // The band row is looked up by the post-match rank point, not by either season point
            // used for the tween.
            vsPointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);

            // Without a row, startValue and endValue keep what an earlier Apply left, or zero on
            // first use.
            if (null != vsPointData)
            {
                gaugeValue.SetPoint(vsPointData.pointMin, vsPointData.DegradePoint, vsPointData.UpgradePoint, vsPointData.pointMax);
                startValue = gaugeValue.GetValue(prevPoint);
                endValue = gaugeValue.GetValue(currPoint);                
            }

            // The absolute point label is shown only for a loss or no change; CurrStepUI shows its
            // own label for a gain. For example, 1200 to 1150 shows it and 1150 to 1200 hides it.
            UIUtil.SetActive(label_Point, false == isPlus);

            // Draws the starting state before Enter, so the first frame matches the tween's start
            // values.
            SetPoint(prevPoint);
            SetAddPoint();
            SetBarColor();
            SetProgressBar(startValue);
        }

        /// <summary>
        /// Both tweens run for two seconds; Execute must be called every frame for them to
        /// progress.
        /// </summary>
        public void Enter()
        {
            tweenValueLabel.Play(prevPoint, currPoint, 2.0f);
            tweenValueProgBar.Play(startValue, endValue, 2.0f);
        }
        public void Execute()
        {
            tweenValueLabel.Update();
            tweenValueProgBar.Update();
        }
        public void Exit()
        {
        }

        private void OnNextStep()
        {
            if (null != onNextStep)
                onNextStep();
        }

        private void OnChangeTweenLabel(float currValue)
        {
            // Casting truncates the tweened float, so the label steps through whole points.
            SetPoint((int)currValue);
        }

        private void OnChangeTweenProgress(float currValue)
        {
            SetProgressBar(currValue);
        }

        private void OnFinishTweenProgress(float currValue)
        {
            SetProgressBar(currValue);
            OnNextStep();
        }

        private void SetProgressBar(float currValue)
        {
            if (null != progressBar)
                progressBar.value = currValue;
        }

        private void SetPoint(int point)
        {
            UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(913051, Utility.GetMoneyText(point)));
        }
        private void SetAddPoint()
        {
            // Format 913071 is used for a loss or no change and 913070 for a gain; each is filled
            // with the formatted delta.
            string strFormat = false == isPlus ? Utility.GetString(913071) : Utility.GetString(913070);
            UIUtil.SetLabel(label_AddPoint, string.Format(strFormat, Utility.GetMoneyText(addPoint)));
        }
        private void SetBarColor()
        {
            // Colour row 14 for a loss or no change, row 17 for a gain.
            UIUtil.SetColor(sprite_ProgBar, false == isPlus ? ContentsColorTBL.GetColor(14) : ContentsColorTBL.GetColor(17));
        }
    }

    /// <summary>
    /// Second, one-second pass over the same point change. On a gain the bar runs from the old
    /// point to the new one and the label is shown. On a loss the bar starts at the new value and
    /// stays put.
    /// </summary>
    [Serializable]
    public class CurrStepUI : IState
    {
        [SerializeField]
        private UILabel label_Point;
        [SerializeField]
        private UIProgressBar progressBar;
        [SerializeField]
        private UISprite sprite_ProgBar;

        public Action onNextStep;

        private int prevPoint;
        private int currPoint;
        private float startValue;
        private float endValue;
        private bool isTwnLabel;
        private bool isTwnProgress;

        private PointGaugeValue gaugeValue = new PointGaugeValue();

        public Unit.TweenValue tweenValueLabel          { get; private set; }
        public Unit.TweenValue tweenValueProgBar         { get; private set; }
        public VersusUserGroupPointData vsPointData      { get; private set; }
                
        public bool isPlus { get { return prevPoint < currPoint ? true : false; } }

        public void Reset()
        {
            if (false == isTwnLabel)
            {
                tweenValueLabel = new Unit.TweenValue();
                isTwnLabel = true;
            }

            if (false == isTwnProgress)
            {
                tweenValueProgBar = new Unit.TweenValue();
                isTwnProgress = true;
            }

            // Unlike PrevStepUI, one fixed colour row is used whatever the direction, and it is
            // reapplied on every Apply.
            UIUtil.SetColor(sprite_ProgBar, ContentsColorTBL.GetColor(20));

            tweenValueLabel.Reset();
            tweenValueLabel.onPlaying = OnChangeTweenLabel;
            // The label's finish also goes through the change handler, so the last value drawn is
            // the tween's end value; the sequence advances only on the bar's finish.
            tweenValueLabel.onFinish = OnChangeTweenLabel;

            tweenValueProgBar.Reset();
            tweenValueProgBar.onPlaying = OnChangeTweenProgress;
            tweenValueProgBar.onFinish = OnFinishTweenProgress;

            gaugeValue.SetValueA(degrade_value);
            gaugeValue.SetValueB(upgrade_value);
        }

        public void Apply(VersusInfo vsInfo, Action onNext)
        {
            Reset();

            prevPoint = vsInfo.rateInfo.currSeasonPrevPoint;
            currPoint = vsInfo.rateInfo.currSeasonCurrPoint;
            onNextStep = onNext;

            vsPointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);

            if (null != vsPointData)
            {
                gaugeValue.SetPoint(vsPointData.pointMin, vsPointData.DegradePoint, vsPointData.UpgradePoint, vsPointData.pointMax);

                // For a loss or no change the bar starts at the new point, so start equals end and
                // the bar does not move. For example, 1200 to 1150 maps both start and end from
                // 1150.
                startValue = gaugeValue.GetValue(false == isPlus ? currPoint : prevPoint);
                endValue = gaugeValue.GetValue(currPoint);
            }

            // Mirrors PrevStepUI: this label appears only for a strict gain.
            UIUtil.SetActive(label_Point, isPlus);

            SetPoint(prevPoint);
            SetProgressBar(startValue);
        }

        public void Enter()
        {
            tweenValueLabel.Play(prevPoint, currPoint, 1.0f);
            tweenValueProgBar.Play(startValue, endValue, 1.0f);
        }

        public void Execute()
        {
            tweenValueLabel.Update();
            tweenValueProgBar.Update();
        }

        public void Exit()
        {
        }

        private void OnNextStep()
        {
            if (null != onNextStep)
                onNextStep();
        }

        private void OnChangeTweenLabel(float currValue)
        {
            SetPoint((int)currValue);
        }

        private void OnChangeTweenProgress(float currValue)
        {
            SetProgressBar(currValue);
        }

        private void OnFinishTweenProgress(float currValue)
        {
            SetProgressBar(currValue);
            OnNextStep();
        }

        private void SetProgressBar(float currValue)
        {
            if (null != progressBar)
                progressBar.value = currValue;
        }

        private void SetPoint(int point)
        {
            UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(913051, Utility.GetMoneyText(point)));
        }
    }

    /// <summary>
    /// Shows the upgrade and degrade threshold labels at fixed bar positions. On entry it pulses
    /// whichever threshold the post-match point has reached, then advances at once.
    /// </summary>
    [Serializable]
    public class DescStepUI : IState
    {
        #region Variable

        [SerializeField]
        private UILabel label_Upgrade;
        [SerializeField]
        private Animation anim_Upgrade;
        [SerializeField]
        private UILabel label_Degrade;
        [SerializeField]
        private Animation anim_Degrade;
        [SerializeField]
        private UIProgressBar progressBar_Upgrade;
        [SerializeField]
        private UIProgressBar progressBar_Degrade;

        private int prevPoint;
        private int currPoint;

        private VersusUserGroupPointData vsPointData;

        #endregion

        public Action onNextStep;

        #region Method

        public void Apply(VersusInfo vsInfo, Action onNext = null)
        {
            Reset();

            // Uses the post-match rank point, the same value used to look up the band row.
            currPoint = vsInfo.nowRankPoint;
            onNextStep = onNext;

            vsPointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, currPoint);

            if (null != vsPointData)
            {
                // Places the marker bars at the same 0.2 and 0.8 fractions given to the point
                // gauges.
                progressBar_Degrade.value = degrade_value;
                progressBar_Upgrade.value = upgrade_value;

                // A threshold label is hidden when the band has no room beyond it, that is when
                // DegradePoint equals pointMin or UpgradePoint equals pointMax. For example,
                // pointMin 1000 with DegradePoint 1000 hides the degrade label.
                UIUtil.SetActive(label_Degrade, false == (vsPointData.pointMin == vsPointData.DegradePoint));
                UIUtil.SetActive(label_Upgrade, false == (vsPointData.pointMax == vsPointData.UpgradePoint));

                label_Upgrade.alpha = 1.0f;
                label_Degrade.alpha = 1.0f;

                // Stopping both animations clears any pulse left from an earlier run; Reset has
                // already disabled the components.
                anim_Upgrade.Stop();
                anim_Degrade.Stop();
            }
        }

        /// <summary>
        /// Restores the label text and full opacity and disables both animation components, so the
        /// labels look settled until Enter decides which pulse to play.
        /// </summary>
        private void Reset()
        {
            UIUtil.SetLabel(label_Upgrade, 912033);
            UIUtil.SetLabel(label_Degrade, 912034);
            UIUtil.SetColor(label_Upgrade, new Color(label_Upgrade.color.r, label_Upgrade.color.g, label_Upgrade.color.b, 1.0f));
            UIUtil.SetColor(label_Degrade, new Color(label_Degrade.color.r, label_Degrade.color.g, label_Degrade.color.b, 1.0f));
            anim_Upgrade.enabled = false;
            anim_Degrade.enabled = false;
        }

        /// <summary>
        /// Both thresholds are inclusive: a point equal to UpgradePoint or DegradePoint triggers
        /// that pulse. The step advances in the same call, so the pulses keep playing into the next
        /// step.
        /// </summary>
        public void Enter()
        {
            // With no table row, neither pulse plays and the step still advances.
            // The two conditions can both hold only if UpgradePoint <= DegradePoint.
            if (null != vsPointData && vsPointData.UpgradePoint <= currPoint)
            {
                anim_Upgrade.enabled = true;
                anim_Upgrade.Play();
            }
            if (null != vsPointData && currPoint <= vsPointData.DegradePoint)
            {
                anim_Degrade.enabled = true;
                anim_Degrade.Play();
            }
            OnNextStep();
        }
        public void Execute()
        {
        }
        public void Exit()
        {
        }
    
        private void OnNextStep()
        {
            if (null != onNextStep)
                onNextStep();
        }

        /// <summary>
        /// For example, goPoint 300 with maxPoint 1200 gives rate 0.25, and a zero or negative
        /// goPoint gives 0. The object's x and z follow the bar thumb at that rate while its own y
        /// is kept.
        /// </summary>
        private void SetGoDescPosition(GameObject go, int goPoint, int maxPoint, UIProgressBar uiPb)
        {
            float rate = (0 >= goPoint) ? 0 : ((float)goPoint / maxPoint);
            Vector3 vec3Pos = GetThumbPosition(uiPb, rate);

            ConvertPosition(go, vec3Pos);
        }

        /// <summary>
        /// Sets the bar to rate and returns the thumb's local position, or the origin when the bar
        /// or its thumb is absent; the bar keeps the new value afterwards.
        /// </summary>
        private Vector3 GetThumbPosition(UIProgressBar uiPb, float rate)
        {
            if (null != uiPb)
            {
                uiPb.Start();
                UIUtil.SetProgressBar(uiPb, rate, true);
                uiPb.Start();

                return (null != uiPb.thumb) ? uiPb.thumb.localPosition : Vector3.zero;
            }
            else
            {
                return Vector3.zero;
            }
        }

        private void ConvertPosition(GameObject go, Vector3 pos)
        {
            if (null == go)
                return;

            Vector3 vec3Local;

            vec3Local.x = pos.x;
            vec3Local.y = go.transform.localPosition.y;
            vec3Local.z = pos.z;

            go.transform.localPosition = vec3Local;
        }

        #endregion
    }

    /// <summary>
    /// Shows how many places the rank moved with an up or down arrow, or a message with the match
    /// count for a player without a rank. It advances on the effect's animation event, or at once
    /// when there is no gap to show.
    /// </summary>
    [Serializable]
    public class GapRankStepUI : IState
    {       
        #region Variable

        [SerializeField]
        private UILabel label_GapRanking;
        [SerializeField]
        private UILabel label_NoneRankDesc;
        [SerializeField]
        private UISprite sprite_ArrowUp;
        [SerializeField]
        private UISprite sprite_ArrowDown;
        [SerializeField]
        private EffectAniCheck aniCheck;

        private int prevRank;
        private int currRank;
        private int matchCount;

        #endregion

        #region Property

        public Action onNextStep { get; set; }

        /// <summary>
        /// A rank of 0 or below counts as no rank.
        /// </summary>
        private bool isNoneRank                 { get { return (0 < currRank) ? false : true; } }        
        /// <summary>
        /// True when the rank number grew, for example 42 to 50.
        /// </summary>
        private bool isPlus                     { get { return (0 < currRank - prevRank) ? true : false; } }
        private int gapRank                     { get { return false == isPlus ? -(currRank - prevRank) : (currRank - prevRank); } }
        /// <summary>
        /// Needs both ranks to be positive, so a player who gains or loses a rank in this match
        /// shows no gap.
        /// </summary>
        private bool isGapActive                { get { return (0 < currRank && 0 < prevRank) ? true : false; } }

        #endregion
        
        #region  Method

        public void Apply(VersusInfo vsInfo, Action onNext = null)
        {
            prevRank = vsInfo.prevRank;
            currRank = vsInfo.nowRank;
            // The unranked message shows one more than matchTotalCount.
            matchCount = vsInfo.matchTotalCount + 1;
            onNextStep = onNext;

            // Earlier listeners are cleared first so repeated Apply calls don't stack advances;
            // the effect's animation event then moves the step forward.
            aniCheck.RemoveEventAll();
            aniCheck.AddEvent(new EventDelegate(OnNextStep));

            SetNoneDesc();
            SetGapRank();
            // Hides the gap label and arrows until Enter. The unranked message ignores the flag,
            // so it is already visible after Apply.
            SetActiveUIs(false);
        }

        public void Enter()
        {
            SetActiveUIs(true);

            // Skips waiting for the animation event when there is nothing to animate. With equal
            // positive ranks neither condition holds, so the step waits for the event with an
            // empty label and no arrows.
            if (isNoneRank || false == isGapActive)
                OnNextStep();            
        }
        public void Execute()
        {
        }
        public void Exit()
        {
        }

        private void OnNextStep()
        {
            if (null != onNextStep)
                onNextStep();
        }

        private void SetGapRank()
        {
            // Shows the previous rank minus the current one. For example, 50 to 42 shows 8 with
            // the up arrow, and 42 to 50 shows -8 with the down arrow.
            bool isSameRank = (prevRank == currRank);

            if (isSameRank)
                UIUtil.SetLabel(label_GapRanking, string.Empty);
            else
                UIUtil.SetLabel(label_GapRanking, (prevRank - currRank));
        }

        private void SetNoneDesc()
        {
            if (isNoneRank)
            {
                VersusDefineData defineData = VersusDefineTBL.GetData();

                // If the define row is missing, the message label keeps its earlier text.
                if (null != defineData)
                    UIUtil.SetLabel(label_NoneRankDesc, Manage.Utility.GetStringFormat(913064, matchCount, defineData.playCountForDefaultReward));
            }
        }

        private void SetActiveUIs(bool bActive)
        {
            UIUtil.SetActive(label_GapRanking, (true == bActive) && (false == isNoneRank) && (true == isGapActive));
            UIUtil.SetActive(label_NoneRankDesc, isNoneRank);
            UIUtil.SetActive(sprite_ArrowUp, (true == bActive) && (prevRank > currRank) && (false == isNoneRank) && (true == isGapActive));
            UIUtil.SetActive(sprite_ArrowDown, (true == bActive) && (prevRank < currRank) && (false == isNoneRank) && (true == isGapActive));
        }

        #endregion
    }

    /// <summary>
    /// Counts the displayed rank from the previous record to the current rank over one second, or
    /// shows a no-rank label with a tooltip.
    /// </summary>
    [Serializable]
    public class RankingStepUI : IState
    {
        [SerializeField]
        private UILabel label_Ranking;
        [SerializeField]
        private UILabel label_NoneRank;
        [SerializeField]
        private GameObject uiTooltip;

        private bool isTwnInit;
        private int prevRank;
        private int currRank;

        public Unit.TweenValue tweenValue      { get; private set; }
        
        public Action onNextStep                { get; set; }

        /// <summary>
        /// No rank only when the current rank is 0 or below and equals the previous one. For
        /// example, 0 to 0 has no rank, but 15 to 0 does and the tween runs toward 0.
        /// </summary>
        private bool isNoneRank                 { get { return (0 < currRank) || (currRank != prevRank) ? false : true; } }

        private void Reset()
        {
            if (false == isTwnInit)
            {
                tweenValue = new Unit.TweenValue();
                isTwnInit = true;
            }

            tweenValue.Reset();
            tweenValue.onPlaying = OnChangeTween;
            tweenValue.onFinish = OnFinishTween;
        }

        public void Apply(VersusInfo vsInfo, Action onNext = null)
        {
            Reset();

            // The previous rank comes from the season rank record, while GapRankStepUI reads
            // vsInfo.prevRank, so the two steps can start from different values.
            prevRank = vsInfo.rateInfo.currRankRecord.prevRank;
            currRank = vsInfo.nowRank;
            onNextStep = onNext;

            UIUtil.SetActive(label_Ranking, false == isNoneRank);
            UIUtil.SetActive(label_NoneRank, isNoneRank);
            UIUtil.SetActive(uiTooltip, isNoneRank);

            // Both labels get their text whichever one is visible; SetRanking then writes the same
            // starting rank again, but only when the player has a rank.
            UIUtil.SetLabel(label_NoneRank, 913063);
            UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Utility.GetMoneyText(prevRank)));

            SetRanking(prevRank);
        }
        public void Enter()
        {
            // Advances at once when there is no rank or no change, so no tween is left for Update
            // to drive.
            if (false == isNoneRank && prevRank != currRank)
                tweenValue.Play(prevRank, currRank, 1.0f);
            else
                OnNextStep();
        }
        public void Execute()
        {
            if (false == isNoneRank)
                tweenValue.Update();
        }
        public void Exit()
        {
        }

        private void OnNextStep()
        {
            if (null != onNextStep)
                onNextStep();
        }

        private void OnChangeTween(float currValue)
        {
            SetRanking((int)currValue);
        }
        private void OnFinishTween(float currValue)
        {
            SetRanking((int)currValue);
            OnNextStep();
        }
        
        private void SetRanking()
        {
            if (false == isNoneRank)
            {
            }
        }
        private void SetRanking(int ranking)
        {
            if (false == isNoneRank)
            {
                UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Utility.GetMoneyText(ranking)));
            }
        }
    }

    /// <summary>
    /// Shows the grade icon for the post-match band. Execute is empty and nothing in this class
    /// advances, so once entered it stays shown until the owner's Apply rebuilds the sequence.
    /// </summary>
    [Serializable]
    public class GradeIconStepUI : IState
    {
        [SerializeField]
        private GameObject goRoot;

        public RankGradeIconUI uiRankGradeIcon;
        private float currTime;
        float delayTime = 1.5f;

        public Action onNextStep { get; set; }

        public void Apply(VersusInfo vsInfo, Action onNext)
        {
            onNextStep = onNext;

            SetGrade(vsInfo);
            // Hidden until Enter, so the icon appears only when its step is reached.
            SetActive(false);
        }

        public void Enter()
        {
            SetActive(true);
            currTime = 0.0f;
        }
        public void Execute()
        {
        }
        public void Exit()
        {
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(goRoot, bActive);
        }

        private void SetGrade(VersusInfo vsInfo)
        {
            VersusUserGroupPointData vsUserGroupPointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);

            // The row can be null when no band matches; it is passed on unchanged, with 0 as the
            // second argument.
            uiRankGradeIcon.Apply(vsUserGroupPointData, 0);
        }

        private void OnNextStep()
        {
            if (null != onNextStep)
                onNextStep();
        }
    }

    #endregion

    #region Field

    [SerializeField]
    private GameObject noneResultGroup;

    [SerializeField]
    private ReadyUI uiReady;
    [SerializeField]
    private PrevStepUI uiPrevStep;
    [SerializeField]
    private CurrStepUI uiCurrStep;
    [SerializeField]
    private DescStepUI uiDescStep;
    [SerializeField]
    private GapRankStepUI uiGapRankStep;
    [SerializeField]
    private RankingStepUI uiRankingStep;
    [SerializeField]
    private GradeIconStepUI uiGradeIconStep;

    /// <summary>
    /// Used only by OnTesting: value is the point to simulate, and value_old is the previous
    /// simulated point, which sets the direction.
    /// </summary>
    public bool testing;
    public uint value = 5555;
    private uint value_old = 5000;
    #endregion

    #region Property

    public TStateManager<EffectStep> stateMgr { get; private set; }

    /// <summary>
    /// Gauge fractions shared by the nested step classes, which can read these private statics.
    /// PrevStepUI and CurrStepUI pass them to their gauges, and DescStepUI places its marker bars
    /// at them.
    /// </summary>
    private static float degrade_value       { get { return 0.2f; } }
    private static float upgrade_value       { get { return 0.8f; } }

    #endregion

    #region method

    /// <summary>
    /// Sets the static title and empty-result texts by string id on child labels found by name.
    /// </summary>
    public override void Init()
    {
        UIUtil.SetLabel(transform, "Label_LeftTitle", 913038);
        UIUtil.SetLabel(transform, "Label_RightTitle", 913039);
        UIUtil.SetLabel(transform, "Label_NoneResultDesc", 913072);
    }

    void Update()
    {
        // The manager exists only after the first Apply, so frames before that do nothing.
        if (null != stateMgr)
            stateMgr.Update();
    }

    /// <summary>
    /// Every step gets its data before the manager is built and started at Ready, so each step's
    /// values are in place when it is entered. Calling Apply again restarts the sequence from
    /// Ready.
    /// </summary>
    public void Apply(VersusInfo vsInfo)
    {
        uiReady.Apply(2.0f, OnNextStep);
        uiPrevStep.Apply(vsInfo, OnNextStep);
        uiCurrStep.Apply(vsInfo, OnNextStep);
        uiDescStep.Apply(vsInfo, OnNextStep);
        uiGapRankStep.Apply(vsInfo, OnNextStep);
        uiRankingStep.Apply(vsInfo, OnNextStep);
        uiGradeIconStep.Apply(vsInfo, OnNextStep);

        SetNoneResult(vsInfo);
        SetStateMgr();
    }

    private void SetNoneResult(VersusInfo vsInfo)
    {
        UIUtil.SetActive(noneResultGroup, vsInfo.isNoneResult);
    }

    private void SetStateMgr()
    {
        // A manager left from a previous Apply is destroyed and initialised again before the
        // states are re-added.
        if (null == stateMgr)
        {
            stateMgr = new TStateManager<EffectStep>();
        }
        else
        {
            stateMgr.Destroy();
        }

        stateMgr.Initialize();

        stateMgr.Add(EffectStep.Ready, uiReady);
        stateMgr.Add(EffectStep.PrevStep, uiPrevStep);
        stateMgr.Add(EffectStep.CurrStep, uiCurrStep);
        stateMgr.Add(EffectStep.DescStep, uiDescStep);
        stateMgr.Add(EffectStep.GapRankStep, uiGapRankStep);
        stateMgr.Add(EffectStep.RankingStep, uiRankingStep);
        stateMgr.Add(EffectStep.GradeIconStep, uiGradeIconStep);
             
        stateMgr.ChangeState(EffectStep.Ready, true);
    }

    private void OnNextStep()
    {
        // Moves to the enum value after the current one; from GradeIconStep this would be End,
        // which has no registered state.
        stateMgr.ChangeState(stateMgr.currentState + 1, true);
    }

    /// <summary>
    /// When testing is on and value differs from nowRankPoint, simulates a point change and
    /// reapplies only the three point steps, without restarting the manager. For example, value_old
    /// 5000 and value 5555 give a previous point of 5355, a 200-point gain. Lowering value back to
    /// 5000 then gives 5200, a 200-point loss.
    /// </summary>
    void OnTesting()
    {
        if (false == testing)
            return;

        VersusInfo vsInfo = Singleton<VersusManager>.Inst.vsCurrent;

        if (null == vsInfo)
            return;

        if (value == vsInfo.nowRankPoint)
            return;

        uint prevPoint = value_old >= value ? value + 200 : value - 200;
        value_old = value;
        
        // Writes into the current match data itself, so later reads of vsCurrent see the simulated
        // points.
        vsInfo.rateInfo.currSeasonPrevPoint = (int)prevPoint;
        vsInfo.rateInfo.currSeasonCurrPoint = (int)value;

        uiPrevStep.Apply(vsInfo, OnNextStep);
        uiCurrStep.Apply(vsInfo, OnNextStep);
        uiDescStep.Apply(vsInfo, OnNextStep);
    }

    #endregion
}
