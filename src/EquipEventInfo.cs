using UnityEngine;

public class EquipEventInfo
{
    public EquipEventInfo(byte evType, int evValue, int _remainSecond)
    {
        eventType = evType;
        eventValue = evValue;
        remainSecond = _remainSecond;
        // The timer starts counting from construction, not from when the event is stored.
        expireTimer.Active(_remainSecond);
    }

    // from server -----
    public byte  eventType	= 0;        // 아이템 장착 보너스 이벤트 타입
    public int   eventValue	= 0;        // 아이템 장착 보너스 이벤트 값
    public int   remainSecond = 0;      // 아이템 장착 보너스 이벤트 시간 (남은 초 단위)
    public ExpireTimer expireTimer = new ExpireTimer();

    /// <summary>
    /// Integer division by 100, so 250 gives 2 and 99 gives 0.
    /// </summary>
    public int eventAmount { get { return 0 == eventValue ? 0 : eventValue / 100; } }
    public bool isEvent { get { return false == expireTimer.isExpire; } }
}
