/*
 * Hosts the sub-panels of a match result screen through eight serializable group holders. Each
 * holder pairs a prefab with a root object set in the inspector and creates one panel under that
 * root when its Init runs. Init runs base.Init first and then every group's Init. Clear clears
 * each group's panel and drops the reference before the base clear. A group whose root_object is
 * unassigned creates nothing and keeps uiObject null, which its isValid or isVaild property
 * reports, so callers can skip panels this layout leaves out. The created panels are reached
 * through each group's uiObject so other code can fill them.
 */
using UnityEngine;

public class MatchResultGroupUI : UIBase
{
    /// <summary>
    /// Each group field is a serialized plain class, so Unity creates an instance of it when
    /// deserializing. That is why Init and Clear call the groups without null checks. Only the
    /// inner root_object may be missing.
    /// </summary>
    [SerializeField] protected ResultBoardGroup groupResultBoard;
    [SerializeField] protected ScoreBoardGroup groupScoreBoard;
    [SerializeField] protected PitcherRecGroup groupPitcherRec;
    [SerializeField] protected MyTeamRecGroup  groupMyTeamRec;
    [SerializeField] protected VersusGradeGroup   groupVersusGrade;
    [SerializeField] protected VersusGradeEffGroup   groupVersusEffGrade;
    [SerializeField] protected VersusPointGradeGroup   groupVersusPointGrade;    
    [SerializeField] protected ClubOccupyResultGroup   groupClubOccupyResult;

    [System.Serializable]
    public class ResultBoardGroup
    {
        /// <summary>
        /// prefab_object is passed to UIResc together with the resource path. root_object is the
        /// parent the panel is created under, and leaving it unassigned skips creation.
        /// </summary>
        [SerializeField] private MatchResultBoardUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchResultBoardUI uiObject { get; private set; }
        /// <summary>
        /// True only between a successful Init and the next Clear. The other groups use the same
        /// null test.
        /// </summary>
        public bool isValid { get { return null != uiObject; } }
        /// <summary>
        /// uiObject is assigned only when root_object is set. Otherwise it keeps whatever value it
        /// already had.
        /// </summary>
        public void Init()
        {
            if (null != root_object)
            {
                // MakeUI is generic over the panel type, so uiObject comes back typed and callers
                // can use the panel's own Apply methods without casting.
                uiObject = MakeUI<MatchResultBoardUI>(root_object, new UIResc("Match/MatchResultBoardUI", prefab_object), true);
            }
        }
        /// <summary>
        /// Clears the panel first and then nulls the reference, so isValid becomes false. A second
        /// Clear in a row then does nothing.
        /// </summary>
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [System.Serializable]
    public class ScoreBoardGroup
    {
        [SerializeField] private MatchScoreBoardUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchScoreBoardUI uiObject { get; private set; }
        public bool isValid { get { return null != uiObject; } }
        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchScoreBoardUI>(root_object, new UIResc("Match/MatchScoreBoardUI", prefab_object), true);
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [System.Serializable]
    public class PitcherRecGroup
    {
        [SerializeField] private MatchResultPitcherUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchResultPitcherUI uiObject { get; private set; }
        public bool isValid { get { return null != uiObject; } }
        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultPitcherUI>(root_object, new UIResc("Match/MatchResultPitcherUI", prefab_object), true);
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [System.Serializable]
    public class MyTeamRecGroup
    {
        [SerializeField] private MatchResultTeamRecUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchResultTeamRecUI uiObject { get; private set; }
        public bool isValid { get { return null != uiObject; } }
        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultTeamRecUI>(root_object, new UIResc("Match/MatchResultTeamRecUI", prefab_object), true);
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [System.Serializable]
    public class VersusGradeGroup
    {
        [SerializeField] private MatchResultVsGradeUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchResultVsGradeUI uiObject { get; private set; }
        public bool isValid { get { return null != uiObject; } }
        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultVsGradeUI>(root_object, new UIResc("Match/MatchResultVsGradeUI", prefab_object), true);
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [System.Serializable]
    public class VersusGradeEffGroup
    {
        [SerializeField] private MatchResultVsEffGradeUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchResultVsEffGradeUI uiObject { get; private set; }
        /// <summary>
        /// Spelled isVaild here and in the next two groups, so callers must use that name for these
        /// three.
        /// </summary>
        public bool isVaild { get { return null != uiObject; }  }
        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultVsEffGradeUI>(root_object, new UIResc("Match/MatchResultVsEffGradeUI", prefab_object), true);
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [System.Serializable]
    public class VersusPointGradeGroup
    {
        [SerializeField] private MatchResultVsPointGradeUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchResultVsPointGradeUI uiObject { get; private set; }
        public bool isVaild { get { return null != uiObject; } }
        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultVsPointGradeUI>(root_object, new UIResc("Match/MatchResultVsPointGradeUI", prefab_object), true);
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    [System.Serializable]
    public class ClubOccupyResultGroup
    {
        [SerializeField] private MatchResultClubOccupyUI prefab_object;
        [SerializeField] private GameObject root_object;

        public MatchResultClubOccupyUI uiObject { get; private set; }
        public bool isVaild { get { return null != uiObject; } }
        public void Init()
        {
            if (null != root_object)
            {
                uiObject = MakeUI<MatchResultClubOccupyUI>(root_object, new UIResc("Match/MatchResultClubOccupyUI",prefab_object), true);
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }
    }

    /// <summary>
    /// base.Init runs before any group. The group Init calls do not read one another, and any of
    /// them may end with no panel.
    /// </summary>
    public override void Init()
    {
        base.Init();

        groupResultBoard.Init();
        groupScoreBoard.Init();
        groupPitcherRec.Init();
        groupMyTeamRec.Init();
        groupVersusGrade.Init();
        groupVersusEffGrade.Init();
        groupVersusPointGrade.Init();
        groupClubOccupyResult.Init();
    }

    /// <summary>
    /// Tears the panels down before the base clear.
    /// </summary>
    public override void Clear()
    {
        groupResultBoard.Clear();
        groupScoreBoard.Clear();
        groupPitcherRec.Clear();
        groupMyTeamRec.Clear();
        groupVersusGrade.Clear();
        groupVersusEffGrade.Clear();
        groupVersusPointGrade.Clear();
        groupClubOccupyResult.Clear();

        base.Clear();
    }
}
