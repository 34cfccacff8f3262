using UnityEngine;
using System.Collections.Generic;

public class EquipPartsTranscendData
{
    public int equipGrade;                 // 승급되는 장비 등급(타입별 장비 아이콘 이미지 Key로 사용)
    public int equipType;                  // 장비타입(장비 공용 데이터)
    public int itemID;                        // 아이템ID
    public int itemCount;                    // 아이템 수량
}

public class EquipPartsGradeData
{
    public int equipGrade;                 // 장비등급(타입별 장비 아이콘 이미지 Key로 사용)
    public int equipType;                  // 장비타입(장비 공용 데이터)
    public int addExpPoint;                // 등급 Exp Point 감소량 (설계 기준 3포인트가 하락되지만 10포인트까지 내려간 경우 감소율이 증가하게 되어있음.)
    public int maxExpPoint;                // 등급 Exp 최대값 (100)
    public List<EquipPartsTranscendData> lstTranscends;    // 승급 실패한 경우 증가하는 Exp Point 비율( 해당 장비 성공하기 전까지 계속 누적) + 아이템 수량(템조합에 맞게 아이템 추가, 성공시 0) 

    public int needCostGold;                // 분해시 회복되는 GOLD 수량
    public int needCostCash;                // 분해시 회복되는 CASH 수량
    public int probability;               // 승급 성공확률
    public int failExpPoint;              // 승급 실패시 추가되는 Exp Point
    public int restoreExpPoint;           // 분해시 증가되는 Exp Point
    public int restoreCostType;           // 분해시 회복되는 소비재화 타입
    public int restoreCost;               // 분해시 회복되는 소비재화 수량

    public EquipPartsGradeData()
    {
        lstTranscends = new List<EquipPartsTranscendData>();
    }

    /// <summary>
    /// Probability is on a 100,000,000 scale; e.g. 25,000,000 gives 25. The long cast keeps
    /// probability * 100 from overflowing int, and the division drops fractions, so 99,999,999
    /// gives 99.
    /// </summary>
    public int percent
    {
        get { return (int)((long)probability * 100 / 100000000); }
    }
}

/// <summary>
/// Groups the grade rows that share one equipGrade.
/// </summary>
public class EquipPartsGradeListData
{
    public int equipGrade;
    public List<EquipPartsGradeData> lstData;

    public EquipPartsGradeListData(int _equipGrade)
    {
        equipGrade = _equipGrade;
        lstData = new List<EquipPartsGradeData>();
    }

    public void Add(EquipPartsGradeData data)
    {
        lstData.Add(data);
    }
}
