/*
 * Holds one notice entry keyed so that general and club notice types do not collide. General types
 * map to type + 1 and club types to (type + 1) shifted left by 16; for example, value 3 gives 4
 * and 262144. The ranges stay apart while general type values stay below 65535. typeNO keeps the
 * raw enum value.
 */
using UnityEngine;
public class NoticeData
{
    public int Key;
    public int typeNO;
    public bool isActive;
    public int noticeVal;
    public NoticeData(NoticeType type, int val = 0)
    {
        Key = MakeKey(type);
        typeNO = (int)type;
        isActive = false;
        noticeVal = val;
    }
    public NoticeData(ClubNoticeType type, int val = 0)
    {
        Key = MakeKey(type);
        typeNO = (int)type;
        isActive = false;
        noticeVal = val;
    }
    public NoticeData(NoticeType type, bool bActive = false)
    {
        Key = MakeKey(type);
        typeNO = (int)type;
        isActive = bActive;
        noticeVal = 0;
    }
    public NoticeData(ClubNoticeType type, bool bActive = false)
    {
        Key = MakeKey(type);
        typeNO = (int)type;
        isActive = bActive;
        noticeVal = 0;
    }
    public static int MakeKey(NoticeType type)
    {
        return (int)type + 1;
    }
    public static int MakeKey(ClubNoticeType type)
    {
        return ((int)type + 1) << 16;
    }
}
