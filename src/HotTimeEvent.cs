/*
 * Holds one server-sent hot-time event and turns its raw byte and int fields into a mode category,
 * a tooltip label and a remaining-time label. All display text comes from string tables through
 * Manage.Utility.GetString.
 */
using UnityEngine;
using System;

public class HotTimeEvent
{
	public int nSeq;
	public byte btMode;
	public byte btDetail;
	public int nExpireTime;
	public byte btType;
	public int nValue;
	public byte btPlayType;
	public int nPlayCount;
	public int nMaxCount;
	public int nItemUID;
	public int nItemCount;


    public HotTimeEvent()
    { }
	public void Initialize()
	{        

	}

	/// <summary>
	/// Mode 0 is a season event. Mode 1 with detail 0 or 1 is a versus event. Every other
	/// combination returns None.
	/// </summary>
	public HOTTIME_TYPE GetHotTimeType()
	{
		if( btMode == 0 )
			return HOTTIME_TYPE.Season;
		else if( btMode == 1 )
		{
			if( btDetail == 0 )
				return HOTTIME_TYPE.Versus_Action;
			if( btDetail == 1 )
				return HOTTIME_TYPE.Versus_Simulation;
        }
		
		return HOTTIME_TYPE.None;
	}

	// 핫타임 아이콘에 붙여주는 툴팁 텍스트
	public string GetHotEventName()
	{
		string hotEventName = null;
		// Types other than the three handled leave the result null.
		switch( (HOTTIME_EVENT_TYPE)btType )
		{
		// The multiplier is truncated to an int: nValue 100 gives (200)/100 = 2 and shows X2,
		// while nValue 50 gives 1.5 and shows X1.
		case HOTTIME_EVENT_TYPE.Gold:       hotEventName = string.Format( "[dcdddd]{0} X{1}", Manage.Utility.GetString( 900936 ), (int)( ( 100 + nValue ) / 100.0f ) ); break;       //900936 골드
		case HOTTIME_EVENT_TYPE.EXP:        hotEventName = string.Format( "[dcdddd]{0} X{1}", Manage.Utility.GetString( 900937 ), (int)( ( 100 + nValue ) / 100.0f ) ); break;       //900937 경험치
		case HOTTIME_EVENT_TYPE.PlayCount:  hotEventName = string.Format( "[dcdddd]{0} [d7ff00]{1}[dcdddd]/{2}", Manage.Utility.GetString( 900938 ), nPlayCount, nMaxCount ); break; //900938 플레이 기록
		}
		return hotEventName;
	}
	// 핫타임에 붙여주는 텍스트
	public string GetRemainTime()
	{
		// nExpireTime is read as seconds. 90061 gives 1 day 1 hour and takes the day branch; 3700
		// gives 1 hour 1 minute and takes the hour branch; under an hour only whole minutes are
		// shown, so 59 seconds shows 0.
		TimeSpan remainTime = TimeSpan.FromSeconds( nExpireTime );

		string time = null;
		if( remainTime.Days >= 1 ) time = string.Format( Manage.Utility.GetString( 929006 ), remainTime.Days, remainTime.Hours ) + " " + Manage.Utility.GetString( 900946 );
		else if( remainTime.Hours >= 1 ) time = string.Format( Manage.Utility.GetString( 929007 ), remainTime.Hours, remainTime.Minutes ) + " " + Manage.Utility.GetString( 900946 );
		else time = string.Format( Manage.Utility.GetString( 929008 ), remainTime.Minutes ) + " " + Manage.Utility.GetString( 900946 );

		return time;
	}

}
