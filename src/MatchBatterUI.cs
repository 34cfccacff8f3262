/*
 * Hosts the batting-side child panels for the local attacking team. It loads each panel into a
 * fixed slot and registers those that implement Match.IGameStateUI in a GameStateUI collection.
 * State enter is forwarded to them only after this panel becomes active, while update and exit are
 * always forwarded. It wires the joystick to move the aiming point, and the four control buttons
 * to swing, the zone-batting toggle and left and right bunt, each with its own per-state
 * visibility rule. Zone batting is the auto-tracking setting: when it is on, the joystick is
 * disabled and hidden and the aiming point is hidden.
 */
using System;
using UnityEngine;

public class MatchBatterUI : UIManager, Match.IGameStateUI
{
	[HideInInspector]
	public MatchJoystickUI joystickUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public MatchStrikeZoneUI strikeZoneUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public MatchControlButtonUI controlButtonUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public MatchBatterPointUI batterPointUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public MatchBallPickerUI ballPickerUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public GameFormShiftUI formShiftUI
	{
		get;
		private set;
	}

	[HideInInspector]
	public GameSwingTimingUI swingTimingUI
	{
		get;
		private set;
	}

	public MatchControlButtonItem button_Swing
	{
		get
		{
			// Button slots follow the order of MatchControlButtonUI's serialized array: 0 swing, 1
			// zone batting, 2 left bunt, 3 right bunt. The indexer returns null past the array
			// end.
			return (!(this.controlButtonUI != null)) ? null : this.controlButtonUI[0];
		}
	}

	public MatchControlButtonItem button_ZoneBatting
	{
		get
		{
			return (!(this.controlButtonUI != null)) ? null : this.controlButtonUI[1];
		}
	}

	public MatchControlButtonItem button_LBunt
	{
		get
		{
			return (!(this.controlButtonUI != null)) ? null : this.controlButtonUI[2];
		}
	}

	public MatchControlButtonItem button_RBunt
	{
		get
		{
			return (!(this.controlButtonUI != null)) ? null : this.controlButtonUI[3];
		}
	}

	/// <summary>
	/// Collects the loaded child panels that implement Match.IGameStateUI, so state events can be
	/// forwarded to all of them at once.
	/// </summary>
	private Match.GameStateUI stateUIs { get; set; }

	private Match.GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	private Match.GameInfo gameInfo
	{
		get
		{
			return this.gameMgr.gameInfo;
		}
	}

	private Match.GameInterface gameInterface
	{
		get
		{
			return this.gameMgr.gameInterface;
		}
	}

	/// <summary>
	/// Reads the flag from the game manager but writes it through the saved game setting, so
	/// toggling stores it as a play option.
	/// </summary>
	private bool isZoneBatting
	{
		get
		{
			return this.gameMgr.isAutoTracking;
		}
		set
		{
			GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, value);
		}
	}

	private bool isJoystickMove
	{
		get
		{
			return this.joystickUI != null && this.joystickUI.isDraging;
		}
	}

	public override void Init()
	{
		// stateUIs must exist before LoadUI runs, because LoadUI registers panels only when the
		// collection is non-null; NewBases is given 7, the number of MatchUI entries before Max.
		this.stateUIs = new Match.GameStateUI();
		this.NewBases(7);
		base.Init();
		this.joystickUI = this.LoadUI<MatchJoystickUI>(MatchBatterUI.MatchUI.Joystick, "JoystickUI");
		this.strikeZoneUI = this.LoadUI<MatchStrikeZoneUI>(MatchBatterUI.MatchUI.StrikeZone, "StrikeZoneUI");
		this.controlButtonUI = this.LoadUI<MatchControlButtonUI>(MatchBatterUI.MatchUI.ControlButton, "ControlButtonUI");
		this.batterPointUI = this.LoadUI<MatchBatterPointUI>(MatchBatterUI.MatchUI.BattingPoint, "BatterPointUI");
		this.ballPickerUI = this.LoadUI<MatchBallPickerUI>(MatchBatterUI.MatchUI.BallPicker, "BallPickerUI");
		this.formShiftUI = this.LoadUI<GameFormShiftUI>(MatchBatterUI.MatchUI.FormShift, "FormShiftUI");
		this.swingTimingUI = this.LoadUI<GameSwingTimingUI>(MatchBatterUI.MatchUI.SwingTiming, "SwingTimingUI");
		if (this.joystickUI != null)
		{
			this.joystickUI.isReleaseReset = true;
			this.joystickUI.onBeginEvent = new Action<Joystick_N.Result>(this.OnStickPressed);
			this.joystickUI.onMoveEvent = new Action<Joystick_N.Result>(this.OnStickDragging);
			this.joystickUI.onEndEvent = new Action<Joystick_N.Result>(this.OnStickReleased);
		}
		if (this.button_Swing != null)
		{
			this.button_Swing.onPress = new Action(this.OnSwing);
			this.button_Swing.onActive = new Action<MatchControlButtonItem, Match.StateType>(this.SetActive_ButtonSwing);
			this.button_Swing.SetLabel(910023);
		}
		if (this.button_ZoneBatting != null)
		{
			this.button_ZoneBatting.onActive = new Action<MatchControlButtonItem, Match.StateType>(this.SetActive_ButtonZoneBatting);
			this.button_ZoneBatting.onClick = new Action(this.OnZoneBattingSet);
			// A zone-batting click first flips the setting and then refreshes the button sprite,
			// joystick and aiming point; the direct call below applies the saved setting once at
			// start.
			this.button_ZoneBatting.onClick += new Action(this.OnZoneBattingChange);
			this.button_ZoneBatting.SetLabel(910024);
			this.OnZoneBattingChange();
		}
		if (this.button_LBunt != null)
		{
			this.button_LBunt.onPress = new Action(this.OnLBuntPress);
			this.button_LBunt.onRelease = new Action(this.OnLBuntRelease);
			this.button_LBunt.onActive = new Action<MatchControlButtonItem, Match.StateType>(this.SetActive_BuntButton);
			this.button_LBunt.SetLabel(910025);
		}
		if (this.button_RBunt != null)
		{
			this.button_RBunt.onPress = new Action(this.OnRBuntPress);
			this.button_RBunt.onRelease = new Action(this.OnRBuntRelease);
			this.button_RBunt.onActive = new Action<MatchControlButtonItem, Match.StateType>(this.SetActive_BuntButton);
			this.button_RBunt.SetLabel(910026);
		}
	}

	public override void Clear()
	{
		this.joystickUI = null;
		this.strikeZoneUI = null;
		this.controlButtonUI = null;
		this.batterPointUI = null;
		this.ballPickerUI = null;
		this.formShiftUI = null;
		this.stateUIs.Clear();
		this.stateUIs = null;
		base.Clear();
	}

	public override void SetActive(bool value)
	{
		if (base.isActive == value)
		{
			return;
		}
		base.SetActive(value);
	}

	public void Update()
	{
		if (this.joystickUI != null)
		{
			this.joystickUI.Refresh();
		}
	}

	private T LoadUI<T>(MatchBatterUI.MatchUI type, string path) where T : UIBase
	{
		// Active places the panel in the slot numbered by the enum value. GetComponent looks for
		// the state interface on the panel's object; panels without it are loaded but get no state
		// events.
		T t = base.Active<T>((int)type, new UIResc(path), null, true, false);
		if (this.stateUIs != null)
		{
			Match.IGameStateUI igameStateUI;
			if (t != null)
			{
				igameStateUI = t.GetComponent<Match.IGameStateUI>();
			}
			else
			{
				igameStateUI = null;
			}
			Match.IGameStateUI igameStateUI2 = igameStateUI;
			if (igameStateUI2 != null)
			{
				this.stateUIs.Add(igameStateUI2);
			}
		}
		return t;
	}

	private void OnStickPressed(Joystick_N.Result result)
	{
		if (this.button_ZoneBatting != null)
		{
			// The zone-batting button is hidden while the stick is held, and on release it is
			// restored by the current state's rule.
			UIUtil.SetActive(this.button_ZoneBatting, false);
		}
		if (this.joystickUI != null)
		{
			this.joystickUI.MoveStick(result.deltaPosition);
		}
		this.batterPointUI.Refresh(result.deltaPosition);
	}

	private void OnStickDragging(Joystick_N.Result result)
	{
		if (this.joystickUI != null)
		{
			this.joystickUI.MoveStick(result.deltaPosition);
		}
		this.batterPointUI.Refresh(result.deltaPosition);
	}

	public void OnStickReleased(Joystick_N.Result result)
	{
		if (this.button_ZoneBatting != null)
		{
			Match.StateType gameState = this.gameMgr.GetGameState();
			this.SetActive_ButtonZoneBatting(this.button_ZoneBatting, gameState);
		}
		// With no joystick the aiming point is still recentred; with one, it is recentred only if
		// the joystick is enabled, so after a swing disables the stick the marker stays where it
		// was.
		bool flag = true;
		if (this.joystickUI != null)
		{
			flag = this.joystickUI.isEnable;
			this.joystickUI.MoveStick(Vector3.zero);
		}
		if (this.batterPointUI != null)
		{
			if (flag)
			{
				this.batterPointUI.Refresh(Vector2.zero);
			}
		}
	}

	private void OnReady()
	{
		this.gameInterface.OnBatterReady();
	}

	public void OnSwing()
	{
		// The marker's NGUI position is converted to the game world and stored in game info before
		// the swing command is sent; with no marker the origin is stored.
		this.gameInfo.hitIndicatorPos = ((!(this.batterPointUI == null)) ? Match.GameUtil.NGUIWorldToWorld(this.batterPointUI.transform.position) : Vector3.zero);
		this.gameInterface.OnSwing(false);
		// After the swing the joystick stays enabled only if no swing is registered and zone
		// batting is off.
		this.joystickUI.SetEnable(!this.gameInfo.isSwing && !this.isZoneBatting);
	}

	public void SetZoneBatting(bool btrue)
	{
		this.isZoneBatting = btrue;
		this.OnZoneBattingChange();
	}

	private void OnZoneBattingSet()
	{
		bool bFlag = true;
		// XOR with true flips the setting.
		this.isZoneBatting ^= bFlag;
	}

	private void OnZoneBattingChange()
	{
		if (this.button_ZoneBatting != null)
		{
			// IN_BTN_1_2 marks zone batting as on and IN_BTN_1_1 as off.
			this.button_ZoneBatting.SetSprite((!this.isZoneBatting) ? "IN_BTN_1_1" : "IN_BTN_1_2");
		}
		if (this.joystickUI != null)
		{
			this.joystickUI.SetEnable(!this.isZoneBatting);
			this.joystickUI.SetActive(!this.isZoneBatting);
		}
		if (this.batterPointUI != null)
		{
			this.batterPointUI.Refresh(Vector2.zero);
			this.batterPointUI.SetZoneBatting(this.isZoneBatting);
		}
	}

	private void OnLBuntPress()
	{
		this.OnBuntPress(Match.BuntType.Left);
	}

	private void OnLBuntRelease()
	{
		this.OnBuntRelease(Match.BuntType.Left);
	}

	private void OnRBuntPress()
	{
		this.OnBuntPress(Match.BuntType.Right);
	}

	private void OnRBuntRelease()
	{
		this.OnBuntRelease(Match.BuntType.Right);
	}

	private void OnBuntPress(Match.BuntType type)
	{
		this.gameInterface.OnPressBunt(type);
		if (this.batterPointUI != null)
		{
			// The aiming point is hidden while a bunt is held; on release it is shown again by the
			// current state's rule.
			this.batterPointUI.SetActive(false);
		}
	}

	private void OnBuntRelease(Match.BuntType type)
	{
		this.gameInterface.OnReleaseBunt(type);
		if (this.batterPointUI != null)
		{
			this.batterPointUI.SetActive(this.gameMgr.GetGameState());
		}
	}

	public void OnCamChange(object[] args)
	{
		// After a camera change the strike zone is redrawn and the marker's cached screen centre
		// is recomputed, so the marker stays aligned with the zone.
		if (this.strikeZoneUI != null)
		{
			this.strikeZoneUI.Refresh();
		}
		if (this.batterPointUI != null)
		{
			this.batterPointUI.Reposition();
		}
	}

	public void OnEnter(Match.StateType state)
	{
		// Children get OnEnter only when this panel has just become active.
		this.SetActive(state);
		if (!base.isActive)
		{
			return;
		}
		if (this.stateUIs != null)
		{
			this.stateUIs.OnEnter(state);
		}
	}

	public void OnUpdate(Match.StateType state)
	{
		if (this.stateUIs != null)
		{
			this.stateUIs.OnUpdate(state);
		}
	}

	public void OnExit(Match.StateType state)
	{
		if (this.stateUIs != null)
		{
			this.stateUIs.OnExit(state);
		}
	}

	public void SetActive(Match.StateType state)
	{
		bool flag = false;
		switch (state)
		{
		case Match.StateType.PitchAndSteal:
		case Match.StateType.ThrowWait:
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
		case Match.StateType.ThrowEnd:
			// The batting UI shows only in these five pitch-cycle states, and only when the
			// attacking team is the local player's.
			if (this.gameMgr.attackTeam.isMyTeam)
			{
				flag = true;
			}
			break;
		}
		base.SetActive(flag);
	}

	private void SetActive_ButtonSwing(MatchControlButtonItem item, Match.StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
			// Swing is offered only while the pitch starts or is in flight, and not when the hit
			// result is Balls.
			bActive = (this.gameInfo.hitResult != Match.HitResult.Balls);
			break;
		}
		if (item != null)
		{
			item.SetActive(bActive);
		}
	}

	private void SetActive_ButtonZoneBatting(MatchControlButtonItem item, Match.StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case Match.StateType.PitchAndSteal:
			bActive = true;
			break;
		case Match.StateType.ThrowWait:
			// While the joystick is being dragged, the toggle is hidden in ThrowWait and
			// ThrowStart. During Throw, and in a Ball or Strike ThrowEnd, it shows only when
			// isHomerun is set.
			bActive = !this.isJoystickMove;
			break;
		case Match.StateType.ThrowStart:
			bActive = (!this.isJoystickMove && this.gameInfo.hitResult != Match.HitResult.Balls);
			break;
		case Match.StateType.Throw:
			bActive = (this.gameMgr.isHomerun && !this.isJoystickMove);
			break;
		case Match.StateType.ThrowEnd:
			if (this.gameInfo.hitResult == Match.HitResult.Ball || this.gameInfo.hitResult == Match.HitResult.Strike)
			{
				bActive = this.gameMgr.isHomerun;
			}
			break;
		default:
			bActive = false;
			break;
		}
		if (item != null)
		{
			item.SetActive(bActive);
		}
	}

	private void SetActive_BuntButton(MatchControlButtonItem item, Match.StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
			// Bunts are offered only while the pitch starts or is in flight, and never when
			// isHomerun is set or the result is Balls.
			bActive = (!this.gameMgr.isHomerun && this.gameInfo.hitResult != Match.HitResult.Balls);
			break;
		}
		if (item != null)
		{
			item.SetActive(bActive);
		}
	}

	/// <summary>
	/// Slot indices for LoadUI; the seven entries before Max match the NewBases(7) call.
	/// </summary>
	private enum MatchUI
	{
		Joystick,
		StrikeZone,
		ControlButton,
		BattingPoint,
		BallPicker,
		FormShift,
		SwingTiming,
		Max
	}
}
