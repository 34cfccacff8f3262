using System;
using UnityEngine;

/// <summary>
/// 게임에서 사용되는 사운드를 관리하는 클래스.
/// 예약된 사운드는 없고, on-the-fly로 직접 사운드를 출력하는 방식이다.
/// BGM과 UI Effect 사운드로 구분하여 관리한다.
/// </summary>
public class AppSound : Singleton<AppSound>
{
    /// <summary>
    /// 테이블이나 파일에 정의되지 않은 사운드 재정의
    /// </summary>
    SoundList lstSound = new SoundList("AppSoundTBL");

    /// <summary>
    /// BGM 관리자
    /// </summary>
    UIBGMManager uiBGMMgr = new UIBGMManager();

    /// <summary>
    /// UI Effect 관리자
    /// </summary>
    UISoundManager uiSoundMgr = new UISoundManager();

    

    /// <summary>
    /// 초기화. 사운드 관리자들 생성
    /// </summary>
    /// <param name="goRoot">UI를 출력할 게임 오브젝트 중 최상위</param>
    public static bool Initialize( GameObject goRoot )
    {
        // Both managers must be initialized before ApplySound below, which sets the volume on
        // them.
        Inst.uiBGMMgr.Initialize( goRoot );
        Inst.uiSoundMgr.Initialize( goRoot );

        // Match code reaches BGM only through this adapter, which forwards to the AppSound static
        // methods.
        Match.GameSound.RegisterBGMSound( new Match.GameSoundBGM() );

        // Volumes are applied here, once the managers exist, from the group table and the saved
        // settings.
        ApplySound();         
         
     

        // Always returns true; no step above reports a failure.
        return true;
    }

    

    /// <summary>
    /// 소멸자. 사운드 관리자들 삭제
    /// </summary>
    public static void Destroy()
    {
        // Tear-down runs in the reverse of Initialize: the Match hook is removed before the
        // managers are destroyed.
        Match.GameSound.RemoveBGMSound();

        Inst.uiSoundMgr.Destroy();
        Inst.uiBGMMgr.Destroy();

        // 리스트 클리어
        Inst.lstSound.Clear();
    }


    
    #region Sound Object 얻기

    /// <summary>
    /// 사운드 객체 가져오기
    /// 구버전 메서드. SoundGroupType, SegmentType로 호출하는데 구버전 TBL에서만 사용된다.
    /// 테이블에 정의되지 않은 사운드는 파일로 정의되었는지 확인하여 그 값을 반환한다.
    /// </summary>
    /// <param name="groupType">사운드 종류</param>
    /// <param name="playType">재생 타입 (BGM 전용)</param>
    public static SoundData GetSound( SoundGroupType groupType, int playType )
    {
        // Table에서 찾고,
        SoundData sound = SoundListTBL.GetSound( groupType, playType );
        // A table entry always wins. The file list is consulted only when the table returns null,
        // and the result is still null when neither has the sound.
        if ( sound == null )
        {
            // 파일로 갖고있는 것 조회
            sound = Inst.lstSound.GetSound( groupType, playType );
        }
        
        return sound;
    }

    #endregion
    
    #region BGM 사운드 관련 메서드


    /// <summary>
    /// 지정되지 않은 임의의 BGM 재생
    /// </summary>
    public static void PlayRandomBGM()
    {
        // 게임 종료 메시지 출력중일 때는 재생을 중단한다.
        bool isPlaying = false;
        // Only BGMSoundType values 1 and 2 are checked. Value 0 and anything from 3 up never block
        // random playback.
        for ( int i = 1; i < 3; i++ )
        {
            if ( Inst.uiBGMMgr.IsPlaying( (BGMSoundType)i ) )
            {
                isPlaying = true;
                break;
            }
        }

        if ( !isPlaying )
        {
            // The current BGM is stopped before a random track is started.
            Inst.uiBGMMgr.StopBGM();
            Inst.uiBGMMgr.PlayRandom();
        }
    }


    /// <summary>
    /// BGM 사운드 재생.
    /// 테이블에 지정된 설정 값을 읽어서 지정된 옵션 대로 재생한다.
    /// </summary>
    /// <param name="eType">출력할 BGM 사운드 타입</param>
    /// <param name="forcePlay">재생 여부에 관계없이 다시 재생하는 옵션.</param>
    ///<param name="fadeTime">페이드인 시간</param> 
    /// <param name="delayTime">재생되기 전에 지연시간</param>
    public static void PlayBGMSound( BGMSoundType eType, bool forcePlay = true, float fadeTime = 0, float delayTime = 0 )
    {
        Inst.uiBGMMgr.Play( eType, forcePlay, fadeTime, delayTime );   
    }


    /// <summary>
    /// BGM 사운드를 중지한다.
    /// </summary>    
    public static void StopBGMSound()
    {
        Inst.uiBGMMgr.StopBGM();
    }

    /// <summary>
    /// BGM 사운드를 중지한다.
    /// </summary>    
    /// <param name="eType">중지할 BGM 사운드 열거형 값</param>
    /// <param name="fadeTime">페이드아웃 시간</param>
    public static void StopBGMSound( BGMSoundType eType, float fadeTime = 0 )
    {
        Inst.uiBGMMgr.Stop( eType, fadeTime );
    }


    /// <summary>
    /// BGM 볼륨을 설정한다.
    /// </summary>
    /// <param name="value">BGM 볼륨 값 (0 ~ 1)</param>
    public static void ApplyBGMVolume( float value )
    {        
        Inst.uiBGMMgr.SetVolume( value );
    }


    /// <summary>
    /// Recomputes the BGM volume from the group table and the saved setting.
    /// </summary>
    public static void ApplyBGMVolume()
    {
        // The setting is scaled by 0.01. For example, a group value of 0.5 with a setting of 80
        // gives 0.5 * 80 * 0.01 = 0.4.
        ApplyBGMVolume( SoundGroupTBL.GetData( SoundGroupType.BGM ) * GameSetting.fVolume_BGM * 0.01f );
    }

    #endregion

    #region UI Effect 사운드 관련

    /// <summary>
    /// 사운드 출력
    /// </summary>
    /// <param name="type">사운드 종류</param>
    /// <param name="forcePlay">액션이 끝나지 않았을 경우 강제로 재생</param>
    /// <param name="fadeTime">페이드인 시간</param>
    /// <param name="delayTime">입력시 지연 시간</param>
    public static void PlayUISound( UIEffectSound type, bool forcePlay = true, float fadeTime = 0, float delayTime = 0 )
    {
        Inst.uiSoundMgr.Play( type, forcePlay, fadeTime, delayTime );    
    }

    /// <summary>
    /// Same as above, but with an explicit volume for this one sound.
    /// </summary>
    public static void PlayUISound( UIEffectSound type, float volume, bool forcePlay = true, float fadeTime = 0, float delayTime = 0 )
    {
        Inst.uiSoundMgr.Play( type, volume, forcePlay, fadeTime, delayTime );
    }

    
    /// <summary>
    /// 사운드 중지
    /// </summary>
    public static void StopUISound( UIEffectSound type, float fadeTime = 0 )
    {
        Inst.uiSoundMgr.Stop( type, fadeTime );
    }


    /// <summary>
    /// UI Effect 볼륨 설정.
    /// 설정 화면에서 볼륨값을 설정하면 호출된다.
    /// </summary>
    /// <param name="value">변경할 볼륨 값 (0 ~ 1)</param>
    public static void ApplyUIVolume( float value )
    {        
        Inst.uiSoundMgr.SetVolume( value );
    }

    
    /// <summary>
    /// UI Effect 볼륨 설정
    /// </summary>
    public static void ApplyUIVolume()
    {
        // Same formula as the BGM volume. A group value of 1 with a setting of 50 gives 0.5.
        ApplyUIVolume( SoundGroupTBL.GetData( SoundGroupType.Effect ) * GameSetting.fVolume_EFFECT * 0.01f );
    }

    #endregion       

    /// <summary>
    /// 사운드 설정을 적용시킨다.
    /// </summary>
    public static void ApplySound()
    {
        // Both volumes are always reapplied together.
        ApplyBGMVolume();
        ApplyUIVolume();
    }
}



namespace Match
{
    /// <summary>
    /// Adapter registered in AppSound.Initialize. Each call forwards unchanged to AppSound.
    /// </summary>
    public class GameSoundBGM : ISoundBGM
    {
        public void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0, float delayTime = 0)
        {
            AppSound.PlayBGMSound(eType, forcePlay, fadeTime, delayTime);
        }

        public void StopBGMSound(BGMSoundType eType, float fadeTime = 0)
        {
            AppSound.StopBGMSound(eType, fadeTime);
        }

        public void StopBGMSound()
        {
            AppSound.StopBGMSound();
        }
    }
}
