/*
 * Holds camera test values. Most of them start from the GameGlobal singleton and are read once,
 * when the component is created, so later changes to GameGlobal are not picked up here.
 */
using UnityEngine;

public class cheat_camera : cheatBase
{

	public float shakeIntensity = 20.0f;
	public int shakeCount = 2;
	public float limitAngleX = Singleton<GameGlobal>.Inst.limitAngleX;
	public float moveCameraY = Singleton<GameGlobal>.Inst.moveCameraY;
	public float fovSpeedMin = Singleton<GameGlobal>.Inst.fovSpeedMin;
	public float fovSpeedMax = Singleton<GameGlobal>.Inst.fovSpeedMax;
	/// <summary>
	/// x holds the minimum and y the maximum.
	/// </summary>
	public Vector2 fovAttack = new Vector2(Singleton<GameGlobal>.Inst.fovAttackMin, Singleton<GameGlobal>.Inst.fovAttackMax);
	public Vector2 fovDefense = new Vector2(Singleton<GameGlobal>.Inst.fovDefenseMin, Singleton<GameGlobal>.Inst.fovDefenseMax);
	public bool  active = false;
	private CheatManager mgr;
}
