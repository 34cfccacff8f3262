/*
 * Places the pitch target marker and its curve-direction arrows on the NGUI layer, and shows a
 * catcher-lead marker when the game manager reports catcher lead. OnEnter drives it: the panel is
 * visible only in PitchAndSteal with catcher lead, and then it moves to the strike-zone rectangle,
 * shows the arrows and either recenters the marker or keeps the spot SetCatcherLead gave it. Pitch
 * type changes go through RefreshCurveData, which asks GameUtil for a turn and an arrow count and
 * passes them to CurveDirs.Set. pitchingPosition turns the marker back into a world position, or
 * the strike-zone center when there is no marker.
 */
using Manage;
using UnityEngine;

public class MatchPitchPointUI : UIBase, Match.IGameStateUI
{
    [System.Serializable]
    public struct CurveDirs
    {
        public GameObject object_Group;
        public UISprite[] sprite_Arrows;

        /// <summary>
        /// RefreshCurveData skips all arrow updates when this returns true, that is when the group
        /// is missing or the arrow array is null or empty.
        /// </summary>
        public bool IsNone()
        {
            if (object_Group == null)
                return true;

            if (sprite_Arrows == null ||
                sprite_Arrows.Length <= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Arrow i is shown only when i &lt; curveCount, so a count of 2 shows arrows 0 and 1 and
        /// hides the rest. A curveTurn outside 1..8 leaves the rotation unchanged; curveTurn 3
        /// gives 180 - 90 = 90 degrees.
        /// </summary>
        public void Set(int curveCount, int curveTurn)
        {
            if (sprite_Arrows == null)
                return;

            for (int i = 0; i < sprite_Arrows.Length; ++i)
            {
                if (sprite_Arrows[i] != null)
                {
                    UIUtil.SetActive(sprite_Arrows[i], curveCount > i);
                }
            }

            // Quaternion.Euler은 시계방향으로 회전하기 때문에 180-(45*(curveTurn-1))을 해준다
            if (object_Group != null && 0 < curveTurn && curveTurn <= 8)
                object_Group.transform.rotation = Quaternion.Euler(0, 0, 180 - (45 * (curveTurn - 1)));
        }

        public void SetActive(bool bActive)
        {
            if (object_Group != null)
                object_Group.SetActive(bActive);
        }
    }
    /// <summary>
    /// Moved by world position in SetCatcherLead and by local position in Refresh.
    /// </summary>
    [SerializeField] private GameObject         object_MainPoint       = null;
    [SerializeField] private CurveDirs          object_MainDirs        = new CurveDirs();    
    [SerializeField] private GameObject         object_CatcherLead     = null;

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public Vector3 pitchingPosition
    {
        get
        {
            // The marker lives in NGUI space, so its position is converted back before being used
            // as a pitch target.
            if (object_MainPoint != null)
                return Match.GameUtil.NGUIWorldToWorld(object_MainPoint.transform.position);
            return Match.Utility.strikeZoneCenter;
        }
    }

    bool isCatcherLead
    {
        get { return gameMgr.isCatcherLead; }
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The marker and the catcher-lead object end up at the same converted position. Nothing
    /// changes if either object is missing.
    /// </summary>
    public void SetCatcherLead(PitchType pitchType, Vector3 position)
    {
        if (object_MainPoint == null ||
            object_CatcherLead == null)
            return;

        Vector3 worldPos = Match.GameUtil.WorldToNGUIWorld(position);
        object_MainPoint.transform.position = worldPos;
        RefreshCurveData(ref object_MainDirs, pitchType);
        UIUtil.SetActive(object_CatcherLead, true);
        object_CatcherLead.transform.position = worldPos;
    }

    /// <summary>
    /// deltaPosition is a local offset from the panel origin; OnEnter passes zero to center the
    /// marker.
    /// </summary>
    public void Refresh(Vector2 deltaPosition)
    {
        if (object_MainPoint == null)
            return;

        object_MainPoint.transform.localPosition = deltaPosition;        
    }

    /// <summary>
    /// Only the rectangle's x and y are used. Because the value passes through a Vector2, z is
    /// written back as 0.
    /// </summary>
    public void Reposition()
    {
        Rect rc = Match.GameUtil.GetStrikeZoneSize();
        Vector2 position = transform.position;
        position.x = rc.x;
        position.y = rc.y;
        transform.position = position;
    }

    public void OnSelectedPitchType(PitchType pitchType)
    {
        RefreshCurveData(ref object_MainDirs, pitchType);
    }

    /// <summary>
    /// Hides the arrows once the ball is thrown; OnEnter shows them again on the next
    /// PitchAndSteal.
    /// </summary>
    public void OnPitch()
    {
        object_MainDirs.SetActive(false);
    }

    public void SetCatcherLeadActive(bool bActive)
    {
        if (object_CatcherLead != null)
        {
            UIUtil.SetActive(object_CatcherLead, bActive);
        }
    }

    private void RefreshCurveData(ref CurveDirs curveData, PitchType pitchType)
    {
        if (curveData.IsNone())
            return;

        byte direction = 0, curveCount = 0;
        Match.GameUtil.GetPitchDirIndicatorsData(pitchType, out direction, out curveCount);
        curveData.Set(curveCount, direction);
    }

    /// <summary>
    /// Reposition runs before Refresh so the zero offset is relative to the new origin. Under
    /// catcher lead the marker is not recentered, so the spot set by SetCatcherLead stays.
    /// </summary>
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (state != Match.StateType.PitchAndSteal)
            return;

        Reposition();
        
        object_MainDirs.SetActive(true);

        if (!isCatcherLead)
        {
            Refresh(Vector2.zero);
        }

        SetCatcherLeadActive(isCatcherLead);
    }

    public void OnUpdate(Match.StateType state)
    {
        
    }

    public void OnExit(Match.StateType state)
    {
        
    }

    /// <summary>
    /// Every state other than PitchAndSteal hides the panel.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                bActive = isCatcherLead;
                break;
        }
        SetActive(bActive);
    }
}
