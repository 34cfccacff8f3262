using UnityEngine;

public class MacroBlocker : Singleton<MacroBlocker>
{
    #region Structure

    public MacroChecker macroChecker = new MacroChecker();

    #endregion

    #region Property

    /// <summary>
    /// 매크로 체크 중인지?
    /// </summary>
    public bool isAlive
    {
        // Checking is live only while the checker is active and has not yet flagged a macro; once
        // flagged, Check() stops feeding clicks until OnReset.
        get { return macroChecker.isActive && !macroChecker.isMacro ? true : false; }
    }

    /// <summary>
    /// 매크로로 인식되는 클릭 횟수.
    /// </summary>
    public int macroCount
    {
        get { return GameCommonTBL.GetData(GameCommonData.Auction_MacroCount); }
    }

    /// <summary>
    /// 매크로 체크 뛰어 넘는 가격.
    /// </summary>
    public long macroPrice
    {
        // The table stores the price in units of ten thousand, so a table value of 50 gives a
        // threshold of 500000.
        get { return (long)GameCommonTBL.GetData(GameCommonData.Auction_MacroCheckPrice) * 10000; }
    }

    /// <summary>
    /// 클릭 정보 횟수 저장 개수.
    /// </summary>
    public int capacity
    {
        get { return GameCommonTBL.GetData(GameCommonData.Auction_MacroListCapacity); }
    }

    /// <summary>
    /// 정보가 사라지는 시간.
    /// </summary>
    public int expireTime
    {
        get { return GameCommonTBL.GetData(GameCommonData.Auction_MacroExpireTime); }
    }

    /// <summary>
    /// 클릭 허용 횟요 카운트.
    /// </summary>
    public int limitClickCount
    {
        get { return GameCommonTBL.GetData(GameCommonData.Auction_MacroLimitClickCount); }
    }

    #endregion

    /// <summary>
    /// 매크로 값 설정.
    /// </summary>
    public void Init()
    {
        // Reads all four table values once; later table changes take effect only on the next Init.
        macroChecker.Setting(macroCount, capacity, expireTime, limitClickCount);
    }

    /// <summary>
    /// 매크로 체크( 시간을 체크하기 때문에 항상 돌려줘야한다.)
    /// </summary>
    public void Check()
    {
        // Meant to run every frame, because the checker works on click timing.
        if (!isAlive)
            return;

        // 마우스가 클릭할 때만 체크하기 때문에 그냥 처리해준다.
        if ( UnityEngine.Input.GetMouseButtonDown(0))
        {
            macroChecker.Check(new MacroChecker.MacroInputData(UnityEngine.Input.mousePosition));
            // Called after every recorded click so the flag is re-evaluated as soon as the pattern
            // is seen.
            macroChecker.IsMacro();
        }
    }

    /// <summary>
    /// 매크로 가격 체크 한다.
    /// </summary>
    /// <param name="price"> 현재 내 입찰 가격. </param>
    /// <returns> 설정된 금액보다 높으면 체크했던것 안체크할 수 있다. </returns>
    public bool Check( long price )
    {
        // An already flagged macro always forces the check, whatever the bid.
        if ( macroChecker.isMacro )
            return true;

        // True when the bid is at or above the threshold; a bid exactly equal to macroPrice also
        // triggers the check.
        return !(macroPrice > price);
    }

#region static

    public static void Initialize()
    {
        Inst.Init();
    }

    public static void OnCheck()
    {
        Inst.Check();
    }

    public static void OnReset()
    {
        Inst.macroChecker.Restart();
    }

    public static void OnActive( bool value )
    {
        Inst.macroChecker.OnActiveMacro( value );
    }

    public static bool IsMacro()
    {
        return Inst.macroChecker.isMacro;
    }

    public static bool IsLimitPrice( long price )
    {
        return Inst.Check( price );
    }

#endregion

}
