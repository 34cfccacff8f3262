/*
 * Shows the device's local hour and minute as two-digit labels, for example 9 becomes "09". The
 * labels refresh every 30 seconds of frame time summed in OnUpdate.
 */
using System;
using UnityEngine;
using Match;

public class StadiumTimeUI : UIBase, IGameStateUI
{
	[SerializeField] UILabel uiLabelHour = null;
	[SerializeField] UILabel uiLabelMinute = null;

	private float fTick;

	// ここで初期化処理を書く
	// Widget系の初期化で座標を参照するような場合はStart()で書く
	public override void Init()
	{
		// Starting at the threshold makes the first OnUpdate write the time at once instead of 30
		// seconds later.
		fTick = 30.0f;
	}

	//////////////////////////////////
	// ステートから呼ばれるUI処理
	//////////////////////////////////
	public void OnEnter(StateType type)
	{
		UIUtil.SetActive(this, true);
	}

	public void OnUpdate(StateType type)
	{
		fTick += Time.deltaTime;
		if (fTick >= 30.0f)
		{
			fTick = 0.0f;
			UIUtil.SetLabel(uiLabelHour, System.DateTime.Now.Hour.ToString("D2"));
			UIUtil.SetLabel(uiLabelMinute, System.DateTime.Now.Minute.ToString("D2"));
		}
	}

	public void OnExit(StateType type)
	{
	}
}
