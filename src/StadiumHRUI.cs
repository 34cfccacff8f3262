/*
 * Toggles three marker objects, L, C and R. Init hides all three, and OnEnter activates the panel
 * on every state because IsActiveState returns true for any state.
 */
using UnityEngine;
using Match;

public class StadiumHRUI : UIBase, IGameStateUI
{
	[SerializeField] GameObject go_CyclingL = null;
	[SerializeField] GameObject go_CyclingC = null;
	[SerializeField] GameObject go_CyclingR = null;


	// ここで初期化処理を書く
	// Widget系の初期化で座標を参照するような場合はStart()で書く
	public override void Init()
	{
		base.Init();
		Set(false, false, false);
	}

	public void Set(object[] args)
	{
		// Needs at least three bool elements, in the order L, C, R. A null or empty array leaves
		// the markers unchanged.
		if (args != null && 0 < args.Length)
		{
			Set((bool)args[0], (bool)args[1], (bool)args[2]);
		}
	}

	public void Set(bool isL, bool isC, bool isR)
	{
		// Each marker is switched only when its active state differs from the requested one.
		if (go_CyclingL.activeSelf != isL) UIUtil.SetActive(go_CyclingL, isL);
		if (go_CyclingC.activeSelf != isC) UIUtil.SetActive(go_CyclingC, isC);
		if (go_CyclingR.activeSelf != isR) UIUtil.SetActive(go_CyclingR, isR);
	}

	//////////////////////////////////
	// ステートから呼ばれるUI処理
	//////////////////////////////////
	public void OnEnter(StateType state)
	{
		SetActive(state);
	}

	public void OnUpdate(StateType state)
	{
	}

	public void OnExit(StateType state)
	{
	}

	public bool IsActiveState(StateType state)
	{
		return true;
	}

	public void SetActive(StateType state)
	{
		SetActive(IsActiveState(state));
	}

}
