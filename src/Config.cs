using UnityEngine;

using System.IO;

public static class Config
{
    /**
    * 프로젝트 타입.
    */
    public enum ProjectType
    {
        NON     = 0x0000,
        MLB     = 0x0001,
        KBO     = 0x0002,
        NPB     = 0x0003,
        /// <summary>
        /// CPBL has no explicit value, so it takes the next one after NPB, 0x0004; inserting a
        /// member above it would shift its value.
        /// </summary>
        CPBL          ,
    }

    /**
    * MLB 버전 입니다.
    */
    public static bool isMLB { get { return ProjectType.MLB == project; } }
    /**
    * KBO 버전 입니다.
    */
    public static bool isKBO { get { return ProjectType.KBO == project; } }
    /**
    * NPB 버전 입니다.
    */
    public static bool isNPB { get { return ProjectType.NPB == project; } }
    /**
    * CPBL 버전 입니다.
    */
    public static bool isCPBL { get { return ProjectType.CPBL == project; } }
    /**
    * 프로젝트 타입.
    */
    public static ProjectType project { get; private set; }

    /**
    * 앱 데이터 경로 입니다.
    */
    public static string dataPath { get; private set; }
    /**
    * 에셋번들 디렉토리 경로 입니다.
    */
    public static string assetBundleDir { get; private set; }

    /**
    * 보안 모드 입니다.
    */
    public static bool isSecurity { get; private set; }
    /**
    * 패치 모드 입니다.
    */
    public static bool isPatchMode { get; private set; }
    /**
    * 포수 리드 시 DH 제외 모드 입니다.
    *
    * 포수 리드 성공시 DH 캐릭터를 출력 하지 않습니다.
    */
    public static bool isWithoutDH { get; private set; }

    /**
    * 경기별 정규 이닝 입니다.
    */
    public static int gameMaxInning { get; private set; }

    /// <summary>
    /// Defaults used until the On* setters run: no league selected, data under the platform's
    /// persistent data path, all modes off and 12 regular innings.
    /// </summary>
    static Config()
    {
        project = ProjectType.NON;

        dataPath        = Application.persistentDataPath;
        // Derived from dataPath, so it must be recomputed whenever dataPath changes, as OnDataPath
        // does.
        assetBundleDir  = Path.Combine(dataPath, "AssetBundle");

        isSecurity      = false;
        isPatchMode     = false;
        isWithoutDH     = false;

        gameMaxInning   = 12;
    }

    /**
    * 프로젝트 타입 변경 시 호출 합니다.
    */
    public static void OnProjectType(ProjectType type)
    {
        LOG("ProjectType : '{0}' > '{1}'", project, type);
        project = type;
    }

    /**
    * 앱 데이터 경로 변경 시 호출 합니다.
    */
    public static void OnDataPath(string path)
    {
        // Logs old and new values before assigning, so the log shows the transition.
        LOG("DataPath : '{0}' > '{1}'", dataPath, path);

        dataPath        = path;
        // Keeps assetBundleDir in step with the new data path; setting dataPath alone would leave
        // bundles pointing at the old location.
        assetBundleDir  = Path.Combine(dataPath, "AssetBundle");
    }

    /**
    * 보안 모드 변경 시 호출 합니다.
    */
    public static void OnSecurity(bool value)
    {
        LOG("Security : {0} > {1}", isSecurity, value);
        isSecurity = value;
    }

    /**
    * 패치 모드 변경 시 호출 합니다.
    */
    public static void OnPatchMode(bool value)
    {
        LOG("PatchMode : {0} > {1}", isPatchMode, value);
        isPatchMode = value;
    }

    /**
    * 포수 리드 처리 방법 변경 시 호출 합니다.
    */
    public static void OnWithoutDH(bool value)
    {
        LOG("WithoutDH : {0} > {1}", isWithoutDH, value);
        isWithoutDH = value;
    }

    /**
    * 경기 이닝 변경 시 호출 합니다.
    */
    public static void OnGameMaxInning(int value)
    {
        // No range check is made; any int, including zero or negative, is stored as the regular
        // inning count.
        LOG("GameMaxInning : {0} > {1}", gameMaxInning, value);
        gameMaxInning = value;
    }

    private static void LOG(string format, params object[] args)
    {
        // The tag is folded into the format string, so any braces in format are still read as
        // placeholders for args.
        format = string.Format("[CONFIG] {0}", format);
        Debug.LogFormat(format, args);
    }
}
