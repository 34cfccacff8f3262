//===================================================
//기능					:	재화 타입
//최초작성일			:	2015.08.07
//특이사항				:	없음.
//최종수정일			:	2015.08.07
//===================================================
public enum E_GAME_MONEY
{
	/// <summary>
	/// eGM_MAX is 3 and counts the three currency types.
	/// </summary>
	eGM_POINT,
	eGM_CASH,
	eGM_MILEAGE,
	eGM_MAX
}

/// <summary>
/// eNAT_IPADDRESS is 0 and eNAT_DOMAIN is 1.
/// </summary>
internal enum E_NETWORK_ADDRESS_TYPE
{
	eNAT_IPADDRESS,			// IP 주소
	eNAT_DOMAIN,			// 도메인
}
