/*
 * Shows the club occupation info from the shared ClubManager's mainInfo in two sections, one for
 * the previous week and one for the current week, each made of nested serializable sub-views.
 * Apply pushes the same MainInfo into both sections and then repositions the grid, so the layout
 * follows whichever sections hid themselves. Each frame, Update passes the info to the current
 * section, which, while a club has entered but has not yet chosen a field, advances the info's
 * timer and rewrites the countdown text. The nested classes share one pattern: Apply hides the
 * view when its key data is missing, and otherwise fills each assigned widget, skipping any left
 * null.
 */
using System;
using System.Text;
using UnityEngine;
using Manage;

public class ClubMainWarInfoUI : UIBase
{
    #region MemberField
    [SerializeField] private Unit.StringUIs unit_Strings;
    [SerializeField] private PreviousUI uiPrevious;
    [SerializeField] private CurrentUI uiCurrent;    
    [SerializeField] private UIGrid grid_Object;
    #endregion
    #region Property
    private ClubManager clubMgr     { get { return Singleton<ClubManager>.Inst; } }
    /// <summary>
    /// Reads clubMgr.mainInfo on every access, so each call sees whatever object the manager
    /// currently holds.
    /// </summary>
    private Club.MainInfo occupyInfo { get { return clubMgr.mainInfo; } }
    #endregion
    #region Mono
    #endregion
    #region Virtual
    public override void Init()
    {
        base.Init();
        ApplyStrings();
    }
    #endregion
    #region IMenu
    /// <summary>
    /// The grid is repositioned after both sections have applied, because either of them may have
    /// toggled its own GameObject.
    /// </summary>
    public void Apply()
    {
        if (uiPrevious != null)
        {
            uiPrevious.Apply(occupyInfo);
        }
        if (uiCurrent != null)
        {
            uiCurrent.Apply(occupyInfo);
        }

        if (grid_Object != null)
        {
            grid_Object.Reposition();
        }
    }

    /// <summary>
    /// Runs every frame. CurrentUI.Refresh does work only in the entered-but-no-field state, so in
    /// other states this costs little.
    /// </summary>
    void Update()
    {
        if (uiCurrent != null)
        {
            uiCurrent.Refresh(occupyInfo);
        }
    }
    #endregion
    #region CorrespondField
    private void ApplyStrings()
    { 
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970106); // 주간 정보.
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970106); // 주간 정보.
    }
    #endregion
    #region CorrespondProcess
    #endregion
    #region CorrespondPacket
    #endregion
    #region SystemMessage
    #endregion
    #region CommonMessage
    public void OnMoveOccupy()
    {
        ClubInterface.OnMoveSubScene(ClubSceneState.OccupyMain);
    }
    #endregion


    #region Common Class
    /// <summary>
    /// Draws a stadium's image, team emblem, team color and name labels from a row of the occupy
    /// info table.
    /// </summary>
    [Serializable]
    public class StadiumUI
    {
        #region Member Variable
        public UITexture                                     texture_TeamMark;
        public UITexture                                     texture_Stadium;
        public UISprite                                      sprite_TeamColor;
        public UILabel                                       label_StadiumName;
        public UILabel                                       label_StadiumDesc;
        #endregion

        #region Public Method
        /// <summary>
        /// SetDefault runs first, so if the table row or the team list entry is missing, the
        /// default emblem and color remain and both labels stay hidden. The team list is looked up
        /// with the ID converted by GetTeamIDFromTeamNO, while the color and the team name take the
        /// table's raw teamID cast to byte.
        /// </summary>
        public void Apply(int stadiumID)
        {
            SetDefault();

            ClubOccupyInfoData occupyInfoData = ClubOccupyInfoTBL.GetData(stadiumID);
            if (occupyInfoData != null)
            {
                int teamID               = Manage.Utility.GetTeamIDFromTeamNO(occupyInfoData.teamID);
                TeamListData teamListData       = Manage.Utility.GetTeamListData(teamID);

                if (teamListData != null)
                {
                    UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(occupyInfoData.stadiumResc));
                    UIUtil.SetTexture(texture_TeamMark, Manage.Utility.GetTeamEmblemTexture(teamListData.teamLogo_Temp02));                    
                    UIUtil.SetColor(sprite_TeamColor, Manage.Utility.GetTeamColor((byte)occupyInfoData.teamID));

                    UIUtil.SetActive(label_StadiumName, true);
                    string strTeamStaName     = 
                        Manage.Utility.GetStringFormat(970284, 
                        Manage.Utility.GetTeamName((byte)occupyInfoData.teamID), 
                        Manage.Utility.GetString(occupyInfoData.stadiumNameID));
                    UIUtil.SetLabel(label_StadiumName, strTeamStaName);

                    UIUtil.SetActive(label_StadiumDesc, true);
                    UIUtil.SetLabel(label_StadiumDesc, Manage.Utility.GetString(occupyInfoData.stadiumShortNameID));
                }
            }
        }
        /// <summary>
        /// Clears the stadium texture, applies the fixed fallback emblem and color, and hides both
        /// labels.
        /// </summary>
        public void SetDefault()
        {
            UIUtil.SetTexture(texture_Stadium, null);

            UIUtil.SetTexture(texture_TeamMark, Manage.Utility.GetTeamEmblemTexture("KBO_256x256"));
            UIUtil.SetColor(sprite_TeamColor, new UIColor(10, 47, 88));

            UIUtil.SetActive(label_StadiumName, false);
            UIUtil.SetActive(label_StadiumDesc, false);
        }
        #endregion
    }

    /// <summary>
    /// Shows the owning club and its points, or hides itself when there is no owner.
    /// </summary>
    [Serializable]
    public class OwnerClub
    {
        #region Member Variable
        public GameObject                                gameObject;
        public Unit.ClubBaseUI                           unit_ClubBase;
        public UILabel                                   label_Point;
        #endregion

        #region Public Method
        public void Apply(Club.MainInfo.ClubOccupy club)
        {
            // A null club, or a clubKey of zero or less, counts as having no owner, and the whole
            // block is hidden. The short-circuit keeps clubBase from being read on a null club.
            if (club == null || club.clubBase.clubKey <= 0)
            {
                SetActive(false);
                return;
            }

            SetActive(true);

            if (unit_ClubBase != null)
            {
                unit_ClubBase.Apply(club.clubBase);
            }

            if (label_Point != null)
            {
                UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970341, club.point));
            }
        }
        public void SetActive(bool bActive)
        {
            if (gameObject != null)
            {
                UIUtil.SetActive(gameObject, bActive);
            }
        }
        #endregion
    }

    /// <summary>
    /// Shows the field the club entered, with its rank and points during play, or an enter prompt
    /// otherwise.
    /// </summary>
    [Serializable]
    public class FieldUI
    {
        #region Member Variable
        public GameObject                                 gameObject;         
        public UILabel                                    label_Name;
        public UILabel                                    label_Rank;
        public UILabel                                    label_Point;
        public UILabel                                    label_Enter;
        #endregion

        #region Plublic Method
        /// <summary>
        /// The view is hidden when the club has no field entry, or when the stadium has no table
        /// row. The name is found with occupy.fieldID as an index into fieldNameID, so that ID has
        /// to be in range. bPlaying shows the rank and point labels and hides the enter label, and
        /// false does the reverse; all three texts are set in either case.
        /// </summary>
        public void Apply(Club.MainInfo.Occupy occupy, bool bPlaying)
        {
            if (occupy == null || occupy.isFieldEnter == false)
            {
                SetActive(false);
                return;
            }

            SetActive(true);

            if (label_Name != null)
            {
                ClubOccupyInfoData occupyInfoData = ClubOccupyInfoTBL.GetData(occupy.stadiumID);
                if (occupyInfoData == null)
                {
                    SetActive(false);
                    return;
                }

                UIUtil.SetLabel(label_Name, Manage.Utility.GetString(occupyInfoData.fieldNameID[occupy.fieldID]));
            }

            if (label_Rank != null)
            {
                UIUtil.SetActive(label_Rank, bPlaying);
                UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(970610, occupy.myFieldRank));
            }

            if (label_Point != null)
            {
                UIUtil.SetActive(label_Point, bPlaying);
                UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970608, occupy.myFieldPoint));
            }

            if (label_Enter != null)
            {
                UIUtil.SetActive(label_Enter, !bPlaying);
                UIUtil.SetLabel(label_Enter, 970337);
            }
        }
        public void SetActive(bool bActive)
        {
            if (gameObject != null)
            {
                UIUtil.SetActive(gameObject, bActive);
            }
        }
        #endregion
    }

    /// <summary>
    /// Three optional labels that each hide themselves when given a null or empty string.
    /// </summary>
    [Serializable]
    public class StringUI
    {
        #region Member Variable
        public UILabel                                   label_Main;
        public UILabel                                   label_Sub;
        public UILabel                                   label_Bot;
        #endregion

        #region Public Method
        /// <summary>
        /// The label is active only when str is non-empty and bActive is true. Its text is written
        /// only when the label's own object is then active, so hiding it leaves the old text in
        /// place.
        /// </summary>
        public void SetLabelToMain(string str, bool bActive = true)
        {
            if (label_Main == null)
            {
                return;
            }

            UIUtil.SetActive(label_Main, !string.IsNullOrEmpty(str) && bActive);
            if (label_Main.gameObject.activeSelf == true)
            {
                UIUtil.SetLabel(label_Main, str);
            }
        }
        public void SetLabelToSub(string str, bool bActive = true)
        {
            if (label_Sub == null)
            {
                return;
            }

            UIUtil.SetActive(label_Sub, !string.IsNullOrEmpty(str) && bActive);
            if (label_Sub.gameObject.activeSelf == true)
            {
                UIUtil.SetLabel(label_Sub, str);
            }
        }
        public void SetLabelToBot(string str, bool bActive = true)
        {
            if (label_Bot == null)
            {
                return;
            }

            UIUtil.SetActive(label_Bot, !string.IsNullOrEmpty(str) && bActive);
            if (label_Bot.gameObject.activeSelf == true)
            {
                UIUtil.SetLabel(label_Bot, str);
            }
        }
        #endregion
    }

    /// <summary>
    /// The current week's section. Its texts depend on three flags: isEnter, isFieldEnter and
    /// isPlaying.
    /// </summary>
    [Serializable]
    public class CurrentUI
    {
        #region Member Variable
        public TitleUI                                   uiTitle;
        public StadiumUI                                 uiStadium;
        public OwnerClub                                 uiOwner;
        public FieldUI                                   uiField;

        public StringUI                                  uiString;
        public UILabel                                   label_NoneStringTop;
        public UILabel                                   label_NoneStringBot;

        public UnityEngine.GameObject goLine;
        #endregion

        #region Property
        /// <summary>
        /// This property is private, and it is never set or read in the code here.
        /// </summary>
        private bool isSetPlaying { get; set; }
        #endregion

        #region Public Method
        /// <summary>
        /// The title, stadium, owner and field are drawn first, then the four text groups, then the
        /// divider line. All of them read info.currOccupy, so info must not be null here.
        /// </summary>
        public void Apply(Club.MainInfo info)
        {
            if (uiTitle != null)
            {
                uiTitle.Apply(info.currOccupy.weeklyIndex, true);
            }

            if (uiStadium != null)
            {
                uiStadium.Apply(info.currOccupy.stadiumID);
            }

            if (uiOwner != null)
            {
                uiOwner.Apply(info.currOccupy.ownerClub);
            }

            if (uiField != null)
            {
                uiField.Apply(info.currOccupy, info.isPlaying);
            }

            ApplyMainString(info);
            ApplySubString(info);
            ApplyBotString(info);
            ApplyNoneString(info);

            ApplyLine(info.currOccupy.isEnter);
        }
        /// <summary>
        /// Called each frame from Update. It only updates in the entered state with no field
        /// chosen, the only state in which the main string holds a countdown. info.Update() changes
        /// the shared MainInfo before the text is rebuilt from it.
        /// </summary>
        public void Refresh(Club.MainInfo info)
        {
            if (info.currOccupy.isEnter == true && info.currOccupy.isFieldEnter == false)
            {
                info.Update();
                ApplyMainString(info);
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// In the entered-but-no-field state, builds the week title, a newline, and then the
        /// remaining time followed by a suffix string. When GetRemainTime returns null, the time
        /// and the suffix are both left out. In every other state strMain stays null, which hides
        /// the main label.
        /// </summary>
        private void ApplyMainString(Club.MainInfo info)
        {
            if (uiString == null)
            {
                return;
            }

            string strMain = null;
            if (info.currOccupy.isEnter == true && info.currOccupy.isFieldEnter == false)
            {
                StringBuilder strBuild = new StringBuilder();
                strBuild.Append(Manage.Utility.GetStringFormat(970290, info.currOccupy.weeklyIndex)); // n주차 레이스

                strBuild.Append(Environment.NewLine);

                string remainTime = GetRemainTime(ref info.startTimer, true);
                if (string.IsNullOrEmpty(remainTime) == false)
                {
                    strBuild.Append(remainTime);
                    strBuild.Append(Manage.Utility.GetString(970296)); // after Text
                }

                strMain = strBuild.ToString();
            }

            uiString.SetLabelToMain(strMain);
        }
        /// <summary>
        /// Shows the stadium preparation count only in the entered-but-no-field state, and hides
        /// the sub label otherwise.
        /// </summary>
        private void ApplySubString(Club.MainInfo info)
        {
            if (uiString == null)
            {
                return;
            }

            string strSub = null;
            if (info.currOccupy.isEnter == true && info.currOccupy.isFieldEnter == false)
            {
                strSub = Manage.Utility.GetStringFormat(970286, info.regStadiumCount); // 경기장을 준비중입니다. (n/6)
            }

            uiString.SetLabelToSub(strSub);
        }
        /// <summary>
        /// Picks one of three texts. After a field is chosen, the text depends on isPlaying; before
        /// one is chosen, a prompt is shown. When the club has not entered at all, strBot stays
        /// null and the bottom label is hidden.
        /// </summary>
        private void ApplyBotString(Club.MainInfo info)
        {
            if (uiString == null)
            {
                return;
            }

            string strBot = null;
            if (info.currOccupy.isEnter == true)
            {
                if (info.currOccupy.isFieldEnter == true)
                {
                    if (info.isPlaying == true)
                    { 
                        strBot = Manage.Utility.GetStringFormat(970288, info.regStadiumCount); // 경기중 (n/6)
                    }
                    else
                    {
                        strBot = Manage.Utility.GetStringFormat(970286, info.regStadiumCount); // 경기장을 준비중입니다. (n/6)
                    }
                }
                else
                {
                    strBot = Manage.Utility.GetString(970299); // 출전 경기장을 선택해주세요.
                }
            }

            uiString.SetLabelToBot(strBot);
        }
        /// <summary>
        /// Both labels are visible only while the club has not entered; the bottom one also shows
        /// totalClubCount.
        /// </summary>
        private void ApplyNoneString(Club.MainInfo info)
        {
            if (label_NoneStringTop != null)
            {
                UIUtil.SetActive(label_NoneStringTop, info.currOccupy.isEnter == false);
                UIUtil.SetLabel(label_NoneStringTop, 970287); // 준비
            }

            if (label_NoneStringBot != null)
            {
                UIUtil.SetActive(label_NoneStringBot, info.currOccupy.isEnter == false);
                UIUtil.SetLabel(label_NoneStringBot, Manage.Utility.GetStringFormat(970289, info.totalClubCount)); // 시작 (n팀 참가신청)
            }
        }

        private void ApplyLine(bool bEnter)
        {
            if(this.goLine != null)
            {
                UIUtil.SetActive(this.goLine, bEnter);
            }
        }

        /// <summary>
        /// Adds a days, hours, minutes and seconds part, each followed by a space, but only when
        /// totalSeconds is strictly greater than that unit's constant. So a value exactly equal to
        /// a unit's constant leaves out that unit's part. Once totalSeconds reaches zero or below,
        /// nothing is appended and null is returned. isRemain does not change the result.
        /// </summary>
        private string GetRemainTime(ref ExpireTimer timer, bool isRemain)
        {
            StringBuilder strBuild = new StringBuilder();

            if (TimeConst.SEC_DAY < timer.totalSeconds)
            {
                strBuild.Append(Manage.Utility.GetStringFormat(970291, timer.days)).Append(" ");
            }
            if (TimeConst.SEC_HOUR < timer.totalSeconds)
            {
                strBuild.Append(Manage.Utility.GetStringFormat(970292, timer.hours)).Append(" ");
            }
            if (TimeConst.SEC_MIN < timer.totalSeconds)
            {
                strBuild.Append(Manage.Utility.GetStringFormat(970293, timer.minutes)).Append(" ");
            }
            if (0 < timer.totalSeconds)
            {
                strBuild.Append(Manage.Utility.GetStringFormat(970294, timer.seconds)).Append(" ");
            }

            return (0 >= strBuild.Length) ? null : strBuild.ToString();
        }
        #endregion
    }

    /// <summary>
    /// The previous week's section. It stays hidden when there was no stadium that week.
    /// </summary>
    [Serializable]
    public class PreviousUI
    {
        #region Member Variable
        public GameObject gameObject;
        public TitleUI uiTitle;
        public StadiumUI uiStadium;
        public OwnerClub uiOwner;
        public StringUI uiStrings;
        public GameObject goLineGroup;
        #endregion

        #region Public Method
        /// <summary>
        /// A null info returns without changing visibility, while a stadiumID of zero or less hides
        /// the section. The main string shows the owner's points and its won field count, and the
        /// bottom string shows this club's points and rank.
        /// </summary>
        public void Apply(Club.MainInfo info)
        {
            if (info == null)
            {
                return;
            }

            if(info.prevOccupy.stadiumID <= 0)
            {
                SetActive(false);
                return;
            }

            SetActive(true);

            if (uiTitle != null)
            {
                uiTitle.Apply(info.prevOccupy.weeklyIndex, false);
            }

            if (uiStadium != null)
            {
                uiStadium.Apply(info.prevOccupy.stadiumID);
            }

            if (uiOwner != null)
            {
                uiOwner.Apply(info.prevOccupy.ownerClub);
            }

            if (uiStrings != null)
            {
                uiStrings.SetLabelToMain(
                    Manage.Utility.GetStringFormat(970298, info.prevOccupy.ownerClub.point, info.prevOccupy.ownerClub.winFieldCount));

                uiStrings.SetLabelToBot(
                    Manage.Utility.GetStringFormat(970338, info.prevOccupy.myClubPoint, info.prevOccupy.myClubRank));
            }

            // The line group follows whether the club entered in the previous week.
            if (this.goLineGroup != null)
            {
                UIUtil.SetActive(this.goLineGroup, info.prevOccupy.isEnter);
            }
        }

        public void SetActive(bool bActive)
        {
            if (gameObject != null)
            {
                UIUtil.SetActive(gameObject, bActive);
            }
        }
        #endregion
    }

    /// <summary>
    /// The week title, with separate format strings for the current and previous week.
    /// </summary>
    [Serializable]
    public class TitleUI
    {
        #region Member Variable
        public GameObject gameObject;
        public ToolTip toolTip;
        public UILabel label_Title;
        #endregion

        #region Public Method
        /// <summary>
        /// When weekIndex is zero or less, the title is hidden but its text is still set. The
        /// tooltip always gets the string for ID 0.
        /// </summary>
        public void Apply(int weekIndex, bool isCurr)
        {
            if(toolTip != null)
            {
                toolTip.SetString(Manage.Utility.GetString(0));
            }

            if (label_Title != null)
            {
                UIUtil.SetActive(label_Title, 0 < weekIndex);
                UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(isCurr ? 970340 : 970339, weekIndex));
            }
        }
        #endregion
    }

    #endregion
}
