/*
 * Shows the pitcher's repertoire as up to eight slots picked by stick direction, then collapses it
 * to a single summary item for the chosen pitch. Set fills each slot from the pitcher's stats.
 * OnSeletected maps a direction to a slot index and moves the highlight, ignoring input that is
 * locked, unmapped or aimed at a missing or inactive slot. ChangeStep(true) swaps the selector for
 * item_Selected, filled from selectType. selectedIdx and isLock are the shared state: Reset
 * returns them to -1 and unlocked, SetLock freezes input, and SetCatcherLead writes the index
 * directly. OnEnter resets in admission, status-view and change states, and in PitchAndSteal loads
 * the defense pitcher.
 */
using Manage;
using UnityEngine;

public class MatchPitchSelecterUI : UIBase, Match.IGameStateUI
{
    /// <summary>
    /// One pitch slot whose widgets are assigned in the inspector. The same type serves the eight
    /// selector slots and the single selected-pitch summary.
    /// </summary>
    [System.Serializable]
    public class PitchItemUI
    {
        public GameObject                       gameObject = null;
        public UILabel                          label_Name = null;
        public UILabel                          label_Rank = null;
        public UISprite                         sprite_GradeBG = null;
        public UISprite                         sprite_SelectBG = null;
        public Unit.PlayerPitchRank             uiPitchRank = new Unit.PlayerPitchRank();

        /// <summary>
        /// activeSelf ignores parent objects, so this tracks what Set decided from stat.isValid
        /// even while the selector is hidden. OnSeletected uses it to refuse slots without a valid
        /// pitch.
        /// </summary>
        public bool isActive
        {
            get { return gameObject != null && gameObject.activeSelf ? true : false; }
        }

        public void SetValue(bool bValue)
        {
            UIUtil.SetActive(sprite_SelectBG, bValue);
        }

        public void SetActive(bool bActive)
        {
            if (gameObject != null)
            {
                UIUtil.SetActive(gameObject, bActive);
            }
        }

        /// <summary>
        /// A pitchID of 0 or below clears the label. Otherwise Config.isKBO chooses between the two
        /// name lookups.
        /// </summary>
        public void SetName(int pitchID)
        {
            if (label_Name != null)
            {
                if (0 >= pitchID)
                {
                    UIUtil.SetLabel(label_Name, string.Empty);
                }
                else
                {
                    if (Config.isKBO)
                    {
                        UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeString(pitchID));
                    }
                    else
                    {
                        UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeEngString(pitchID));
                    }
                }
            }
        }

        /// <summary>
        /// A rank of 0 or below clears the label; otherwise it shows the grade text for that
        /// average.
        /// </summary>
        public void SetRank(int rank)
        {
            if (label_Rank != null)
            {
                if (0 >= rank)
                {
                    UIUtil.SetLabel(label_Rank, string.Empty);
                }
                else
                {
                    UIUtil.SetLabel(label_Rank, Manage.Utility.GetGradeRating(rank));
                }
            }
        }

        public void SetRankLabelColor(bool bSelected)
        {
            if (label_Rank != null)
            {
                UIUtil.SetColor(label_Rank, CustomColor.Color_07);
            }
        }

        /// <summary>
        /// Tints the grade background from the pitch's average through the grade and color tables.
        /// A null player or a missing stat leaves the tint unchanged.
        /// </summary>
        public void SetRankBGColor(Match.Player player, PitchType pitchType)
        {
            if (player == null)
                return;

            PlayerPitchStat stat = player.playerStatus.GetPitch(pitchType);
            if (stat != null)
            {
                int pitchStat = stat.average;
                UIUtil.SetColor(sprite_GradeBG, GetRankColor(pitchStat));
            }
        }

        /// <summary>
        /// Falls back to white when no grade row matches the average.
        /// </summary>
        private UnityEngine.Color GetRankColor(int pitchStat)
        {
            PlayerDefinePitchGradeData data = PlayerDefinePitchColorTBL.GetData(pitchStat);
            if (data != null)
            {
                return ContentsColorTBL.GetColor(data.colorNo);
            }
            
            return UnityEngine.Color.white;
        }
    }
    [UnityEngine.SerializeField] private UnityEngine.GameObject     object_Selecter = null;
    /// <summary>
    /// Indexed by (int)PitchType; the default eight slots match the eight stick directions in
    /// ConvertDirection.
    /// </summary>
    [UnityEngine.SerializeField] private PitchItemUI[]              item_pitches = new PitchItemUI[8];
    [UnityEngine.SerializeField] private PitchItemUI                item_Selected = null;
    
    private Match.Player                                            pitcher = null;        

    /// <summary>
    /// -1 means nothing is selected; otherwise this is an index into item_pitches.
    /// </summary>
    public int selectedIdx
    {
        get;
        private set;
    }

    public PitchType selectType
    {
        // With selectedIdx -1 this gives Pitch1, so ChangeStep still shows a pitch even when none
        // was picked.
        get { return 0 <= selectedIdx ? (PitchType)selectedIdx : PitchType.Pitch1; }
    }

    /// <summary>
    /// While true, OnSeletected ignores all stick input.
    /// </summary>
    public bool isLock
    {
        get;
        private set;
    }

    bool isCatcherLead
    {
        get { return gameMgr.isCatcherLead; }
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// After this, the null checks in Set, ResetPitches, OnSeletected and ChangeStep make those
    /// calls do nothing.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        object_Selecter = null;
        for (int i = 0; i < item_pitches.Length; ++i)
        {
            item_pitches[i] = null;
        }

        item_pitches = null;
        item_Selected = null;
        pitcher = null;
    }

    /// <summary>
    /// The pitcher is stored even when null, and ChangeStep then skips filling the summary. The
    /// loop stops at the end of the array. A slot whose stat is missing keeps whatever it showed
    /// before.
    /// </summary>
    public void Set(Match.Player player)
    {
        pitcher = player;
        if (player == null)
            return;

        if (item_pitches == null ||
            item_pitches.Length <= 0)
            return;

        for (PitchType index = PitchType.Pitch1; index < PitchType.Max; ++index)
        {
            if (item_pitches.Length <= (int)index)
                break;

            PlayerPitchStat stat = player.playerStatus.GetPitch(index);
            if (stat != null)
            {
                item_pitches[(int)index].SetActive(stat.isValid);
                item_pitches[(int)index].SetName(stat.pitchID);
                item_pitches[(int)index].SetRank(stat.average);
                item_pitches[(int)index].SetRankBGColor(player, index);
            }
        }
    }

    /// <summary>
    /// ChangeStep(false) shows the selector and hides the summary before the highlights are
    /// cleared.
    /// </summary>
    public void Reset()
    {
        selectedIdx = -1;
        isLock = false;
        ChangeStep(false);
        ResetPitches();
    }

    public void ResetPitches()
    {
        if (item_pitches != null)
        {
            for (int i = 0; i < item_pitches.Length; ++i)
            {
                item_pitches[i].SetValue(false);
                item_pitches[i].SetRankLabelColor(false);
            }
        }
    }

    /// <summary>
    /// Picking the slot that is already selected does nothing. Otherwise the old highlight is
    /// cleared before the new one is set, so at most one slot is highlighted.
    /// </summary>
    public void OnSeletected(StickDirections direction)
    {
        if (isLock)
            return;

        int index = ConvertDirection(direction);
        if (index < 0)
            return ;

        if (item_pitches != null)
        {
            if (item_pitches.Length <= index || item_pitches[index] == null)
                return;

            if (!item_pitches[index].isActive)
                return;

            if (selectedIdx != index)
            {
                if (0 <= selectedIdx)
                {
                    item_pitches[selectedIdx].SetValue(false);
                    item_pitches[selectedIdx].SetRankLabelColor(false);
                }

                item_pitches[index].SetValue(true);
                item_pitches[index].SetRankLabelColor(true);
                selectedIdx = index;
            }
        }
    }

    public void SetLock(bool bLock = true)
    {
        isLock = bLock;
    }

    /// <summary>
    /// Only stores the index with no highlight. ChangeStep(true) reads it through selectType.
    /// </summary>
    public void SetCatcherLead(PitchType pitchType)
    {
        selectedIdx = (int)pitchType;
    }

    /// <summary>
    /// bNext true hides the selector and shows the summary; false does the reverse. Highlights are
    /// cleared on every call while the selector exists.
    /// </summary>
    public void ChangeStep(bool bNext = true)
    {
        // Selecter
        if (object_Selecter != null)
        {
            ResetPitches();
            object_Selecter.SetActive(!bNext);
        }

        // Selected
        if (item_Selected != null)
        {
            item_Selected.SetActive(bNext);
            if (bNext && pitcher != null)
            {
                PlayerPitchStat stat = pitcher.playerStatus.GetPitch(selectType);
                if (stat != null)
                {
                    // Overrides the SetActive(bNext) above, so an invalid pitch hides the summary.
                    item_Selected.SetActive(stat.isValid);
                    item_Selected.SetName(stat.pitchID);
                    item_Selected.SetRank(stat.average);
                    item_Selected.SetRankLabelColor(true);
                    item_Selected.SetRankBGColor(pitcher, selectType);
                }
            }
        }
    }

    public void Reposition()
    {
        UnityEngine.Rect rc = Match.GameUtil.GetStrikeZoneSize();
        UnityEngine.Vector2 position = transform.position;
        position.x = rc.x;
        position.y = rc.y;
        transform.position = position;
    }

    /// <summary>
    /// Directions run clockwise from Up: Up gives Pitch1, Right_Up Pitch2, down to Left_Up Pitch8.
    /// Any other direction returns -1, which OnSeletected ignores.
    /// </summary>
    private int ConvertDirection(StickDirections direction)
    {
        switch (direction)
        {
            case StickDirections.Up: return (int)PitchType.Pitch1;
            case StickDirections.Right_Up: return (int)PitchType.Pitch2;
            case StickDirections.Right: return (int)PitchType.Pitch3;
            case StickDirections.Right_Down: return (int)PitchType.Pitch4;

            case StickDirections.Down: return (int)PitchType.Pitch5;
            case StickDirections.Left_Down: return (int)PitchType.Pitch6;
            case StickDirections.Left: return (int)PitchType.Pitch7;
            case StickDirections.Left_Up: return (int)PitchType.Pitch8;
        }
        return -1;
    }

    public Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        switch (state)
        {
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.ChangePlayer:
                Reset();
                break;

            case Match.StateType.PitchAndSteal:
                // The slots are filled before the step change so the summary can read the pitcher.
                Set(gameMgr.defenseTeam.pitcher);
                Reposition();
                // Under catcher lead the player cannot choose, so input is locked and the panel
                // goes straight to the summary for the current selectedIdx.
                if (isCatcherLead)
                {
                    SetLock(true);
                    ChangeStep(true);
                }
                else
                {
                    Reset();
                }
                break;
        }
    }



    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// The panel shows only in PitchAndSteal and only in a manual game; every other state hides it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case Match.StateType.PitchAndSteal: bActive = gameMgr.isManualGame; break;
        }

        SetActive(bActive);
    }
}
