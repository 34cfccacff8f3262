/*
 * Builds one entry per row of the direct-shop define table and attaches to each its mission list,
 * its goods record and its purchase progress. Goods and purchase records arrive separately and are
 * matched by package UID. The list is re-sorted after each such update. Initialize has to run
 * first, and the tables it reads must already be loaded. IsEnableTakeMissionReward then reads an
 * entry's list row and progress to decide how one weekly reward step is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class PackagePurchaseData
{
//패키지 정보	int	판매중인 패키지 상품 번호 0:없 음	
public int			nMissionProductUID;
//달성 현황각 주차 기준 달성 현황	int	누적 달성 현황 확인용 기준 수	
public int			nCurrentAchievementCount;
//(주단위)패키지 보상 진행 주차수	byte	보상 진행 현황 확인용 기준 수, 255 최종 단계 종료	
public byte			btCurrentRecvCount;
//(일단위)만료 시간	timet	(일단위) 일까지 받을 수 있음. 만료 시간 기준	
public ExpireTimer	expireTime;
public bool			isPurchased;

public PackagePurchaseData()
{
	nMissionProductUID = 0;
	nCurrentAchievementCount = 0;
	btCurrentRecvCount = 0;
	expireTime = new ExpireTimer();
	isPurchased = false;
}
/// <summary>
/// Resets every field and gives the record a new timer object rather than reusing the old one.
/// </summary>
public void Clear()
{
	nMissionProductUID = 0;
	nCurrentAchievementCount = 0;
	btCurrentRecvCount = 0;
	expireTime = new ExpireTimer();     // 중요.
	isPurchased = false;
}
}


public class MissionPackageData
{
public MissionPackageData()
{
	goodsData		= new GoodsData();
	purchaseData	= new PackagePurchaseData();
	lstTBLData		= new List<ShopDirectListData>();
	defineTBLData	= null;
}
/// <summary>
/// A package without define data reports UID 0.
/// </summary>
public int UID { get { return defineTBLData != null ? defineTBLData.packageUID : 0; } }

/// <summary>
/// Complete when the number of mission rows equals the received-step count; for example, 4 rows and
/// btCurrentRecvCount 4.
/// </summary>
public bool isCompletedMission { get { return (lstTBLData.Count != purchaseData.btCurrentRecvCount) ? false : true; } }

public GoodsData						goodsData;
public PackagePurchaseData				purchaseData;
public List<ShopDirectListData>			lstTBLData;			// 리스트 테이블 
public ShopDirectDefineData				defineTBLData;		// 정의 테이블

/// <summary>
/// Order is: unfinished packages before finished ones, then purchased before unpurchased, then
/// lower goods order first. If any purchase or goods record is null, the pair compares equal.
/// </summary>
public static int CompareData( MissionPackageData left, MissionPackageData right )
{
	if ( left.purchaseData == null || right.purchaseData == null ||
		 left.goodsData == null    || right.goodsData == null )
		return 0;		// 이런 상황 없음.

	// 1. 미션 내용이 완료되지않음. (튜토리얼/닫기기능.)
	if( !left.isCompletedMission && right.isCompletedMission )
		return -1;

	// 2. 미션 내용 완료된 상태
	if( left.isCompletedMission && !right.isCompletedMission)
		return 1;

	// 3. 닫기 기능 비활성.
	if ( left.purchaseData.isPurchased && !right.purchaseData.isPurchased )
		return -1;
	if ( !left.purchaseData.isPurchased && right.purchaseData.isPurchased )
		return 1;

	// 4. Position 관리.
	if ( left.goodsData.order < right.goodsData.order )
		return -1;

	if ( left.goodsData.order > right.goodsData.order )
		return 1;

	return 0;
}

}


/// <summary>
/// 다이아몬드 미션 상품 정보를 가지고 있다.
/// </summary>
public class MissionPackageManager : Singleton<MissionPackageManager>
{
List<MissionPackageData> missionPackageList;
public List<MissionPackageData> packageList { get { return missionPackageList; } }		// 특정 상품에서 에러났을 때 사용하면 될 듯..!

public void Initialize()
{
	missionPackageList = new List<MissionPackageData>();
	// Entries follow define-table order, and each one's define row is looked up again by that
	// row's packageUID.
	for ( int i = 0 ; i <  Singleton<ShopDirectDefineTBL>.Inst.tblList.Count ; i++ )
	{
		MissionPackageData data = new MissionPackageData();
		data.defineTBLData = Singleton<ShopDirectDefineTBL>.Inst.GetData( Singleton<ShopDirectDefineTBL>.Inst.tblList[i].packageUID );
		data.lstTBLData = Singleton<ShopDirectListTBL>.Inst.GetMissionListByUID( data.defineTBLData.packageUID );
		missionPackageList.Add( data );
	}
}

public void Destroy()
{
	if( missionPackageList != null )
	{
		missionPackageList.Clear();
		missionPackageList = null;
	}
}

public void Cleanup()
{
	if ( missionPackageList != null )
		missionPackageList.Clear();
}

public void ClearPurchaseData()
{
	if ( packageList != null )
	{
		foreach( var value in packageList )
		{
			if ( value.purchaseData != null )
				value.purchaseData.Clear();
		}
	}
}

/// <summary>
/// The goods record is attached to the first package whose UID equals its itemUID; if none matches,
/// the record is dropped, but the list is still re-sorted.
/// </summary>
public void AddGoodsData( GoodsData data )
{
	if ( data == null || missionPackageList == null )
		return;

	// UID 묶어주기
	foreach( var value in missionPackageList )
	{
		if ( value == null )
			continue;
		
		if ( value.UID == data.itemUID )
		{
			value.goodsData = data;
			break;
		}
	}
	SortList();
}

public void AddPurchaseData( PackagePurchaseData data )
{
	if( data == null || missionPackageList == null )
		return;

	// UID 묶어주기
	foreach( var value in missionPackageList )
	{
		if ( value == null )
			continue;

		if ( value.UID == data.nMissionProductUID )
		{
			// The old purchase record is reset before the new one takes its place in the package.
			value.purchaseData.Clear();
			value.purchaseData = data;
			break;
		}
	}
	SortList();
}

public void RefreshPurchaseData( int uid, byte recvIndex )
{
	if ( missionPackageList == null )
		return;

	foreach( var value in missionPackageList )
	{
		if ( value == null )
			continue;

		if ( value.UID == uid )
		{
			value.purchaseData.btCurrentRecvCount = recvIndex;
			break;
		}
	}
	SortList();
}

/// <summary>
/// Leaves out packages that have no goods item (itemUID 0) and are not purchased, so only packages
/// on sale or already bought are returned.
/// </summary>
public List<MissionPackageData> GetMissionPackageList()
{
	List<MissionPackageData> list = new List<MissionPackageData>();
	if ( missionPackageList != null )
	{
		foreach( var value in missionPackageList )
		{
			if ( value == null )
				continue;

			if ( value.goodsData.itemUID == 0 && value.purchaseData.isPurchased == false )
			{
				continue;
			}
			list.Add( value );
		}
	}
	return list;
}
public MissionPackageData GetMissionPackageDataByUID( int uid )
{
	// A uid of zero or below returns null, so packages without define data, whose UID is 0, are
	// never found here.
	if( uid <= 0 || missionPackageList == null )
		return null;

	foreach( var value in missionPackageList )
	{
		if ( value == null )
			continue;

		if ( value.UID == uid )
		{
			return value;
		}
	}
	return null;
}

/// <summary>
/// step is one-based. Example: if row 2 has an add-clear condition of 20 and a clear condition of
/// 10, achievement 5 leaves 15 &gt; 10 and gives Lock. Achievement 12 leaves 8 and gives Progress.
/// At 20 or more, recv count 2 gives Complete, recv 1 gives Ready_Reward, and recv 0 gives
/// Ready_Over.
/// </summary>
public MissionPackage_StepState IsEnableTakeMissionReward( int uid, byte step )
{
	MissionPackageData data = GetMissionPackageDataByUID( uid );
	if( data == null )
		return MissionPackage_StepState.None;
	
	// 먼저구매하지 않았을 경우 보상 받을 수 있는 경우의 수는 없다.
	if ( !data.purchaseData.isPurchased )
		return MissionPackage_StepState.NotPurchase;

    // A step past the last mission row returns Error before the list is indexed.
    if ( data.lstTBLData.Count < step )
        return MissionPackage_StepState.Error;

	// 현재 진행 주차를 클릭해서 진행 정보를 받아와야 함.
	if ( data.lstTBLData[ step - 1 ].missionAddClearCondition > data.purchaseData.nCurrentAchievementCount )
	{
		int value = data.lstTBLData[ step - 1 ].missionAddClearCondition - data.purchaseData.nCurrentAchievementCount;
		if( value > data.lstTBLData[ step - 1 ].missionClearCondition )		// 잠금 표시
		{
			return MissionPackage_StepState.Lock;
		}
		else		    // 진행 상태.
		{
			return MissionPackage_StepState.Progress;
		}
	}

	// 완료 표시
	if ( step > 0 && data.purchaseData.btCurrentRecvCount >= step )
		return MissionPackage_StepState.Complete;

    // 받지 않은 상태.
	if ( step > 0 && data.purchaseData.btCurrentRecvCount < ( step - 1 ) )
		return MissionPackage_StepState.Ready_Over;
	else
		return MissionPackage_StepState.Ready_Reward;
}

public void RemoveData( int uid )
{
	if ( missionPackageList == null )
		return;

	for( int i = 0 ; i < missionPackageList.Count ; i++ )
	{
		if ( missionPackageList[ i ].UID == uid )
		{
			missionPackageList.RemoveAt( i );
		}
	}
}

/// <summary>
/// Needs Initialize to have run, since missionPackageList is used without a null check.
/// </summary>
public void SortList()
{
	missionPackageList.Sort( MissionPackageData.CompareData );
}
}
