/*
 * Holds the club mission panel's references for the daily and weekly lists, timers and callbacks;
 * Init only makes sure an item pool exists.
 */
using UnityEngine;

public class ClubMainMissionUI : UIBase
{
	// ============================================
	// unity ui reference
	// ============================================
	[SerializeField] Unit.StringUIs	stringUIs;

	// 일일
	[SerializeField]    UILabel     label_Time;
    [SerializeField]	UIScrollView	sv;
	[SerializeField]	UIGrid			grid;
	[SerializeField]	GameObjectPool  goPool;
	[SerializeField]	GameObject		goPrefab;	// fixed ref
	// 주간
	[SerializeField]    UILabel     label_WeeklyTime;
	[SerializeField]	UIScrollView	sv_Weekly;
	[SerializeField]	UIGrid			grid_Weekly;
    
    private Club.Timer  dayTimer;
    private Club.Timer  weeklyTimer;

	public System.Action<int>		onClickReward	{get;set;}

	public System.Action<int, int>	onClickMove	{get;set;}


	public override void Init()
	{
		base.Init();
	
		// A pool assigned in the inspector is kept; otherwise one is built from goPrefab with
		// sizes 10 and 2.
		if(null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
		}
	}


	public override void Clear ()
	{
		base.Clear ();
	}
}
