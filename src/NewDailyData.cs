/*
 * Tracks the daily attendance and mission progress offered to new and returning users. Apply
 * copies a server snapshot into the counters and restarts an expiry timer whose remaining time
 * endDate exposes. The maximum gift and mission counts are not stored; they are read from the gift
 * and mission tables for the current term and user case on every access. From these,
 * isComebackBenefitEnd and CheckNewDailyPopup decide whether the benefit is finished and whether
 * its popup should show, and single setters adjust counts between snapshots.
 */
using System;

public class NewDailyData
{
    /// <summary>
    /// 혜파택 공개 상태 값
    /// </summary>
    public enum BenefitState
    {
        none = 0,   // 공개기간이 아님
        active = 1,   // 복귀자/신규 일일 출석부 활성화
        unactive = 2    //복귀자/신규 일일 출석부 비활성화
    }

    /// <summary>
    /// 유저가 누구냐~
    /// 신규유저와 복귀 유저를 구분하기 위한 결정키
    /// </summary>
    public enum UserCase
    {
        BASIC = 0, 
        NEW = 1,
        RETURN = 2
    }

    public byte loginCnt { get; private set; }     // 출석 일차
    public byte term { get; private set; }         // 몇차출석부?
    public byte userCase { get; private set; }     // 유저상태
    public TimeSpan endDate { get { return expireTimer.remainTime; } }

    public byte attend_RecvCount { get; private set; }   // 보상을 받은 날 ( 신규/복귀 공용 )
    public byte mission_ClearCount { get; set; }   // 미션 클리어 수 ( 신규/복귀 공용 )
    public byte mission_RecvCount { get; private set; }      // 미션 보상을 받은 갯수 ( 신규/복귀 공용 )
    public byte mission_Current { get; private set; }        // 현재 미션이 열려있는 상태값


    public int giftMaxCnt { get { return GetGiftMaxCnt(userCase); } }
    public int missionMaxCnt { get { return GetMissionMaxCnt(userCase); } }
    public bool isRecvDailyGift { get; private set; }    // 현재 일차 일일 출석부를 완료했는가
    /// <summary>
    /// Ends only when received gifts reach giftMaxCnt and received mission rewards reach
    /// missionMaxCnt, so 7 of 7 gifts with 4 of 5 missions has not ended. Both maxima being 0
    /// counts as ended.
    /// </summary>
    public bool isComebackBenefitEnd { get { return (giftMaxCnt > attend_RecvCount || missionMaxCnt > mission_RecvCount) ? false : true; } }

    private ExpireTimer expireTimer;

    public void Apply(byte btCase, byte btLoginCnt, int remainTime, byte nAttend_RecvCount, byte nMission_ClearCount, byte nMission_RecvCount, byte nMission_Current)
    {
        // Passes the current isRecvDailyGift and term back in, so this overload refreshes the
        // counters without changing those two.
        Apply(btCase, btLoginCnt, remainTime, nAttend_RecvCount, nMission_ClearCount, nMission_RecvCount, nMission_Current, isRecvDailyGift, term);
    }

    public void Apply(byte btCase, byte btLoginCnt, int remainTime, byte nAttend_RecvCount, byte nMission_ClearCount, byte nMission_RecvCount, byte nMission_Current, bool bRecvDailyGift, byte btTerm)
    {
        userCase = btCase;
        loginCnt = btLoginCnt;

        attend_RecvCount = nAttend_RecvCount;
        mission_ClearCount = nMission_ClearCount;
        mission_RecvCount = nMission_RecvCount;
        mission_Current = nMission_Current;

        isRecvDailyGift = bRecvDailyGift;
        term = btTerm;

        // Each Apply restarts the countdown from remainTime, which endDate then reports.
        expireTimer.Active(remainTime);   //Remain Time
    }

    public bool CheckNewDailyPopup()
    {
        // Only new or returning users can get the popup, and only while the benefit is unfinished
        // and today's gift is unclaimed; in that case the notice mark state decides.
        if (userCase == (byte)UserCase.NEW || userCase == (byte)UserCase.RETURN)
        {
            if (!isComebackBenefitEnd && !isRecvDailyGift)
                return Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.NewDailyAttend);
        }
        return false;
    }

    public void SetRecvDailyGiftState(bool state)
    {
        isRecvDailyGift = state;
    }

    public void RefeshMissionRecvCnt()
    {
        // Raises the received count by one only while it is below mission_Current, so it never
        // passes the number of opened missions.
        if (mission_RecvCount < mission_Current)
        {
            mission_RecvCount = (byte)(mission_RecvCount + 1);
        }
    }


    #region private Method

    //몇일치 보상받아야하는지 가져오기
    int GetGiftMaxCnt(int userType)
    {
        int cnt = 0;
        Singleton<NewDailyGiftTBL>.Inst.GetCount(term, userType, ref cnt);
        return cnt;
    }

    //몇개의 미션을 발급해야하는지 가져오기
    int GetMissionMaxCnt(int userType)
    {
        int cnt = 0;
        Singleton<NewDailyMissionTBL>.Inst.GetCount(term, userType, ref cnt);
        return cnt;
    }

    public static int GetKey(int id, int userType)
    {
        // Puts userType in the low 8 bits and id above them, so id 3 with type 2 gives 770. A
        // userType above 255 would overlap id's bits.
        return (id << 8) | userType;
    }

    public void SetLoginCount(byte count)
    {
        this.loginCnt = count;
    }

    public void SetAttendRecvCount(byte count)
    {
        this.attend_RecvCount = count;
    }
    #endregion

}
