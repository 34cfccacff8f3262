/*
 * Page that shows player growth after a match reward. Init labels the Next button and builds the
 * growth panel, and Apply hands that panel the reward with OnClickGrow as its callback. Clicks are
 * forwarded to the onClickNext and onClickGrow delegates that the owning scene assigns.
 */
using UnityEngine;

public class VersusMatchResultGrowUI : UIBase
{
	public	MatchResultGrowthUI		uiGrowth		{ get; set; }

	[SerializeField] UILabel			label_Next		= null;
    public dgOnUIEvent onClickNext { get; set; }

	[SerializeField] GameObject			goRoot_growth 		= null;
	[SerializeField] GameObject			goPrefab_growth		= null;
    public dgOnUIEventArg1 onClickGrow { get; set; }
	
	public override void Init()
	{
		base.Init ();

		UIUtil.SetLabel( label_Next , 910901 , null );
		uiGrowth = MakeUI<MatchResultGrowthUI>	( goRoot_growth 
				, new UIResc( "Match/MatchResultGrowthUI" , goPrefab_growth ) , true , false );
	}

	public override void Clear() 
	{
		uiGrowth = null;
		onClickNext = null;
        onClickGrow = null;
		base.Clear();
	}

	/// <summary>
	/// Returns false when Init has not built the panel or Clear has dropped it, and the result
	/// scene then skips this page.
	/// </summary>
	public bool Apply( Match.GameReward reward )
	{
		if ( null == uiGrowth ) 
			return false;

		uiGrowth.Apply ( reward, OnClickGrow );
		return true;
	}

	public void OnClickGrow( int uID )
	{
        if (onClickGrow != null)
            onClickGrow(uID);
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound( UIEffectSound.Ok , true , 0.0f , 0.0f );
        if (onClickNext != null)
            onClickNext();
	}
}
