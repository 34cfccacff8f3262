using UnityEngine;

public class TraningData
{
    public int slotNo;         //  현재 조작중인 슬롯넘버 
    public int playerID;       //  훈련받는 대상 플레이어 아이디 
    public int enchatStep;     //  +1 할  결과치  (예를 들어 +2 에서 +3 führen 결과가 슬롯의 나와야할때 result 3 의  정수값 )
    public int trainingStep;   //  훈련 몇개의 비트  세트를 먹었는가 
};

public class TraningItem
{
	public int itemID ;
	public int itemCount;
}

/// <summary>
/// Repeats the TraningData fields rather than deriving from it, so a field added to one must be
/// added to the other.
/// </summary>
public class TraningHourCurtailment
{
    public int slotNo;         //  현재 조작중인 슬롯넘버 
    public int playerID;       //  훈련받는 대상 플레이어 아이디 
    public int enchatStep;     //  +1 할  결과치  (예를 들어 +2 에서 +3 führen 결과가 슬롯의 나와야할때 result 3 의  정수값 )
    public int trainingStep;   //  훈련 몇개의 비트  세트를 먹었는가 

	public System.Collections.Generic.List<TraningItem> hourCurtailment;		// 단축 시킬 시간

}
