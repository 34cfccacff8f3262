/*
 * Draws the batter's aiming point. It has a marker that follows joystick drag around the
 * strike-zone centre, a bat graphic tilted by the marker's height, a contact box sized from the
 * batter's contact rating against the pitcher's hand, and a power tier icon. OnEnter in
 * PitchAndSteal caches the strike-zone centre's screen position and runs every refresh. Refresh
 * offsets from that cached position, so Reposition must run whenever the camera changes.
 * SetActive(StateType) decides visibility per game state and dims the contact box while the pitch
 * is in flight.
 */
using UnityEngine;

public class MatchBatterPointUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private GameObject object_Bat;

	[SerializeField]
	private UISprite sprite_ContactBox;

	[SerializeField]
	private UISprite[] sprite_PowerPoints;

	/// <summary>
	/// Screen position of the strike-zone centre, cached by Reposition; every Refresh offset is
	/// added to it.
	/// </summary>
	private Vector2 sZoneScreenPos = Vector2.zero;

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

	private Match.Player batter
	{
		get
		{
			return this.gameMgr.attackTeam.curBatter;
		}
	}

	private Match.Player pitcher
	{
		get
		{
			return this.gameMgr.defenseTeam.pitcher;
		}
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void RefreshPowerPoint()
	{
		if (this.sprite_PowerPoints == null || this.sprite_PowerPoints.Length <= 0)
		{
			return;
		}
		float status = this.batter.playerStatus.GetStatus(Match.PlayerStatusType.B_Power);
		for (int i = 0; i < this.sprite_PowerPoints.Length; i++)
		{
			UIUtil.SetActive(this.sprite_PowerPoints[i], false);
		}
		// Exactly one tier sprite is shown, split at 60, 80, 100 and 130; for example a power of
		// 95 shows index 2. The array needs at least five entries.
		if (status <= 60f)
		{
			UIUtil.SetActive(this.sprite_PowerPoints[0], true);
		}
		else if (status <= 80f)
		{
			UIUtil.SetActive(this.sprite_PowerPoints[1], true);
		}
		else if (status <= 100f)
		{
			UIUtil.SetActive(this.sprite_PowerPoints[2], true);
		}
		else if (status <= 130f)
		{
			UIUtil.SetActive(this.sprite_PowerPoints[3], true);
		}
		else
		{
			UIUtil.SetActive(this.sprite_PowerPoints[4], true);
		}
	}

	public void RefreshContactBox()
	{
		if (this.sprite_ContactBox == null)
		{
			return;
		}
		UIUtil.SetActive(this.sprite_ContactBox, !this.gameMgr.isHomerun);
		float status = this.batter.playerStatus.GetStatus((!this.pitcher.isLeftHand) ? Match.PlayerStatusType.B_ContactR : Match.PlayerStatusType.B_ContactL);
		// The contact stat is turned into a ratio between the global status limits and used to
		// lerp between the configured min and max box sizes; the box is a square in game-world
		// units centred on the origin.
		float num = Match.Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, status);
		float data = (float)GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax);
		float data2 = (float)GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin);
		float num2 = Mathf.Lerp(data2, data, num);
		Vector2 v = new Vector3(num2 * -0.5f, num2 * -0.5f);
		Vector2 v2 = new Vector3(num2 * 0.5f, num2 * 0.5f);
		Vector2 v3 = Match.GameUtil.GameWorldToScreen(v);
		Vector2 v4 = Match.GameUtil.GameWorldToScreen(v2);
		// Projecting both corners to screen and scaling by resolutionToWorld turns the world size
		// into sprite dimensions; Abs drops the sign that comes from the corner order.
		Vector2 vector = (v3 - v4) * Match.GameUtil.resolutionToWorld;
		this.sprite_ContactBox.width = Mathf.RoundToInt(Mathf.Abs(vector.x));
		this.sprite_ContactBox.height = Mathf.RoundToInt(Mathf.Abs(vector.y));
	}

	public void Refresh(Vector2 deltaPosition)
	{
		base.transform.position = Match.GameUtil.ScreenToNGUIWorld(this.sZoneScreenPos + deltaPosition * Match.GameUtil.resolutionToNGUI);
		if (this.object_Bat != null)
		{
			Vector3 v = Match.GameUtil.NGUIWorldToWorld(base.transform.position);
			if (this.batter.isLeftHand)
			{
				// The bat tilts with the marker's world height relative to 0.82; left-handed
				// batters get the opposite tilt plus a 180-degree turn about Z, so the bat points
				// the other way.
				this.object_Bat.transform.rotation = new Quaternion(0f, 0f, (0.82f - v.y) * 0.5f, 1f) * new Quaternion(0f, 0f, 1f, 0f);
			}
			else
			{
				this.object_Bat.transform.rotation = new Quaternion(0f, 0f, (v.y - 0.82f) * 0.5f, 1f);
			}
		}
	}

	public void SetZoneBatting(bool bZoneBatting)
	{
		// The marker is hidden while zone batting is on; turning it off re-caches the strike-zone
		// position.
		base.SetActive(!bZoneBatting);
		if (!bZoneBatting)
		{
			this.Reposition();
		}
	}

	public void Reposition()
	{
		this.sZoneScreenPos = Match.GameUtil.GameWorldToScreen(Match.Utility.strikeZoneCenter);
	}

	public void OnEnter(Match.StateType state)
	{
		this.SetActive(state);
		if (state != Match.StateType.PitchAndSteal)
		{
			return;
		}
		this.sZoneScreenPos = Match.GameUtil.GameWorldToScreen(Match.Utility.strikeZoneCenter);
		this.Reposition();
		this.Refresh(Vector2.zero);
		this.RefreshPowerPoint();
		this.RefreshContactBox();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool flag = false;
		switch (state)
		{
		case Match.StateType.PitchAndSteal:
		case Match.StateType.ThrowWait:
			if (!this.gameMgr.isAutoTracking && this.gameInfo.hitResult != Match.HitResult.Balls)
			{
				flag = !this.gameInfo.isBuntReady;
			}
			this.sprite_ContactBox.alpha = 1f;
			break;
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
			if (!this.gameMgr.isAutoTracking && this.gameInfo.hitResult != Match.HitResult.Balls)
			{
				flag = !this.gameInfo.isBuntReady;
			}
			this.sprite_ContactBox.alpha = 0.5f;
			break;
		case Match.StateType.ThrowEnd:
			if (this.gameInfo.hitResult == Match.HitResult.Ball || this.gameInfo.hitResult == Match.HitResult.Strike)
			{
				flag = !this.gameMgr.isAutoTracking;
			}
			if (this.gameInfo.isBuntReady)
			{
				flag = false;
			}
			if (!this.gameInfo.isSwing)
			{
				flag = false;
			}
			break;
		case Match.StateType.TurnEnd:
			flag = base.isActive;
			break;
		}
		base.SetActive(flag);
	}
}
