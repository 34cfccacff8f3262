using UnityEngine;

/// <summary>
/// Distances are in world units and times in seconds; these fixed values are used in place of table
/// data.
/// </summary>
public class AttackerConst_No_TBL {

	// 시작값
	public const float	g_fBaseReachMotionCheckDist = 7.0f;

	// 리드시 베이스로부터 어느정도 떨어지면 AI 발동가능하지...
	public const float	g_fLeadDefaultDist = 3.0f;

	// 리드홀드후 슬라이딩으로 구르다 일어나는 거리
	public const float	g_fLeadReturnSlidingDist = 4.0f;


	/// <summary>
	/// Second sliding-return distance, one unit beyond g_fLeadReturnSlidingDist.
	/// </summary>
	public const float	g_fLeadReturnSlidingDist2 = 5.0f;

	// 이건 구체적으로 좀 따지자 이런 뜻에서 이렇게 하는듯..
	public const float	g_finish_safeDist	= 1.5f;

	// 단순 오버런 취소 거리에 대한 값..
	public const float	g_overrun_return1Dist = 1.7f;
	/// <summary>
	/// The two overrun-return distances give a short and a long case, 1.7 and 4.0.
	/// </summary>
	public const float	g_overrun_return2Dist = 4.0f;

	public const float	g_sld_head_firstDist = 5.0f;
	public const float	g_sld_bent_legDist = 3.5f;

	public const float g_sld_base_touchHBDist = 5.0f;
	public const float g_sld_bent_legHB_3BDist = 3.5f;
	public const float g_sld_bent_legHB_1BDist = 3.5f;
	public const float g_sld_head_firstHBDist = 5.0f;

	public const float	g_lead_slidingDist = 3.5f;
	public const float	g_lead_crabjumpDist	= 0.3f;
	public const float g_lead_standDist = 5.0f;
	public const float g_lead_stand_TagUpDist = 0.75f;
	/// <summary>
	/// Distance from the target at which a running move stops.
	/// </summary>
	public const float g_move_stopDist = 1.8f;

	public const float g_breakRunDist = 0.2f;

	public const float g_baseIn_normalDist = 5.5f;

	public const float g_fullRun_HBDist = 0.1f;

	public const float g_finish_safe_normalDist = 0.1f;

	//////////////// (타임값)

	// 홈런타자일경우 최대로 멈춰 베이스를 바라볼수 있는 시간길이?!
	public const float g_fBaseReachMotionSlidingCheck = 20.0f;

	// 이시간내에 오버런이 안되면 반드시 홈으로 돌아가야 하는 오버런 타입..?!(롱히 BAD라고 추정..)
	public const float g_fMustOverrunpathRunHitLR = 40.0f;

	// 리드홀드후 백으로가기로했을때 슬라이딩하고 이거시간만큼은 무조건 크랩으로 하도록..
	public const float g_LeadReturnCrabTime = 1.3f;

	// 전원
	public const float g_homebaseEnoughReachTime = 8.0f;
	public const float g_AIOverrunCheckFadeTime = 5.0f;
	public const float g_CompeteTime = 0.3f;

	// 슬라이딩 복귀 시간
	public const float g_LeadAddBackTime = 1.0f;

	/////////////// 몇가지 거리만 가지고 셋팅하는양..

	// 오버런거리계산 호흡
	public const float	g_OverrunDistCheckSectionCount = 20.0f;

	// 최종 거리로 되돌아가기 하지 않고 너무 들어왔으면 자연스럽게 걸어서 최종거리로 가자!!
	public const float	g_runSlowmovePosRotTime = 0.8f;

	// 대주자에서만 사용함.. 한션을 가고 못가고 체크하는데 체크하고 가는시간.. 걸어서로 변경후 이시간
	public const float	g_walkTo1BRotTime = 0.6f;

	/////////////////////// 무조건 체크하여 보내는부분..

	public const float	g_HoldStealDelay = 0.5f;



	// ht을 사용 efft체크에서 사용.. 
	public const float	g_CompeteCameraMinDistance = 6.0f;
}
