using UnityEngine;

public enum EquipEventType
{
	/// <summary>
	/// EquipTranscend is 0 and EquipExpUp is 1.
	/// </summary>
	EquipTranscend, // 초월
	EquipExpUp      // 경험치업 이벤트
}
