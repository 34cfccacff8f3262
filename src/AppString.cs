using UnityEngine;


/// <summary>
/// 문자열 데이터를 관리하는 클래스.
/// 테이블 관리자를 거치지 않고 직접 접근하기 위한 클래스이다.
/// (텍스트 파일로 옮길 문자열들만 해당한다)
/// </summary>
public class AppString : Singleton<AppString>
{
    /// <summary>
    /// 테이블 리스트에 정의되지 않은 문자열 재정의
    /// </summary>
    StringList lstString = new StringList("AppStringTBL");



    /// <summary>
    /// 초기화.
    /// </summary>
    /// <returns>초기화 성공 여부</returns>
    public static bool Initialize() {


        // 개별적으로 관리되는 문자열 초기화
        Inst.lstString.Clear();
        // The list is cleared before loading, so on failure it stays empty and GetString can only
        // return table text.
        if ( !Inst.lstString.Load( "AppStringTBL", true ) )
        {
            Debug.LogError( "[TBL] AppStringTBL load failed!" );
            return false;
        }

        Debug.LogFormat( "[TBL] Table load complete! : {0}", Inst.lstString.ToString() );

        return true;
    }



    /// <summary>
    /// 소멸.
    /// </summary>
    public static void Destroy()
    {
        Inst.lstString.Clear();
    }




    /// <summary>
    /// 문자열 얻기
    /// 테이블에 정의되지 않은 문자열은 파일에서 찾아 문자열 ID와 매칭한 뒤 반환한다.
    /// </summary>
    /// <param name="stringID">문자열 ID</param>
    /// <param name="contryType">국가 타입</param>
    public static string GetString( int stringID, int contryType = 0 )
    {
        // Table에서 찾고,
        string text = StringTBL.GetString( stringID, contryType );
        // An empty string also falls through to the file list, not only null.
        if ( string.IsNullOrEmpty( text ) )
        {
            // 파일로 갖고있는 것 조회
            text = Inst.lstString.GetString( stringID, contryType );
        }

        return text;
    }

    /// <summary>
    /// 문자열 얻기
    /// 사용자 닉네임 및 트리거 - 21.05.11
    /// </summary>
    /// <param name="stringID">문자열 ID</param>
    /// <param name="contryType">국가 타입</param>
    public static string GetPlayerString(int stringID, int contryType = 0)
    {
        // Table에서 찾고,
        // No file-list fallback here. Whatever the player table returns, including null or empty,
        // goes straight to the caller.
        return StringPlayerTBL.GetString(stringID, contryType);
    }

}
