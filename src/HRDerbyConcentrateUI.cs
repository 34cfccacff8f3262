/*
 * Shows the batter's concentration gauge anchored at the strike zone's vertical centre. The bar
 * turns red and a warning group appears once the value falls to half of the table's focus maximum
 * or below. Visibility follows the game state, and the gauge is refreshed on Init and on each
 * state entry that leaves it visible.
 */
using UnityEngine;
using Match;

public class HRDerbyConcentrateUI : UIBase, IGameStateUI
{
	[SerializeField] private UIProgressBar	progress_Concentrate	= null;

	[SerializeField] private UISprite		sprite_Foreground		= null;

	[SerializeField] private GameObject		goWarningGroup			= null;

	#region Framework
	public override void Init()
	{
		base.Init();

		Refresh();

		SetStaticUI();
	}
	#endregion

	#region UI
	public void Refresh()
	{
		RefreshPosition();
		float maxFocusValue = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.Focus_Max);
		// The fill is the current concentrate over Focus_Max; for example, 30 of 100 gives 0.3,
		// which shows a red bar and the warning group.
		float per = hrDerby.info.concentrate / maxFocusValue;

		SetWarningActive(per);

		UIUtil.SetProgressBar(progress_Concentrate, per);
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_Focus",		910112);
		UIUtil.SetLabel(transform, "Label_DescTop",		910336);
		UIUtil.SetLabel(transform, "Label_DescBottom",	910337);
	}

	void SetWarningActive(float per)
	{
		// The threshold is inclusive: exactly 0.5 already counts as a warning.
		bool	warning = (per <= 0.5f) ? true : false;
		
		UIUtil.SetActive(goWarningGroup, warning);
		UIUtil.SetSprite(sprite_Foreground, GetForegroundName(warning));
	}

	string GetForegroundName(bool bWarning)
	{
		return bWarning ? "HOMERUN_GAUGE_RED" : "HOMERUN_GAUGE_GREEN";
	}

	#endregion

	#region Game
	void RefreshPosition()
	{
		// 스트라이크 존 상하 중앙
		float posY = GameConfigTBL.GetData(GameConfigType.StrikeZonePosY);

		// The gauge is placed by converting the strike zone height from game world to screen and
		// then to NGUI world coordinates, and it only moves when Refresh runs.
		Vector3 world = new Vector3(0f, posY, 0f);

		// 스크린 좌표 변환
		Vector3 screen = GameUtil.GameWorldToScreen(world);
		// NGUI 좌표 변환
		Vector3 ngui = GameUtil.ScreenToNGUIWorld(screen);

		// 위치 설정
		transform.position = ngui;
	}

	#endregion

	#region IState
	public void OnEnter(StateType state)
	{
		SetActive(state);
		if(isActive == false)
			return;
		Refresh();
	}

	public void OnUpdate(StateType state)
	{
	}

	public void OnExit(StateType state)
	{
	}

	public void SetActive(StateType state)
	{
		SetActive(IsActiveState(state));
	}

	bool IsActiveState(StateType state)
	{
        switch (state)
        {
        case StateType.PitchAndSteal:
        case StateType.ThrowWait:
        case StateType.ThrowStart:
        case StateType.ThrowEnd:
            return true;
        case StateType.TurnEnd:
            // TurnEnd keeps whatever visibility the previous state left, and Throw shows the gauge
            // only at the VeryEasy game level.
            return isActive;
        case StateType.Throw:
            return dataMgr.setInfo.gameLevel == GameLevel.VeryEasy;
        default:
            break;
        }
		return false;
	}

	#endregion

	#region Property
	GameManager		gameMgr					{ get { return Match.Instance.gameMgr; } }
	DataManager		dataMgr					{ get { return Match.Instance.dataMgr; } }
	HRDerby			hrDerby					{ get { return dataMgr.hrDerby; } }
	#endregion
}
