using UnityEngine;




/// <summary>
/// 게임의 메인으로 동작하는 클래스.
/// 스크립트의 라이프 사이클상 가장 먼저 활성화 되는 스크립트이다.
/// </summary>
public class g_AppManager : MonoBehaviour
{
    /// <summary>
    /// 마지막으로 백버튼이 입력된 시간
    /// </summary>
    private float backTime;

    #region CPAPI-693 : Adjust SDK 공통 로직 추가
    /// <summary>
    /// Adjust App Token
    /// </summary>
    private readonly string matAdvertiserID = "YOUR_ADVERTISER_ID";
    private readonly string matConversionKey = "YOUR_CONVERSION_KEY";
    #endregion


    /// <summary>
    /// 게임의 초기화 부분 담당
    /// </summary>
    void Awake()
    {
    }


    /// <summary>
    /// 게임이 어플리케이션 레이어에 따라 정지되었을 경우 호출된다.
    /// 홈버튼 또는 마켓으로 나갈 때 호출된다.
    /// </summary>
    /// <param name="pause">정지 또는 활성화 여부</param>
    public void OnApplicationPause(bool pause)
    {
    }

    /// <summary>
    /// iOS 7부터 BackMenu 연타가 가능하기 때문에 눌리는 횟수를 체크하여
    /// 종료로 넘어갈 것인지를 판단하는 처리 추가
    /// g_AppManager는 상시 활성화 유지되므로,게임 진행 중 Back(Esc)키는 이 Update()에서 처리
    /// </summary>
    public void Update()
    {        
        // The back key is handled only on Android and the Windows player.
        if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer )
        {
            // 게임 내 BuckKey 처리
            if ( Input.GetKeyDown( KeyCode.Escape ) && Time.unscaledTime > backTime + 0.5f )
            {
                // backTime moves only when a press is accepted, so presses within 0.5 s of the
                // last accepted one are dropped. unscaledTime keeps that gap in real seconds even
                // when Time.timeScale is 0.
                backTime = Time.unscaledTime;
                AppMaster.OnBack();
            }
        }

        // Json Data Timer
        AppData.Update();
    }
}
