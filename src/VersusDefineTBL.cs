using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a single settings row; the field comments give each value's meaning and unit.
/// </summary>
public class VersusDefineData
{
    public int rankingSameUserMatch;        // 실시간 랭킹에서 특정 사용자와 대전할 수 있는 횟수
    public int extentionCountInning1;       //  1회 연장전, 하나의 팀만 19 타석 진행
    public int extentionCountInning4;       //  4회 연장전, 하나의 팀만 16 타석 진행
    public int extentionCountInning9;       //  9회 연장전, 하나의 팀만 17 타석 진행
    public int maxVersusTicketCount;        // 대전 티켓의 최대 소지 수
    public int maxRefillTicketCount;        // 24시간 당 티켓을 충전받을 수 있는 최대 횟수
    public int ticketRefillTime;            // 대전 티켓이 1장 충전 될때까지 걸리는 시간 (분 단위)
    public List<ItemUnit> weeklyGoalClearReward;
    public int todayMatchWinPrecent;        // 오늘의 대전 승률 (퍼센트)
    public int todayMatchDrawPrecent;       // 오늘의 대전 무승부 율 (퍼센트)
    public int todayMatchLosePrecent;       // 오늘의 대전 패배 율 (퍼센트)
    public int todayMatchTeamRefreshTime;   // 오늘의 대전 승률 / 남은 대전 횟수가 갱신되는데 필요한 시간 (시간 단위)
    public int rankDefaultPoint;            //  신규 선수 등급(랭킹) 포인트
    public int playCountForDefaultReward;   //  등급 변동에 따른 랭킹 초기화 및 보상 시점 기준이 되는 대전 횟수
    public int rewardGoldWeekly;            //  주간 랭킹 결과에 따른 일일 골드 보상
    public int goldPercentSuccessive;       //  연승에 따른 골드 획득비율 (퍼센트)
    public int aiTeamAddRankPoint;          //  CPU 모드 수행, 또는 랭킹 모드에서 Lv1인 유저가 승리 했을 때 추가 포인트
    public int aiTeamAddGold;               //  CPU 모드 수행, 또는 랭킹 모드에서 Lv1인 유저가 승리 했을 때 추가 골드
    public int matchingLoopCount;           //  Start Loop Matching 이후 CPU 팀과 매칭될 때 까지 걸리는 시간 (초 단위)
    public int nextGroup;                   //  "상위 팀과 하위 팀 매칭 대상을 찾을 때 검색하는 그룹 수
    public int topRankGradeNo;              //  "랭킹 1, 2, 3위 유저의 grade
    public int fullcountPitchingMin;        //  풀카운트 투구할 BALL TIMING 하한선 (단위: 초)
    public int fullcountPitchingMax;        //  풀카운트 투구할 BALL TIMING 상한선 (단위: 초)
    public float matchingSceneCount;        //  매칭 중 화면 표시 카운트

    public VersusDefineData()
    {
        // Capacity 3 matches the three reward pairs read from the file; invalid pairs are left
        // out, so Count can be below 3.
        weeklyGoalClearReward = new List<ItemUnit>(3);
    }
}

public class VersusDefineTBL : Singleton<VersusDefineTBL>, ITable
{
    VersusDefineData vsData;

    public VersusDefineTBL()
    {
        vsData = new VersusDefineData();
    }

    public override string ToString()
    {
        // Shows the default rank point instead of a row count, since this table has only one
        // record.
        return string.Format("VersusDefineTBL({0})", vsData.rankDefaultPoint);
    }

    //-----------------------------------------------------
    // Public Functions
    //-----------------------------------------------------
    public bool Initialize()
    {
        return this.LoadData("TBL", "VersusDefineTBL");
    }

    /// <summary>
    /// Clears the reward list; the other settings stay in place after Destroy and a second
    /// Initialize overwrites them.
    /// </summary>
    public void Destroy()
    {
        vsData.weeklyGoalClearReward.Clear();
    }

    //-----------------------------------------------------
    // Private Functions
    //-----------------------------------------------------
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
        {
            return false;
        }

        string[] tokens;
        // Each row overwrites the same object, so only the last row's scalar values remain, while
        // the reward list grows by up to 3 entries per row.
        while (reader.ReadLine(out tokens))
        {
            int index = 0;

            vsData.rankingSameUserMatch = int.Parse(tokens[index++]); // 실시간 랭킹에서 특정 사용자와 대전할 수 있는 횟수
            vsData.extentionCountInning1 = int.Parse(tokens[index++]); //  1회 연장전, 하나의 팀만 19 타석 진행
            vsData.extentionCountInning4 = int.Parse(tokens[index++]); //  4회 연장전, 하나의 팀만 16 타석 진행
            vsData.extentionCountInning9 = int.Parse(tokens[index++]); //  9회 연장전, 하나의 팀만 17 타석 진행

            vsData.maxVersusTicketCount = int.Parse(tokens[index++]); //  대전 티켓의 최대 소지 수
            vsData.maxRefillTicketCount = int.Parse(tokens[index++]); //  24시간 당 티켓을 충전받을 수 있는 최대 횟수
            vsData.ticketRefillTime = int.Parse(tokens[index++]); //  대전 티켓이 1장 충전 될때까지 걸리는 시간 (분 단위)

            // Always consumes exactly three item-ID and value pairs, so the column layout stays
            // fixed even when a pair is unused.
            for (int i = 0; i < 3; i++)
            {
                int g_itemUID = int.Parse(tokens[index++]);
                int g_itemValue = int.Parse(tokens[index++]);

                ItemUnit unit = new ItemUnit(g_itemUID, g_itemValue);
                // Pairs that ItemUnit reports as invalid are dropped, but their columns have
                // already been consumed.
                if (unit.isValid)
                {
                    vsData.weeklyGoalClearReward.Add(unit);
                }
            }
            vsData.todayMatchWinPrecent = int.Parse(tokens[index++]); //  오늘의 대전 승률 (퍼센트)
            vsData.todayMatchDrawPrecent = int.Parse(tokens[index++]); //  오늘의 대전 무승부 율 (퍼센트)
            vsData.todayMatchLosePrecent = int.Parse(tokens[index++]); //  오늘의 대전 패배 율 (퍼센트)
            vsData.todayMatchTeamRefreshTime = int.Parse(tokens[index++]); // 오늘의 대전 승률/저체대전 횟수가 갱신되는데 필요한 시간 (시간 단위)

            vsData.rankDefaultPoint = int.Parse(tokens[index++]); // 신규 선수 등급(랭킹) 포인트
            vsData.playCountForDefaultReward = int.Parse(tokens[index++]); // 등급 변동에 따른 '랭킹 초기화', '보상' 기준이 되는 대전 횟수
            vsData.rewardGoldWeekly = int.Parse(tokens[index++]); // 주간 랭킹 결과에 따른 1일 골드 보상
            vsData.goldPercentSuccessive = int.Parse(tokens[index++]); // 연승에 따른 골드 획득 비율 (퍼센트)

            vsData.aiTeamAddRankPoint = int.Parse(tokens[index++]); // CPU 모드 수행, 또는 랭킹 모드에서 Lv1 유저가 승리 했을 때 추가 포인트
            vsData.aiTeamAddGold = int.Parse(tokens[index++]); // CPU 모드 수행, 또는 랭킹 모드에서 Lv1 유저가 승리 했을 때 추가 골드

            vsData.matchingLoopCount = int.Parse(tokens[index++]); // Start Loop Matching 이후 CPU 팀과 매칭될 때 까지 걸리는 시간 (초 단위)
            vsData.nextGroup = int.Parse(tokens[index++]); // "상위 팀과 하위 팀 매칭 대상을 찾을 때 검색하는 그룹 수
            vsData.topRankGradeNo = int.Parse(tokens[index++]); // "랭킹 1, 2, 3위 유저의 grade

            vsData.fullcountPitchingMin = int.Parse(tokens[index++]); // 풀카운트 투구할 BALL TIMING 하한선 (단위: 초)
            vsData.fullcountPitchingMax = int.Parse(tokens[index++]); // 풀카운트 투구할 BALL TIMING 상한선 (단위: 초)

            // The only float column here.
            vsData.matchingSceneCount = float.Parse(tokens[index++], System.Globalization.CultureInfo.InvariantCulture); // 매칭시 표시될 장면(화면) 변경 카운트
        }
        reader.Close();
        return true;
    }

    //-----------------------------------------------------
    // Static Functions
    //-----------------------------------------------------
    public static VersusDefineData GetData()
    {
        return Inst.vsData;
    }
}
