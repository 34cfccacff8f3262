/*
 * Sizes two bar sprites as fractions of the empty bar's width, which is cached at Start.
 */
using UnityEngine;

public class TrainingGaugeUI : UIBase 
{
	[SerializeField] private UISprite	sprite_empty;
	[SerializeField] private UISprite	sprite_Normal;
	[SerializeField] private UISprite	sprite_Item;

	private float maxLength;

	public void Init()
	{
		if( null != sprite_empty)
			maxLength = sprite_empty.width;
	}
	
	public void Apply(int normalValue, int itemValue)
	{				
	}
	
	public void Apply(float normalpercent, float itempercent)
	{	
		if( null != sprite_Normal ) sprite_Normal.width 	= GetWidthforPercent(normalpercent);
		if( null != sprite_Item ) sprite_Item.width 	= GetWidthforPercent(itempercent);
	}
	
	/// <summary>
	/// With maxLength 200, a percent of 0.5 gives 100 and 1.3 is clamped to give 200; calls made
	/// before Start see maxLength 0 and give 0.
	/// </summary>
	private int GetWidthforPercent(float percent)
	{
		if(1.0f < percent)
			percent = 1.0f;
	
		return (int)(maxLength * percent);
	}
	
	private void Start()
	{
		Init ();	
	}
}
