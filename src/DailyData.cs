/// <summary>
/// Stores month-based consecutive attendance as a month, a current login count and a maximum count,
/// and decides from them whether the attendance popup opens and whether another day can be added.
/// </summary>
public class DailyData
{
    private byte btLoginMonth;
    private byte btLoginCount;
    private byte btLoginMaxCount;

    public bool isLoadDailyCheck = false; // 해당 월 연속출석 오픈 여부

    public DailyData( )
    {

    }

    #region SetLogin 출석 데이터
    public void SetLoginData(byte btMonth, byte btCount, byte btMaxCount)
    {
        btLoginMonth    = btMonth;
        btLoginCount    = btCount;
        btLoginMaxCount = btMaxCount;
    }

    public void SetLogintMonth( byte btMonth )
    {
        btLoginMonth = btMonth;
    }

    public byte GetLoginMonth()
    {
        return btLoginMonth;
    }

    public void SetLogintCount( byte btCount )
    {
        btLoginCount = btCount;
    }

    public byte GetLoginCount()
    {
        return btLoginCount;
    }
    #endregion // 출석 데이터

    #region Popup
    /// <summary>
    /// 접속 시, 연속 출석 패치인지 확인
    /// </summary>
    public bool CheckDailyPopup()
    {
        // A zero month or count, an already loaded check, or a count above 28 suppresses the
        // popup.
        if( btLoginMonth == 0 )
            return false;
        else if( btLoginCount == 0 ) 
            return false;
        else if( isLoadDailyCheck == true )
            return false;
        else if( btLoginCount > 28 )
            return false;

        return true;
    }

    /// <summary>
    /// 연속 출석 갯수 추가 체크
    /// </summary>
    public bool CheckAddDay()
    {
        // Adding a day needs the count below both 28 and the maximum: 27 of 30 passes, while 28 of
        // 30 or 5 of 5 fail.
        if( btLoginCount >= 28 )
            return false;
        
        if( btLoginCount >= btLoginMaxCount )
            return false;

        return true;
    }
    #endregion // Popup


}
