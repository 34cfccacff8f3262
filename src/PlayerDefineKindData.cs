/*
 * Plain records for one player-defined kind: its identifiers, joker values, image and effect
 * names, and four label style blocks that PlayerDefineKindTBL builds for each row.
 */
using UnityEngine;

/// <summary>
/// Style for one label: LoadData fills the name color, effect option, effect color and gradation
/// fields from six columns.
/// </summary>
public class LabelOptionInfo
{
	public int nameColorID;
	public int effectOption;
	public int effColorID;
	public Vector2 effectSpacing;

	public bool isGradation;
	public int topGradationColorID;
	public int botGradationColorID;
	public Vector2 spacing;
};

//-----------------------------------------------------
// 플레이어 자체 생성 종(팀 급) 데이터
//-----------------------------------------------------
public class PlayerDefineKindData
{
    public int kindID;
    public int pieceItemID;
    public int stringID;
    public string dummyName;
    public int teamDeckYearJoker;
    public int teamDeckTeamJoker;
    public string szYearIconLarge;
	public string szYearIconSmall;
    public string szLargeBottomBar;
    public string szSmallBottomBar;
	public string frontKindDeco;
	public string smallKindDeco;
	public string backKindDeco;
    public string frontBG;
    public string smallBG;
    public string backBG;
    public string frontEffectPrefab;
    public string smallEffectPrefab;
    public LabelOptionInfo frontLabel;
    public LabelOptionInfo backLabel;
    public LabelOptionInfo smallLabel;
    public LabelOptionInfo listItemLabel;

    /// <summary>
    /// True only for a positive teamDeckYearJoker; zero or a negative value gives false.
    /// </summary>
    public bool isYearJoker
    {
        get
        {
            return teamDeckYearJoker > 0 ? true : false;
        }
    }
    /// <summary>
    /// True only for a positive teamDeckTeamJoker; zero or a negative value gives false.
    /// </summary>
    public bool isTeamJoker
    {
        get
        {
            return teamDeckTeamJoker > 0 ? true : false;
        }
    }
};
