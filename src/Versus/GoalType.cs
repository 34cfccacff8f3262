using System;

namespace Versus
{
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    //모드타입
    public enum eModeType
    {
        /// <summary>
        /// Max is 3, the count of the three modes.
        /// </summary>
        Action = 0,
        Simulation = 1,
        Friendly = 2,
        Max = 3,
    }

    //리그결과 수치
    public enum GoalType
    {
        /// <summary>
        /// Values are explicit and grouped in tens: 1 to 2 team results, 11 to 15 team batting, 21
        /// to 25 team pitching, 31 to 35 batter, 41 to 45 pitcher. Value / 10 gives the group, so a
        /// new goal belongs in its group's range.
        /// </summary>
        Team_WIN = 1, // 팀 - 승.
        Team_Winning = 2, // 팀 - 승점.
        Team_AVG = 11, // 팀 - 팀타율
        Team_HIT = 12, // 팀 - 팀안타
        Team_HR = 13, // 팀 - 팀홈런
        Team_RBI = 14, // 팀 - 팀타점
        Team_RUN = 15, // 팀 - 팀득점
        Team_ERA = 21, // 팀 - 평균자책
        Team_SAVE = 22, // 팀 - 세이브
        Team_P_HIT = 23, // 팀 - 피안타
        Team_P_HR = 24, // 팀 - 피홈런
        Team_SO = 25, // 팀 - 탈삼진
        B_AVG = 31, // 타자 - 타율
        B_HIT = 32, // 타자 - 안타
        B_HR = 33, // 타자 - 홈런
        B_RBI = 34, // 타자 - 타점
        B_SB = 35, // 타자 - 도루
        P_WIN = 41, // 투수 - 승
        P_SAVE = 42, // 투수 - 세이브
        P_IP = 43, // 투수 - 투구이닝
        P_SO = 44, // 투수 - 탈삼진
        P_HOLD = 45, // 투수 - 홀드
    }

    //이닝 결과 타입
    public enum eInningType
    {
        /// <summary>
        /// Each value equals its inning count, so (int)Inning6 is 6.
        /// </summary>
        Inning1 = 1,
        Inning3 = 3,
        Inning4 = 4,
        Inning6 = 6,
        Inning9 = 9
    }

    //매치 타입
    public enum eMatchResult
    {
        /// <summary>
        /// AwayWin is 0 and HomeWin is 1, and the values are pinned.
        /// </summary>
        AwayWin = 0,
        HomeWin = 1,
        Draw = 2,
    }

    //랭크 종류
    public enum eRankKind
    {
        /// <summary>
        /// Max is 5, the count of ranked kinds.
        /// </summary>
        UserRank = 0,
        UserClass = 1,
        MaxSuccessive = 2,
        HomeRun = 3,
        StrikeOut = 4,
        Max = 5
    }

    //승강 종류
    public enum eBalanceType
    {
        /// <summary>
        /// Values are pinned from 0.
        /// </summary>
        Rank = 0,
        Challenger = 1,
        Demotion = 2
    }

    //기록타입
    public enum eModeRecordType
    {
        /// <summary>
        /// Values are pinned from 0 to 8, one per record slot.
        /// </summary>
        RankPoint = 0,
        NowRank = 1,
        PrevRank = 2,
        Win = 3,
        Lose = 4,
        Draw = 5,
        Rate = 6,
        NowSuccessiveCount = 7,
        MaxSuccessiveCoun = 8,
    }

    //랭크점수 타입
    public enum eRankRecordType
    {
        /// <summary>
        /// Max is 4, the count of rank record kinds.
        /// </summary>
        UserRank = 0,
        Successive = 1,
        HomeRun = 2,
        StrikeOut = 3,
        Max = 4
    }

    //랭크 타입
    public enum eRankType
    {
        /// <summary>
        /// Max is 5. Its order matches eRankKind, but each name has its own value.
        /// </summary>
        RankPoint = 0,
        ClassPoint = 1,
        MaxSuccessive = 2,
        HomeRun = 3,
        StrikeOut = 4,
        Max = 5,
    }

    //상태 관련
    public enum eStatus
    {
        /// <summary>
        /// 홈화면
        /// </summary>
        None = 0,
        /// <summary>
        /// 홈화면
        /// </summary>
        Main = 1,
        /// <summary>
        /// 친선전 방장단계
        /// </summary>
        FriendlyHost = 11,
        /// <summary>
        /// 친선전 방장이 아닌 사람이 들어온경우
        /// </summary>
        FriendlyWait = 12,
        /// <summary>
        /// 친선전 결과확인
        /// </summary>
        FriendlyResult = 13,
        /// <summary>
        /// 친선전 응용버전 결과 확인
        /// </summary>
        FriendlyResultEx = 14,
        /// <summary>
        /// 매치(액션 시뮬레이션) 진입단계
        /// </summary>
        MatchStart = 21,
        /// <summary>
        /// 챔피언 응용
        /// </summary>
        MatchFinish = 22,
        /// <summary>
        /// 매치결과확인
        /// </summary>
        MatchResult = 23,
        /// <summary>
        /// 클래스결정전? 승격전있으면 나타나는곳
        /// </summary>
        MatchResultEx = 24
    }
    public enum eRecordPage // 레코드 페이지 타입(tab)
    {
        /// <summary>
        /// TeamRecord is 0, so it is the default tab.
        /// </summary>
        TeamRecord,
        PitcherRecord,
        BatterRecord
    }

    // 결과 보상 타입
    public enum eMatchRewardType
    {
        /// <summary>
        /// Result is 0.
        /// </summary>
        Result, // 승/패/무
        Content, // 콘텐츠 보상
        Addition, // 보상
        Select, // 고르기
    }

    // Etc
    public enum Const
    {
        /// <summary>
        /// These limits are read as ints, 10 and 60. The unit comes from the code that counts down
        /// the timer.
        /// </summary>
        WaitRoomWaitTime = 10,    // 대전대기 타이머 최대 시간
        FriendInviteWaitTime = 60,    // 친구로 불어와서 방장의 응답을 기다릴때 타이머 최대시간
    }
}
