/*
 * Overlays the pitch on screen: a picker marker at the ball's target point, a timing box for
 * failed releases, a batting guide that shrinks as the ball approaches, and a result panel with
 * pitch type and speed. OnEnter sets the layout for ThrowStart, Throw and ThrowEnd or TurnEnd
 * according to gameInfo.pitchRelease, and OnUpdate keeps moving or resizing the parts each frame
 * of Throw. Visibility comes from SetActive(StateType): ThrowStart and Throw unless the result is
 * Balls, ThrowEnd only after a Ball or Strike, and TurnEnd keeps whatever visibility it had. The
 * batting guide flags come from the season table, read once in Init.
 */
using UnityEngine;
using UnitEnum;
using Match;

public class MatchBallPickerUI : UIBase, IGameStateUI
{
    private enum BallState
    {
        Start,
        Move,
        Invisible,
        End,
    }

    [SerializeField] UISprite sprite_Picker;
	[SerializeField] UISprite sprite_Timing;
	[SerializeField] GameObject object_Result;
	[SerializeField] UILabel label_BallType;
    [SerializeField] UILabel label_BallSpeed;

    [SerializeField] UISprite sprite_BattingGuide;

    /// <summary>
    /// Both stay false when there is no season mode info or no table row for its level, and then
    /// the batting guide is never shown.
    /// </summary>
    private bool autoBattingGuide = false;
    private bool manualBattingGuide = false;

    public GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public BallManager ballMgr { get { return gameMgr.ballMgr; } }
    public DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    public GameInfo gameInfo { get { return gameMgr.gameInfo; } }


    public override void Init()
	{
		base.Init();

		// The timing box starts hidden and appears only on a failed release during Throw.
		if (sprite_Timing != null)
		{
			UIUtil.SetActive(sprite_Timing, false);
		}

        SeasonModeInfo seasonModeInfo = dataMgr.GetGameModeInfo<SeasonModeInfo>();
        if (seasonModeInfo != null)
        {
            var seasonBattingGuide = SeasonBattingGuideTBL.GetData(seasonModeInfo.seasonLevel);

            if (seasonBattingGuide != null)
            {
                autoBattingGuide = seasonBattingGuide.autoBattingGuide;
                manualBattingGuide = seasonBattingGuide.manualBattingGuide;
            }
        }


    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Converts a world point to NGUI world space and flattens z to 0 before moving the picker and
    /// result panel to it.
    /// </summary>
    private void SetPosition(Vector3 position)
	{
		Vector3 temp = GameUtil.WorldToNGUIWorld(position);
		temp.z = 0;
		if (sprite_Picker != null)
		{
			sprite_Picker.transform.position = temp;
		}
		if (object_Result != null)
		{
			object_Result.transform.position = temp;
		}
	}

    /// <summary>
    /// Scales the guide by the ball's current z over the spline start's z; with a start at 18 and
    /// the ball at 9 the scale is 0.5. Below a ratio of 0.17, or when either z is not positive, the
    /// previous scale is kept.
    /// </summary>
    private void SetBattingGuide()
    {
        if (null != sprite_BattingGuide)
        {
            float originDistance;
            Vector3 originPosition = ballMgr.splineBall.FindPosition(0f);
            originDistance = originPosition.z;

            float ballZPos = ballMgr.GetBallPos().z;
            if (originDistance > 0f && ballZPos > 0f)
            {
                float ballRatio = ballZPos / originDistance;
                if (ballRatio >= 0.17)
                {
                    sprite_BattingGuide.transform.localScale = new Vector3(ballRatio, ballRatio, ballRatio);
                }
            }
        }
    }

    private void SetColor(Color color)
	{
		if (sprite_Picker != null)
		{
			// The alpha is fixed at 150 out of 255, whatever alpha the passed color has.
			UIUtil.SetColor(sprite_Picker, color.r, color.g, color.b, 0.5882353f /* 150 */);
		}
	}

	private void SetBall()
	{
		if (label_BallType != null)
		{
			// A negative pitch ID clears the pitch type label.
			if (gameInfo.pitchID < 0)
            {
                UIUtil.SetLabel(label_BallType, string.Empty);
            }
            else
            {
                if (Config.isKBO)
                {
                    UIUtil.SetLabel(label_BallType, Manage.Utility.GetPitchTypeString(gameInfo.pitchID));
                }
                else
                {
                    UIUtil.SetLabel(label_BallType, Manage.Utility.GetPitchTypeEngString(gameInfo.pitchID));
                }
            }
		}

        if (label_BallSpeed != null)
        {
            // Under Config.isMLB the UI speed goes through ConvertMileToKM and takes unit string
            // 910126; otherwise it is shown unconverted with unit string 910060.
            int ballSpeed = GameUtil.CalcPitchSpeedForUI(gameMgr.gameInfo.ballSpeed);
            if (Config.isMLB)
            {
                ballSpeed = GameUtil.ConvertMileToKM(ballSpeed);
                UIUtil.SetLabel(label_BallSpeed, $"{ballSpeed} {Manage.Utility.GetString(910126)}");
            }
            else
            {
                UIUtil.SetLabel(label_BallSpeed, $"{ballSpeed} {Manage.Utility.GetString(910060)}");
            }
        }
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (isActive == false)
        {
            return;
        }

        switch (state)
        {
        case StateType.ThrowStart:
            if (object_Result != null)
			{
				UIUtil.SetActive(object_Result, false);
			}
			if (sprite_Picker != null)
			{
				// Only the defending side sees the picker while the pitch starts.
				UIUtil.SetActive(sprite_Picker, gameMgr.defenseTeam.isMyTeam);
			}
            if (sprite_BattingGuide != null)
            {
                UIUtil.SetActive(sprite_BattingGuide, false);
            }

            // Best releases place the marker at the indicated pitch point in Color_07; the other
            // releases use the spline start in Color_15.
            switch (gameInfo.pitchRelease)
			{
			case PitchRelease.Fail:
			case PitchRelease.Normal:
			case PitchRelease.Power:
				SetPosition(gameMgr.ballMgr.splineZeroPos);
				SetColor(CustomColor.Color_15);
				break;
			case PitchRelease.Best:
				SetPosition(gameInfo.pitchIndicatorPos);
				SetColor(CustomColor.Color_07);
				break;
			}
            break;
        case StateType.Throw:
            if (sprite_Picker != null)
            {
                UIUtil.SetActive(sprite_Picker, true);
            }

            // Which guide flag applies depends on whether auto tracking is on, and the guide
            // appears only for a pitched ball.
            if ((gameMgr.isAutoTracking && autoBattingGuide) || 
                (!gameMgr.isAutoTracking && manualBattingGuide))
            {
                if (sprite_BattingGuide != null && ballMgr.ballType == BallType.PitchBall)
                {
                    UIUtil.SetActive(sprite_BattingGuide, true);
                    var battingGuide = GameUtil.WorldToNGUIWorld(ballMgr.splineZeroPos);
                    sprite_BattingGuide.transform.position = battingGuide;
                }
            }

            switch (gameInfo.pitchRelease)
            {
            case PitchRelease.Fail:
                if (sprite_Timing != null)
                {
                    // The timing box is shown only to the batting side.
                    UIUtil.SetActive(sprite_Timing, gameMgr.attackTeam.isMyTeam);
                }
                SetPosition(gameMgr.ballMgr.splineZeroPos);
                SetColor(CustomColor.Color_15);
                break;
            case PitchRelease.Normal:
            case PitchRelease.Power:
                SetPosition(gameMgr.ballMgr.splineZeroPos);
                SetColor(CustomColor.Color_15);
                break;
            case PitchRelease.Best:
                Vector3 position;
                // When no picking position is found, the picker stays where ThrowStart left it.
                if (GameUtil.GetBallPickingPosition(gameInfo.pitchIndicatorPos, gameMgr.ballMgr.splineZeroPos, out position))
                {
                    SetPosition(position);
                }
                break;
            }
            break;
        case StateType.ThrowEnd:
		// On these result states the live markers are hidden, and the result panel is filled and
		// placed at the spline start.
		case StateType.TurnEnd:
			if (sprite_Timing != null)
			{
				UIUtil.SetActive(sprite_Timing, false);
			}
			if (sprite_Picker != null)
			{
				UIUtil.SetActive(sprite_Picker, false);
			}
            if (sprite_BattingGuide != null)
            {
                UIUtil.SetActive(sprite_BattingGuide, false);
            }
            if (object_Result != null)
			{
				UIUtil.SetActive(object_Result, true);
			}
			SetBall();
			SetPosition(gameMgr.ballMgr.splineZeroPos);
			SetColor(CustomColor.Color_15);
			break;
        }
    }

    public void OnUpdate(StateType state)
    {
        if (state != StateType.Throw)
        {
            return;
        }

        SetBattingGuide();
        switch (gameInfo.pitchRelease)
        {
        case PitchRelease.Fail:
            if (sprite_Timing != null)
            {
                Vector2 result = GameUtil.CalcBatterTimingSize();
                // Absolute values are rounded, so a size of (-40.6, 22.2) becomes 41 by 22.
                sprite_Timing.width = Mathf.RoundToInt(Mathf.Abs(result.x));
                sprite_Timing.height = Mathf.RoundToInt(Mathf.Abs(result.y));
            }
            break;
        case PitchRelease.Best:
            {
                Vector3 position;
                if (GameUtil.GetBallPickingPosition(gameInfo.pitchIndicatorPos, gameMgr.ballMgr.splineZeroPos, out position))
                {
                    SetPosition(position);
                }
            }
            break;
        }
    }

    public void OnExit(StateType state)
    {
    }

    public void SetActive(StateType state)
    {
        bool active = false;
        switch (state)
        {
        case StateType.ThrowStart:
        case StateType.Throw:
            active = gameInfo.hitResult != HitResult.Balls ? true : false;
            break;
        case StateType.ThrowEnd:
            active = (gameInfo.hitResult == HitResult.Ball || gameInfo.hitResult == HitResult.Strike) ? true : false;
            break;
        // TurnEnd reuses the current isActive, so the overlay stays shown after a visible ThrowEnd
        // and stays hidden otherwise; any unlisted state hides it.
        case StateType.TurnEnd:
            active = isActive;
            break;
        }

        SetActive(active);
    }
}
