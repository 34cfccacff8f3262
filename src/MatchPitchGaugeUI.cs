/*
 * Runs the pitch release gauge. On entering PitchAndSteal, Refresh sizes the Fail, Power and Best
 * bands from the pitcher's stamina, control and tension; GaugeGroup stores them as cumulative
 * sprite fills measured back from the end of the gauge. OnStart plays a tween from 0 to 1 over the
 * charging time, and each value it reports goes to OnUpdate, which turns the thumb and ends the
 * sweep once the Fail band is reached. OnStop, or the tween's end through OnFinish, judges the
 * value reached into pitchRelease and pitchValue and shows the matching result object. The end of
 * a sweep is reported through onFinish.
 */
using System;

using UnityEngine;



using Match;



public class MatchPitchGaugeUI : UIBase, IGameStateUI {

    [Serializable]

    public class GaugeGroup {

        public GameObject gameObject;



        public UISprite[] sprite_Gauge;



        /// <summary>
        /// Band widths indexed by PitchRelease, kept separate from the sprites' cumulative fills so
        /// that CalcPitchValue can place a value within a single band.
        /// </summary>
        private float[] widths = new float[4];



        /// <summary>
        /// Fills are cumulative from the end of the gauge. With fail 0.2, power 0.1 and best 0.05,
        /// the Fail, Power and Best sprites fill 0.2, 0.3 and 0.35, while Normal gets fill 0 and a
        /// width of 0.65, the rest of the gauge.
        /// </summary>
        public void Refresh(float fail, float power, float best) {

            if (sprite_Gauge == null) {

                return;

            }



            SetWidth(PitchRelease.Fail, fail, fail);

            SetWidth(PitchRelease.Power, fail + power, power);

            SetWidth(PitchRelease.Best, fail + power + best, best);

            SetWidth(PitchRelease.Normal, 0, 1f - fail - power - best);

        }



        /// <summary>
        /// Each band starts at 1 minus its fill, and the bands are tested from the end of the gauge
        /// backward. With fills 0.2, 0.3 and 0.35, a value of 0.8 or more is Fail, 0.7 up to 0.8 is
        /// Power, 0.65 up to 0.7 is Best, and anything below 0.65 is Normal. A value of exactly 0
        /// counts as Fail.
        /// </summary>
        public PitchRelease JudgeRelease(float value) {

            if (value == 0) {

                return PitchRelease.Fail;

            }



            if (1 - sprite_Gauge[(int)PitchRelease.Fail].fillAmount <= value) {

                return PitchRelease.Fail;

            }

            else if (1 - sprite_Gauge[(int)PitchRelease.Power].fillAmount <= value) {

                return PitchRelease.Power;

            }

            else if (1 - sprite_Gauge[(int)PitchRelease.Best].fillAmount <= value) {

                return PitchRelease.Best;

            }



            return PitchRelease.Normal;

        }



        /// <summary>
        /// Gives the position within the band, from 0 at the start of the band to 1 at its end.
        /// With fill 0.6 and width 0.3, a value of 0.55 gives (0.55+0.6-1)/0.3 = 0.5. A width of 0
        /// gives 1, the end of the band.
        /// </summary>
        public float CalcPitchValue(PitchRelease release, float value) {

            // A missing sprite is treated as a fill of 1, which puts the start of its band at 0.
            float fill = (sprite_Gauge[(int)release] != null) ? sprite_Gauge[(int)release].fillAmount : 1;

            float width = (0 < widths[(int)release]) ? widths[(int)release] : 0;

            if (width <= 0) {

                return 1;

            }

            return Mathf.Max(0, (value + fill - 1) / width);

        }



        public void SetActive(bool bActive) {

            if (gameObject != null) {

                UIUtil.SetActive(gameObject, bActive);

            }

        }



        private void SetWidth(PitchRelease release, float fill, float width) {

            if (sprite_Gauge[(int)release] != null) {

                sprite_Gauge[(int)release].fillAmount = fill;

                UIUtil.MarkAsChanged(sprite_Gauge[(int)release]);

            }



            // The width is stored even when the sprite is missing, so CalcPitchValue can still use
            // it.
            widths[(int)release] = width;

        }

    }



    [Serializable]

    public class ResultGroup {

        public GameObject gameObject;



        public GameObject[] object_Result;



        /// <summary>
        /// Only the slot whose index equals the release is shown; every other slot is hidden.
        /// </summary>
        public void SetActive(PitchRelease pitchRelease) {

            for(int i = 0; i < object_Result.Length; i++) {

                if(object_Result[i] != null) {

                    UIUtil.SetActive(object_Result[i], i == (int)pitchRelease ? true : false);

                }

            }

        }



        public void SetActive(bool bActive) {

            if (gameObject != null) {

                UIUtil.SetActive(gameObject, bActive);

            }

        }

    }



    [SerializeField] private GaugeGroup item_GaugeGroup;



    [SerializeField] private ResultGroup item_ResultGroup;



    [SerializeField] private UISprite sprite_Thumb;



    [SerializeField] private GameObject object_Tension;



    [SerializeField] private TweenAlpha tween_Animation;



    public Action onFinish { get; set; }



    public PitchRelease pitchRelease { get; private set; }



    public float pitchValue { get; private set; }



    public float curValue { get; private set; }



    private bool isPlaying { get; set; }



    private float gaugeTime { get; set; }



    /// <summary>
    /// Drives the gauge value from 0 to 1. Its playing and finish callbacks are wired to OnUpdate
    /// and OnFinish in Init.
    /// </summary>
    private Unit.TweenValue tweenValue { get; set; }



    private GameManager gameMgr { get { return Instance.gameMgr; } }



    private Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }



    private bool isCatcherLead { get { return gameMgr.isCatcherLead; } }



    public override void Init() {

        base.Init();



        gaugeTime = GlobalConstTBL.GetValue(GlobalConstType.PitchingGage_Charging_Time);



        tweenValue = GetComponent<Unit.TweenValue>();

        if (tweenValue == null) {

            tweenValue = gameObject.AddComponent<Unit.TweenValue>();

        }



        if (tweenValue != null) {

            tweenValue.onPlaying = OnUpdate;

            tweenValue.onFinish = OnFinish;

        }



        Reset();

    }



    public override void Clear() {

        if (tweenValue != null) {

            tweenValue = null;

        }



        base.Clear();

    }



    public void OnStart() {

        if (sprite_Thumb != null) {

            UIUtil.SetActive(sprite_Thumb, true);

        }



        // A start while the tween is already playing does not restart it.
        if (tweenValue != null && tweenValue.isPlaying == false) {

            tweenValue.Play(0, 1, gaugeTime);

        }

    }



    public void OnStop() {

        if (tweenValue != null && tweenValue.isPlaying) {

            tweenValue.Stop();

        }



        // Stopping judges the value reached so far; it does not call onFinish itself.
        JudgeReuslt();

    }



    public void OnUpdate(float currValue) {

        curValue = currValue;



        if (sprite_Thumb != null) {

            Quaternion rotation = sprite_Thumb.transform.localRotation;

            Vector3 rot = rotation.eulerAngles;

            // The thumb turns clockwise through one full turn over the gauge: a value of 0.25
            // gives -90 degrees.
            rot.z = currValue * 360 * -1;

            rotation.eulerAngles = rot;

            sprite_Thumb.transform.localRotation = rotation;

        }



        if (item_GaugeGroup != null) {

            // Judging on every tick ends the sweep as soon as the value enters the Fail band: the
            // tween is stopped, the result is judged, and onFinish is called.
            pitchRelease = item_GaugeGroup.JudgeRelease(curValue);



            if (pitchRelease == PitchRelease.Fail) {

                OnStop();

                if (onFinish != null) {

                    onFinish();

                }

            }

        }

    }



    public void OnFinish(float currValue) {

        // An update that has already reached the end (the tween reports its last value to
        // OnUpdate first) has judged and completed the gauge there.
        if (item_GaugeGroup != null && curValue == currValue && pitchRelease == PitchRelease.Fail) {

            return;

        }

        curValue = currValue;

        OnUpdate(currValue);

        // OnUpdate has already judged and completed the gauge when it reached the Fail band.
        if (item_GaugeGroup != null && pitchRelease == PitchRelease.Fail) {

            return;

        }



        // A sweep that ends in any band other than Fail is judged and reported here.
        JudgeReuslt();



        if (onFinish != null) {

            onFinish();

        }

    }



    public void Reset() {

        if (tweenValue != null) {

            tweenValue.Stop();

        }



        // These defaults match what JudgeReuslt gives when there is no gauge group: Fail with a
        // pitch value of 1.
        curValue = 0;

        pitchRelease = PitchRelease.Fail;

        pitchValue = 1;



        if (tween_Animation != null) {

            tween_Animation.ResetToBeginning();

            tween_Animation.enabled = false;

        }



        if (item_ResultGroup != null) {

            item_ResultGroup.SetActive(PitchRelease.Max);

        }



        if (sprite_Thumb != null) {

            sprite_Thumb.transform.localRotation = Quaternion.identity;

        }

    }



    public void Refresh() {

        float remain = 1;

        // Pitch control, as a fraction of the status cap, scales the sizes of the Best and Power
        // bands.
        float average = pitcher.playerStatus.GetPitchControlAVG() / Singleton<GameGlobal>.Inst.maxStatusLimit;

        // The Fail band grows as stamina drops. Under tension it grows further by a table
        // constant, reduced in proportion to the pitcher's spirit status and taken as a percent.
        float stateminaSlow = 1f - pitcher.StaminaRate;



        if (Utility.IsTense()) {

            float tensionRate = GameRuleTBL.GetData(GameRuleData.Mental_Tension_Const);

            stateminaSlow = stateminaSlow + (((tensionRate - (tensionRate * (pitcher.playerStatus.GetStatus(PlayerStatusType.P_Spirit) / Singleton<GameGlobal>.Inst.maxStatusLimit)))) * 0.01f);

        }



        remain -= stateminaSlow;

        // Example: a stamina rate of 0.9 leaves Fail at 0.1 and remain at 0.9. With average 0.5
        // and a Best constant of 20, best = 0.9 × 20 × 0.5 × 0.01 = 0.09, leaving 0.81. With a
        // Power constant of 30, power = 0.81 × 30 × 0.5 × 0.01 = 0.1215, and the remaining 0.6885
        // becomes the Normal band.
        float best = remain * GameRuleTBL.GetData(GameRuleData.Best_Gauge_Const) * average * 0.01f;

        remain -= best;

        float power = remain * GameRuleTBL.GetData(GameRuleData.Power_Gauge_Const) * average * 0.01f;

        remain -= power;



        if (item_GaugeGroup != null) {

            item_GaugeGroup.Refresh(stateminaSlow, power, best);

        }

    }



    public void Reposition() {

        Rect rect = GameUtil.GetStrikeZoneSize();

        // Going through a Vector2 sets the world z to 0 when the position is written back.
        Vector2 pos = (Vector2)transform.position;

        pos.x = rect.x;

        pos.y = rect.y;

        transform.position = pos;

    }



    private void JudgeReuslt() {

        if (item_GaugeGroup != null) {

            pitchRelease = item_GaugeGroup.JudgeRelease(curValue);

            pitchValue = item_GaugeGroup.CalcPitchValue(pitchRelease, curValue);

        }

        else {

            pitchRelease = PitchRelease.Fail;

            pitchValue = 1;

        }



        if (item_ResultGroup != null) {

            item_ResultGroup.SetActive(pitchRelease);

        }

    }



    private float CalcValue() {

        if (sprite_Thumb != null) {

            // Reads the value back from the thumb's rotation, the inverse of OnUpdate: -90 degrees
            // reads as 270 and gives 0.25, and no rotation gives 1.
            return (360 - sprite_Thumb.transform.localRotation.eulerAngles.z) / 360f;

        }



        return 1;

    }



    public void OnAnimationFinish() {

        if (tween_Animation != null) {

            tween_Animation.enabled = true;

            tween_Animation.PlayForward();

        }

    }



#region Match.IGameStateUI



    public void OnEnter(StateType state) {

        SetActive(state);



        switch (state) {

            // Each new pitch resets the gauge, resizes the bands for the current pitcher, and
            // keeps the thumb hidden until OnStart.
            case StateType.PitchAndSteal:

                Reset();

                Refresh();

                Reposition();



                if (object_Tension != null) {

                    UIUtil.SetActive(object_Tension, Utility.IsTense());

                }



                if (sprite_Thumb != null) {

                    UIUtil.SetActive(sprite_Thumb, false);

                }

                break;

        }

    }



    public void OnUpdate(StateType state) {



    }



    public void OnExit(StateType state) {

    }



    public void SetActive(StateType state) {

        bool bActive = false;



        switch (state) {

            case StateType.PitchAndSteal:

                bActive = isCatcherLead;

                break;

            // During the throw states, the gauge keeps whatever visibility it already had.
            case StateType.ThrowWait:

            case StateType.ThrowStart:

                bActive = isActive;

                break;

            default:

                break;

        }



        SetActive(bActive);

    }



#endregion

}
