/*
 * Sets up a title bar made of a main title with an optional colour swatch and two subtitle kinds.
 * One kind is a plain left/right text pair; the other is an away/home team pairing with names and
 * nation flags. Callers describe what to show with the TitleInfo, MainInfo, NormalInfo and
 * MatchInfo value types. Each part is shown only when its info is active; otherwise its root
 * object is hidden. The single-subtitle overloads turn one kind on and pass a default value for
 * the other, which hides it.
 */
using UnityEngine;

public class MatchTopTitleUI : UIBase
{
    //===================================================================
    // Interface structures
    //===================================================================
    #region TitleInfo
    public struct TitleInfo
    {
        public MainInfo mainInfo;
        /// <summary>
        /// mainInfo is always applied; normalInfo and matchInfo drive the two subtitle kinds.
        /// </summary>
        public NormalInfo normalInfo;
        public MatchInfo matchInfo;

        /// <summary>
        /// Each constructor fills one subtitle kind and leaves the other at its default, whose
        /// active flag is false, so ApplyTitle hides it.
        /// </summary>
        public TitleInfo(MainInfo mainInfo, NormalInfo subInfo)
        {
            this.mainInfo = mainInfo;
            this.normalInfo = subInfo;
            this.matchInfo = default(MatchInfo);
        }

        public TitleInfo(MainInfo mainInfo, MatchInfo subInfo)
        {
            this.mainInfo = mainInfo;
            this.normalInfo = default(NormalInfo);
            this.matchInfo = subInfo;
        }
    }
    public struct MainInfo
    {
        public string title;
        public UIColor color;

        /// <summary>
        /// Active is derived from the title: a null or empty title hides the whole main title,
        /// including the colour swatch.
        /// </summary>
        public bool active { get { return false == string.IsNullOrEmpty(title); } }

        public MainInfo(string title, UIColor color = null)
        {
            this.title = title;
            this.color = color;
        }
    }

    public struct NormalInfo
    {
        /// <summary>
        /// A default NormalInfo has active false, which is how passing default(NormalInfo) hides
        /// this subtitle.
        /// </summary>
        public bool active;
        public string leftInfo;
        public string rightInfo;

        public NormalInfo(bool active, string left, string right)
        {
            this.active = active;
            this.leftInfo = left;
            this.rightInfo = right;
        }
    }

    public struct MatchInfo
    {
        public bool active;
        public string awayName;
        public int awayFlag;
        public string homeName;
        public int homeFlag;

        public MatchInfo(bool active, string awayName, int awayFlag, string homeName, int homeFlag)
        {
            this.active = active;
            this.awayName = awayName;
            this.awayFlag = awayFlag;
            this.homeName = homeName;
            this.homeFlag = homeFlag;
        }
    }
    #endregion
    //===================================================================
    // Inspector variables
    //===================================================================
    [SerializeField] MainTitle mainTitle;
    [SerializeField] NormalSubTitle normalSubTitle;
    [SerializeField] MatchSubTitle matchSubTitle;
    //===================================================================
    // Interface functions
    //===================================================================
    public void ApplyTitle(TitleInfo info)
    {
        // Applies all three parts, so any part left at its default in info is hidden.
        ApplyMainTitle(ref mainTitle, info.mainInfo);
        ApplySubTitle(ref normalSubTitle, info.normalInfo);
        ApplySubTitle(ref matchSubTitle, info.matchInfo);
    }

    public void ApplyMainTitle(MainInfo info)
    {
        // Leaves both subtitles as they are.
        ApplyMainTitle(ref mainTitle, info);
    }

    public void ApplyMainTitle(string title, UIColor color = null)
    {
        ApplyMainTitle(new MainInfo(title, color));
    }

    public void ApplySubTitle(NormalInfo info)
    {
        ApplySubTitle(ref normalSubTitle, info);
        // Passing a default MatchInfo hides the team subtitle, so after this call only the text
        // subtitle can be visible.
        ApplySubTitle(ref matchSubTitle, default(MatchInfo));
    }

    public void ApplySubTitle(string left, string right)
    {
        ApplySubTitle(new NormalInfo(true, left, right));
    }

    public void ApplySubTitle(MatchInfo info)
    {
        ApplySubTitle(ref matchSubTitle, info);
        ApplySubTitle(ref normalSubTitle, default(NormalInfo));
    }

    public void ApplySubTitle(string awayName, int awayFlag, string homeName, int homeFlag)
    {
        ApplySubTitle(new MatchInfo(true, awayName, awayFlag, homeName, homeFlag));
    }

    void ApplyMainTitle(ref MainTitle obj, MainInfo info)
    {
        if (false == info.active)
        {
            UIUtil.SetActive(obj.root, false);
            return;
        }

        UIUtil.SetActive(obj.root, true);
        UIUtil.SetLabel(obj.label_Title, info.title);
        // Without a colour, the swatch sprite is hidden instead of tinted.
        if (null == info.color)
        {
            UIUtil.SetActive(obj.sprite_Color, false);
        }
        else
        {
            UIUtil.SetActive(obj.sprite_Color, true);
            UIUtil.SetColor(obj.sprite_Color, info.color);
        }
    }

    void ApplySubTitle(ref MatchSubTitle obj, MatchInfo info)
    {
        if (false == info.active)
        {
            UIUtil.SetActive(obj.root, false);
            return;
        }

        UIUtil.SetActive(obj.root, true);
        SetMatchTeam(obj.awayTeam, info.awayName, info.awayFlag);
        SetMatchTeam(obj.homeTeam, info.homeName, info.homeFlag);
    }
    void SetMatchTeam(Unit.TeamInfoUI uiTeam, string name, int flag)
    {
        // A team slot that is not assigned is skipped.
        if (null == uiTeam)
            return;

        uiTeam.SetUserName(name);
        uiTeam.SetUserNation(flag, true);
    }

    void ApplySubTitle(ref NormalSubTitle obj, NormalInfo info)
    {
        if (false == info.active)
        {
            UIUtil.SetActive(obj.root, false);
            return;
        }

        UIUtil.SetActive(obj.root, true);
        UIUtil.SetLabel(obj.label_left, info.leftInfo);
        UIUtil.SetLabel(obj.label_right, info.rightInfo);
    }
    //===================================================================
    // Structure components
    //===================================================================
    [System.Serializable]
    private struct MainTitle
    {
        public GameObject root;
        public UILabel label_Title;
        public UISprite sprite_Color;
    }

    [System.Serializable]
    private struct MatchSubTitle
    {
        public GameObject root;
        public Unit.TeamInfoUI awayTeam;
        public Unit.TeamInfoUI homeTeam;
    }

    [System.Serializable]
    private struct NormalSubTitle
    {
        public GameObject root;
        public UILabel label_left;
        public UILabel label_right;
    }
}
