/*
 * Keeps user options in static fields and persists them through PlayerPrefs, using each
 * SettingType name as the key. Every UpdateSetting overload writes one key and then reruns
 * LoadSetting, which reloads every stored key into the fields. A key that was never saved leaves
 * the field at its initializer value, except the two language settings, which are derived and
 * saved on first load. LoadSetting also applies the frame rate and the screen sleep timeout each
 * time it runs, so any single update reapplies both.
 */
using UnityEngine;

public class GameSetting
{
    /// <summary>
    /// Each member's value is a frame count per second for that level. The enum is not read
    /// anywhere in this class.
    /// </summary>
    public enum FRAME
    {
	    HIGH   = 60,
        MIDDLE = 50,
        LOW    = 30,
    }

    /// <summary>
    /// total comes after the three levels, so it and MAX both equal 3, the number of levels.
    /// </summary>
    public enum GrapicQuality
    {
        High,     //고품질
        Middle,   //중품질
        Low,      //저품질
        total,
        MAX = total
    }

    /// <summary>
    /// MAX equals 5, the number of languages listed before it.
    /// </summary>
    public enum LANGUAGE
    {
        KOR = 0,
        ENG,
        JPN,
        CHI,
        SPA,  //Spain
        MAX
    }

    /// <summary>
    /// MAX equals 4 and counts the volume channels. The UI volume has no entry here.
    /// </summary>
    public enum VOLUME
    {
        BGM = 0,
        EFFECT,
        COMMENTARY,
        CHEERSONG,
        MAX
    }

    public static GrapicQuality gQuality;

    ///////////////////////////////////
    public static int simulGameSpeed;  //시물레이션 경기 속도

    /// <summary>
    /// Written to Application.targetFrameRate at the end of every LoadSetting.
    /// </summary>
    public static int framerate = 60;

    public static int failTutorialCount = 0; //실패회수 (총9회) -> 튜토리얼 정보회득

	public static LANGUAGE Language;//언어 설정값
    public static LANGUAGE Name_Language= LANGUAGE.ENG;//언어 설정값:: 돔구장,선수명

    public static bool IsRealTimeShadowDrawing = true;
    public static bool IsVibrate = true;
	public static bool IsPlayOptionCatcherLead = false;
	public static bool IsPlayOptionAutoRelease = false;
	public static bool IsPlayOptionAutoThrow   = false;
	public static bool IsPlayOptionAutoTracking = true;
    public static bool IsPlayOptionAutoRunning = false;
    public static bool IsPlayOptionAutoDefShift = true;
    public static bool IsAutoPlaying = false;

    public static bool IsFirstExec = true;
    

    public static bool IsEmoticonOnOff = true;  //이모티콘 즐겨찾는 이모티콘 온오프 상태
    public static bool IsPushAll = true; //전체알림. 
    public static bool IsPushNight = false; //야간광고알림 

    public static int IsPushGame; //팀승리 알림  argi 전체팀, 1~30특정팀

    public static bool IsPushNotify = true; //PushNotification 이 알림옵션

    /// <summary>
    /// Each volume keeps its 1f default until its key is stored. fVolume_UI has no key of its own
    /// and follows the effect volume in LoadSetting.
    /// </summary>
    public static float fVolume_BGM = 1f;
    public static float fVolume_EFFECT = 1f;
    public static float fVolume_COMMENTARY = 1f;
    public static float fVolume_CHEERSONG = 1f;
    public static float fVolume_UI = 1f;

    /// <summary>
    /// Because LoadSetting runs after every write, all fields reflect PlayerPrefs after the call,
    /// not only the one named by t.
    /// </summary>
    public static void UpdateSetting(SettingType t, int nValue)
    {
        PlayerPrefs.SetInt(t.ToString(), nValue);
        LoadSetting();
    }
    public static void UpdateSetting(SettingType t, float fValue)
    {
        PlayerPrefs.SetFloat(t.ToString(), fValue);
        LoadSetting();
    }

    public static void UpdateSetting(SettingType t, bool bActive)
    {
        // Bools are stored as int 0 or 1, and FindSettingBool reads any nonzero int back as true.
        PlayerPrefs.SetInt(t.ToString(), (bActive == false) ? 0 : 1);
        LoadSetting();
    }

    public static void UpdateSetting(SettingType t, string strValue)
    {
        PlayerPrefs.SetString(t.ToString(), strValue);
        LoadSetting();
    }


	/// <summary>
	/// Each block reads one key and assigns its field only when the key exists, so defaults survive
	/// for missing keys. The order only matters for the two language blocks, whose fallbacks save a
	/// value and reenter this method.
	/// </summary>
	public static void LoadSetting ()
    {
        bool bRet = false;
        int  nRet = 0;
        float fRet = 0;
        if (FindSettingBool(SettingType.PlayOptionAutoTracking, out bRet))
		{
			IsPlayOptionAutoTracking = bRet;
		}

		if (FindSettingBool(SettingType.PlayOptionCatcherLead, out bRet))
		{
			IsPlayOptionCatcherLead = bRet;
		}

		if (FindSettingBool(SettingType.PlayOptionAutoRelease, out bRet))
		{
			IsPlayOptionAutoRelease = bRet;
		}

		if (FindSettingBool(SettingType.PlayOptionAutoThrow, out bRet))
		{
			IsPlayOptionAutoThrow = bRet;
		}

        if (FindSettingBool(SettingType.PlayOptionAutoRunning, out bRet))
        {
            IsPlayOptionAutoRunning = bRet;
        }

        if (FindSettingBool(SettingType.PlayOptionAutoDefShift, out bRet))
        {
            IsPlayOptionAutoDefShift = bRet;
        }

        if (FindSettingBool(SettingType.RealTimeShadowDrawing, out bRet))
        {
            IsRealTimeShadowDrawing = bRet;
        }

        if (FindSettingBool(SettingType.Vivrate, out bRet))
        {
            IsVibrate = bRet;
        }

        if (FindSettingBool(SettingType.FirstStart, out bRet))
        {
            IsFirstExec = bRet;
        }

        if (FindSettingBool(SettingType.EmoticonOnOff, out bRet))
        {
            IsEmoticonOnOff = bRet;
        }

        if (FindSettingBool(SettingType.PushAll, out bRet))
        {
            IsPushAll = bRet;
        }

        if (FindSettingBool(SettingType.PushNight, out bRet))
        {
            IsPushNight = bRet;
        }

        if (FindSettingBool(SettingType.PushNotify, out bRet))
        {
            IsPushNotify = bRet;
        }
 
        if (FindSettingInt(SettingType.PushGame, out nRet))
        {
            IsPushGame = nRet;
        }
        
        // The stored int is cast without a range check, so any stored value becomes a
        // GrapicQuality even if it matches no named member.
        if (FindSettingInt(SettingType.GrapicQuility, out nRet))
        {
            gQuality = (GrapicQuality)nRet;
        }
        if (FindSettingInt(SettingType.SimulGameSpeed, out nRet))
        {
            simulGameSpeed = nRet;
        }
        if (FindSettingInt(SettingType.FrameRate, out nRet))
        {
             framerate = nRet;
        }
        if (FindSettingInt(SettingType.FailTutorialCount, out nRet))
        {
            failTutorialCount = nRet;
        }
        //언어 ----------

        if (FindSettingInt(SettingType.Language, out nRet))
        {
            // On a first run with neither language key saved, the fallback below saves Language
            // and reenters LoadSetting. That nested run finds Language, falls back for
            // NameLanguage and saves it, reentering once more. When control returns here,
            // NameLanguage is found directly, so the recursion stops two levels deep.
            Language = (LANGUAGE)nRet;
        }
        else
        {
            // Chinese in any of its three SystemLanguage forms maps to CHI. Every language not
            // listed maps to ENG.
            SystemLanguage LanguageType = BuildConfig.FindLanagage();
            switch (LanguageType)
            {
                case SystemLanguage.Korean:
                    Language = LANGUAGE.KOR;
                    break;
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseTraditional:
                case SystemLanguage.ChineseSimplified:
                     Language = LANGUAGE.CHI;
                    break;
                case SystemLanguage.Spanish:     Language = LANGUAGE.SPA;
                    break;
                case SystemLanguage.Japanese:
                    Language = LANGUAGE.JPN;
                    break;
                default:
                    Language = LANGUAGE.ENG;
                    break;
            }
            // Saving the derived value means the system language is consulted only until the first
            // save. After that, the stored value wins.
            UpdateSetting(SettingType.Language, (int)Language);
        }

        if (FindSettingInt(SettingType.NameLanguage, out nRet))
        {
            Name_Language = (LANGUAGE)nRet;
        }
        else
        {
            // Only Korean, Japanese and English decide the name language by themselves. Any other
            // system language falls through to the project type.
            SystemLanguage LanguageType = BuildConfig.FindLanagage();
            switch (LanguageType)
            {
                case SystemLanguage.Korean:
                    Name_Language = LANGUAGE.KOR;
                    break;

                case SystemLanguage.Japanese:
                    Name_Language = LANGUAGE.JPN;
                    break;

                case SystemLanguage.English:
                    Name_Language = LANGUAGE.ENG;
                    break;
                default:
                     // The fallback reads Config.project at the moment it runs. For example, a
                     // Spanish system on a KBO project gets KOR, and on an MLB project gets ENG. A
                     // project type set after the key was saved does not change it.
                     switch(Config.project)
                     {
                         case Config.ProjectType.KBO:    Name_Language = LANGUAGE.KOR;
                             break;
                         case Config.ProjectType.CPBL:   Name_Language = LANGUAGE.CHI;
                             break;
                         default:    Name_Language = LANGUAGE.ENG;
                             break;
                     }
                    break;

            }

            UpdateSetting(SettingType.NameLanguage, (int)Name_Language);
        }

        //언어 ----------

        //Valume 및 사운드..
        if (FindSettingFloat(SettingType.Volume_BGM, out fRet))
        {
            fVolume_BGM = fRet;
        }

        if (FindSettingFloat(SettingType.Volume_EFFECT, out fRet))
        {
            fVolume_EFFECT = fRet;
            // The UI volume is tied to the stored effect volume.
            fVolume_UI = fRet;
        }

       
        if (FindSettingFloat(SettingType.Volume_COMMENTARY, out fRet))
        {
            fVolume_COMMENTARY = fRet;
        }

        if (FindSettingFloat(SettingType.Volume_CHEERSONG, out fRet))
        {
            fVolume_CHEERSONG = fRet;
        }

        // Runs on every load, so each UpdateSetting also reapplies the frame rate and keeps the
        // screen from sleeping.
        Application.targetFrameRate = framerate; 
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
	}

    /// <summary>
    /// Returns whether the key exists. When it does not, bRet is false, which callers must not
    /// treat as a stored false.
    /// </summary>
    public static bool FindSettingBool(SettingType type, out bool bRet)
    {
        bRet = false;
        if (PlayerPrefs.HasKey(type.ToString()))
        {

            int Ret = PlayerPrefs.GetInt(type.ToString());
            if (Ret == 0) Ret = 0;
            else Ret = 1;

            bRet = (Ret == 0) ? false : true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// A missing key yields 0 and false, which lets callers tell a stored 0 from no value.
    /// </summary>
    public static bool FindSettingInt(SettingType type, out int nRet)
    {
        nRet = 0;
        if (PlayerPrefs.HasKey(type.ToString()))
        {
            nRet = PlayerPrefs.GetInt(type.ToString());
            return true;

        }
        return false;
    }

    public static bool FindSettingFloat(SettingType type, out float fRet)
    {
        fRet = 0;
        if (PlayerPrefs.HasKey(type.ToString()))
        {
            fRet = (float)PlayerPrefs.GetFloat(type.ToString());
            return true;

        }
        return false;
    }
    /// <summary>
    /// strRet stays null when the key is absent.
    /// </summary>
    public static bool FindSettingStromg(SettingType type, out string strRet)
    {
        strRet = null;
        if (PlayerPrefs.HasKey(type.ToString()))
        {
            strRet = PlayerPrefs.GetString(type.ToString());
            return true;

        }
        return false;
    }

    /// <summary>
    /// Vibrates only while IsVibrate is true, and logs a warning each time it does.
    /// </summary>
    public static void PlayVibrate()
    {
        if (IsVibrate == true)
        {
            Debug.LogWarning(" ===================Vibrate is Play !!");
            Handheld.Vibrate();
        }
    }



}
