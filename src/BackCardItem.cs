/*
 * Draws the back face of a player card. It stores the player in CardUI, then fills the
 * PlayerBaseUI found among its children, a batter or pitcher rank frame, a seven-slot stat panel,
 * the skill name and grade, the background, and the lock and training icons. The PlayerBase
 * overloads serve cards built straight from data, while the Match.Player overloads also show match
 * stats and realOverall. Apply does a full setup that also sets the name option and clears
 * selection and condition, whereas Adjust only redraws through SetCardUI after the base class
 * confirms it is the same card. Click and long-press handlers pass the card's ids to the delegates
 * held in CardUI.
 */
using UnityEngine;
using Card;
using Utility = Card.Utility;
using Unit;
using UnitEnum;

/// <summary>
/// RequireComponent makes Unity add a PlayerBaseUI to this GameObject when this component is added
/// in the editor.
/// </summary>
[RequireComponent(typeof(PlayerBaseUI))]
public class BackCardItem : CardUI
{
#region Field Inspector
    [SerializeField]
    private UISprite sprite_CardBG;
    // Condition //
    [SerializeField]
    private UISprite sprite_Training;
    // Lock,SelectBG //
    [SerializeField] private UISprite sprite_Lock;
    [SerializeField] private UISprite sprite_SelectBG;
    // Skill //
    [SerializeField]
    private GameObject goSkillActiveGroup;
    /// <summary>
    /// goSkillActiveGroup is shown only when the skill is found in SkillListTBL, and
    /// goSkillNullGroup only when skillUID is zero or less, so a skill id missing from the table
    /// hides both groups.
    /// </summary>
    [SerializeField]
    private GameObject goSkillNullGroup;
    [SerializeField]
    private UILabel label_SkillName;
    [SerializeField]
    private UISprite sprite_SkillGrade;
    [SerializeField]
    private UILabel label_SkillGrade;
    // PositionRank //
    [SerializeField]
    private GameObject goRootBatterPosRank;
    /// <summary>
    /// Unlike the batter rank frame and the pitch rank frame, which are instantiated under their
    /// root objects on first use, the pitcher rank widget is assigned in the Inspector and is only
    /// toggled and filled.
    /// </summary>
    [SerializeField]
    private PlayerPositionRankUI uiPitcherPositionRank;
    // PitchRank //
    [SerializeField]
    private GameObject goRootPitchRank;
    // Stat //
    [SerializeField]
    private PlayerStatUI uiPlayerStat;

    #endregion First Time Initialization

    // Card Component //
    private PlayerPositionRankUI uiBatterPositionRank;
    /// <summary>
    /// Both frames are created on first use by the rank setters and then kept, so later Apply or
    /// Adjust calls reuse the same instance instead of instantiating again.
    /// </summary>
    private PlayerPitchRankUI uiPitchRank;
    // Property //
    public Card.SelectType selectType { get; private set; }
    /// <summary>
    /// True for Src or Dest; SetSelected stores None whenever it is called with isActive false.
    /// </summary>
    public bool isSelected { get { return selectType != Card.SelectType.None; } }
    public bool isPress { get; private set; }
    /// <summary>
    /// Not cached: every access repeats the search under this transform, and several setters call
    /// it more than once per redraw.
    /// </summary>
    public PlayerBaseUI unit_PlayerBase { get { return GameObjectUtil.FindChildInComponent<PlayerBaseUI>(this.transform); } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

// Instantly Create Card Function //
    public override void Apply(PlayerBase player)
    {
        base.Apply(player);
        // base.Apply stores the player before this check, so a null argument leaves playerBase
        // null and uniqueID and playerID reading 0, and the method returns before any widget is
        // redrawn.
        if(player == null)
        {
            Debug.LogError("PlayerBase Null : " + player);
            return;
        }

        SetCardUI(player);
        SetNameOption(this.playerBase);
        // Every full Apply starts the card unselected and with the condition display off; Adjust
        // touches neither, so a refresh keeps the current selection.
        SetSelected(false);

        SetConditionActive(false);
    }

    public override bool Adjust(PlayerBase player)
    {
        // base.Adjust accepts only a player with the same uniqueID and playerID as the one shown;
        // on a match it swaps in the new data and this redraws through SetCardUI, leaving the name
        // option, selection and condition as they were.
        if(base.Adjust(player) == true)
        {
            SetCardUI(player);
            return true;
        }

        return false;
    }

// Play Card Function //
    public override void Apply(Match.Player player)
    {
        base.Apply(player);
        if(player == null)
        {
            Debug.LogError("Player Null : " + player);
            return;
        }

        SetCardUI(player);
        SetNameOption(this.playerBase);
        SetPlayerStat(player);
        SetOverall(player.realOverall);
        SetSelected(false);

        SetConditionActive(false);
    }

    public override bool Adjust(Match.Player player)
    {
        if(base.Adjust(player))
        {
            SetCardUI(player);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Redraws every part that depends on the player's data. The rank setters choose batter or
    /// pitcher widgets from isPitcher, so re-applying a player of the other role hides the frames
    /// that no longer apply.
    /// </summary>
    public void SetCardUI(PlayerBase player)
    {
        SetPlayerBaseUI(player);
        SetBatterPositionRank(player);
        SetPitcherPositionRank(player);
        SetPitchRank(player);
        SetPlayerStat(player);
        SetSkillInfo(player);
        SetCardBG(player);
        SetLockActive(player.isLock);
        SetTrainingActive(player.isTraining);

        // Runs after all setters, once the lazily created rank frames exist under this GameObject.
        Utility.AllSetPlayerCardIconAtlas(this.gameObject);
    }

    public void SetCardUI(Match.Player player)
    {
        SetPlayerBaseUI(player.playerBase);
        SetBatterPositionRank(player);
        SetPitcherPositionRank(player);
        SetPitchRank(player);
        SetPlayerStat(player);
        SetSkillInfo(player.playerBase);
        SetCardBG(player.playerBase);
        SetLockActive(player.playerBase.isLock);
        SetTrainingActive(player.playerBase.isTraining);

        Utility.AllSetPlayerCardIconAtlas(this.gameObject);
        // Set last so that the match-adjusted realOverall is written after SetPlayerBaseUI has
        // applied the underlying PlayerBase.
        SetOverall(player.realOverall);
    }

    public void SetNameOption(PlayerBase player)
    {
        // Reads backLabel of the card kind; FrontCardItem uses frontLabel of the same entry. If
        // cardKind has no entry, the name option is left untouched.
        var kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
        if(kindData != null)
        {
            this.unit_PlayerBase.SetNameOption(kindData.backLabel);
        }
    }

    public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
    {
        // The base receives only isActive and does nothing in CardUI.
        base.SetSelected(isActive);
        UIUtil.SetActive(sprite_SelectBG, isActive);

        // selectType keeps the type only while selected. The colour is still chosen from type on
        // deselect, but the sprite is hidden then. Example: (true, Src) gives selectType Src and
        // Color_13; (false) gives None, a hidden sprite and Color_21.
        this.selectType = isActive ? type : Card.SelectType.None;
        switch(type)
        {
            // Dest and any value not listed here share Color_21 through the default label.
            case Card.SelectType.Dest :
            default :
                UIUtil.SetColor(this.sprite_SelectBG, CustomColor.Color_21);
                break;
            case Card.SelectType.Src :
                UIUtil.SetColor(this.sprite_SelectBG, CustomColor.Color_13);
                break;
        }
    }

    public override void SetLockActive(bool isActive)
    {
        base.SetLockActive(isActive);
        // The lock sprite is optional; without it only the base call runs.
        if(null != this.sprite_Lock)
        {
            Utility.SetCardIcon(this.sprite_Lock, Utility.GetLockIconName(isActive, false), true);
        }
    }

    public override void SetTrainingActive(bool isActive)
    {
        base.SetTrainingActive(isActive);
        if(null != this.sprite_Training)
        {
            Utility.SetCardIcon(this.sprite_Training, Utility.GetTrainingIconName(isActive, false), true);
        }
    }

    public override void SetConditionActive(bool isActive)
    {
        this.unit_PlayerBase.SetActiveCondition(isActive);
    }

    public override void SetOverall(int overall)
    {
        if(null != this.unit_PlayerBase)
        {
            this.unit_PlayerBase.SetPlayerOverall(overall);
        }
    } 

    public void SetPlayerBaseUI(PlayerBase player)
    {
        // Player Info //
        if(null != this.unit_PlayerBase)
        {
            this.unit_PlayerBase.Apply(player);
            this.unit_PlayerBase.SetPlayerPosition(player.mainPosition);
        }
    }

    private void SetBatterPositionRank(PlayerBase player)
    {
        // Created only once: the frame prefab is instantiated under goRootBatterPosRank on the
        // first call and cached for every later call, including calls from the Match.Player
        // overload.
        if(null == this.uiBatterPositionRank)
        {
            this.uiBatterPositionRank = this.goRootBatterPosRank.GetPrefab<PlayerPositionRankUI>(new UIResc("Frame/BatterPosRankFrameUI"));
        }

        // Visibility is set before filling, so for a pitcher the frame exists but is hidden and
        // keeps its old contents.
        UIUtil.SetActive(this.uiBatterPositionRank, (!player.isPitcher));

        if(null != this.uiBatterPositionRank)
        {
            if(!player.isPitcher)
            {
                this.uiBatterPositionRank.Apply(player); 
            }
        }
    }

    /// <summary>
    /// Same flow as the PlayerBase overload, but it reads isPitcher from the Match.Player and fills
    /// the frame from its playerBase.
    /// </summary>
    private void SetBatterPositionRank(Match.Player player)
    {
        if(null == this.uiBatterPositionRank)
        {
            this.uiBatterPositionRank = this.goRootBatterPosRank.GetPrefab<PlayerPositionRankUI>(new UIResc("Frame/BatterPosRankFrameUI"));
        }

        UIUtil.SetActive(this.uiBatterPositionRank, (!player.isPitcher));

        if(null != this.uiBatterPositionRank)
        {
            if(!player.isPitcher)
            {
                this.uiBatterPositionRank.Apply(player.playerBase); 
            }
        }
    }

    private void SetPitcherPositionRank(PlayerBase player)
    {
        // Mirror image of the batter frame: shown and filled only for pitchers.
        UIUtil.SetActive(this.uiPitcherPositionRank, player.isPitcher);

        if(null != this.uiPitcherPositionRank)
        {
            if(player.isPitcher)
            {
                this.uiPitcherPositionRank.Apply(player);
            }
        }
    }

    private void SetPitcherPositionRank(Match.Player player)
    {
        UIUtil.SetActive(this.uiPitcherPositionRank, player.isPitcher);

        if(null != this.uiPitcherPositionRank)
        {
            if(player.isPitcher)
            {
                this.uiPitcherPositionRank.Apply(player.playerBase);
            }
        }
    }

    private void SetPitchRank(PlayerBase player)
    {
        // Lazily instantiated and cached like the batter frame, but under goRootPitchRank.
        if(null == this.uiPitchRank)
        {
            this.uiPitchRank = this.goRootPitchRank.GetPrefab<PlayerPitchRankUI>(new UIResc("Frame/PitchRankFrameUI"));
        }

        UIUtil.SetActive(this.uiPitchRank, player.isPitcher);
        if(null != this.uiPitchRank)
        {
            if(player.isPitcher)
            {
                this.uiPitchRank.Apply(player);
            }
        }
    }

    private void SetPitchRank(Match.Player player)
    {
        if(null == this.uiPitchRank)
        {
            this.uiPitchRank = this.goRootPitchRank.GetPrefab<PlayerPitchRankUI>(new UIResc("Frame/PitchRankFrameUI"));
        }

        UIUtil.SetActive(this.uiPitchRank, player.isPitcher);
        if(null != this.uiPitchRank)
        {
            if(player.isPitcher)
            {
                // This overload passes the match player itself, unlike the position rank setters,
                // which pass its playerBase.
                this.uiPitchRank.Apply(player);
            }
        }
    }

    private void SetPlayerStat(PlayerBase player)
    {
        // Slots are filled in order from 0 to 6, so the call order decides where each stat
        // appears. For example, a pitcher's Control lands in slot 0 and Speed in slot 6, and a
        // batter's LContact lands in slot 0 and Eye in slot 6.
        int index = 0;
        if(player.isPitcher == true)
        {
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Control);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Stamina);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Movement);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Spirits);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Power);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Recovery);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Speed);
        }
        else
        {
            this.uiPlayerStat.SetType(index++, PlayerStat.B_LContact);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Speed);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_RContact);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Defense);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Power);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Throw);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Eye);
        }
        // Apply is called only after all seven slot types have been assigned for this player's
        // role.
        this.uiPlayerStat.Apply(player);
    }

    /// <summary>
    /// Lists the same slots in the same order as the PlayerBase overload, so both kinds of card lay
    /// out stats alike; keep the two lists in step.
    /// </summary>
    private void SetPlayerStat(Match.Player player)
    {
        int index = 0;
        if(player.isPitcher == true)
        {
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Control);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Stamina);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Movement);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Spirits);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Power);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Recovery);
            this.uiPlayerStat.SetType(index++, PlayerStat.P_Speed);
        }
        else
        {
            this.uiPlayerStat.SetType(index++, PlayerStat.B_LContact);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Speed);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_RContact);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Defense);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Power);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Throw);
            this.uiPlayerStat.SetType(index++, PlayerStat.B_Eye);
        }
        this.uiPlayerStat.Apply(player);
    }

    /// <summary>
    /// Returns the sprite from Utility.SetCardBackBG; the callers in this class ignore it.
    /// </summary>
    private UISprite SetCardBG(PlayerBase player)
    {
        return Utility.SetCardBackBG(this.sprite_CardBG, Utility.GetBackBG(player), true);
    }

    private void SetSkillInfo(PlayerBase player)
    {
        // Placeholders and hidden groups are reset first, so nothing from the previously shown
        // player survives when the lookups below fail.
        UIUtil.SetLabel(this.label_SkillName, "-");
        UIUtil.SetLabel(this.label_SkillGrade, "-");
        UIUtil.SetSprite(this.sprite_SkillGrade, "-");

        UIUtil.SetActive(this.goSkillActiveGroup, false);
        UIUtil.SetActive(this.goSkillNullGroup, false);

        SkillData skillData = null;
        // There are three outcomes. A skillUID above 0 that is found shows the active group; one
        // above 0 but absent from SkillListTBL hides both groups; 0 or less shows the null group.
        if(0 < player.skillUID)
        {
            skillData = SkillListTBL.GetData(player.skillUID);
            if(skillData != null)
            {
                UIUtil.SetActive(this.goSkillActiveGroup, true);

                if(null != this.label_SkillName)
                {
                    UIUtil.SetLabel(this.label_SkillName, Manage.Utility.GetString(skillData.nameID));
                }

                // If the grade has no entry, the grade label and sprite keep their "-"
                // placeholders while the skill name is shown.
                var data = SkillGradeTBL.GetData(skillData.skillGrade);
                if(data != null)
                {
                    UIUtil.SetLabel(this.label_SkillGrade, data.gradeName);
                    UIUtil.SetSprite(this.sprite_SkillGrade, data.gradeIcon);
                }
            }
        }
        else
        {
            UIUtil.SetActive(this.goSkillNullGroup, true);
        }
    }

    /// <summary>
    /// Fires onClick with playerID, then onClickUID with uniqueID; both ids are 0 when no player is
    /// applied. isPress is not read here.
    /// </summary>
    public void OnCardClick()
    {
        if(this.onClick != null)
        {
            this.onClick(this.playerID);
        }

        if(this.onClickUID != null)
        {
            this.onClickUID(this.uniqueID);
        }
    }

    public void OnLongPress()
    {
        // isPress is set here and is not cleared anywhere in this class.
        this.isPress = true;
        if(this.onPressEvent != null)
        {
            this.onPressEvent(this.uniqueID);
        }

        // Re-applies the current selection state after the handler runs, so the highlight matches
        // selectType: a Src selection keeps Color_13, and an unselected card stays hidden.
        this.SetSelected(this.isSelected, this.selectType);
    }

    public void OnLongPressRelease()
    {
        if(this.onReleaseEvent != null)
        {
            this.onReleaseEvent(this.uniqueID);
        }

        // Same re-application as in OnLongPress, done after the release handler.
        this.SetSelected(this.isSelected, this.selectType);
    }
}
