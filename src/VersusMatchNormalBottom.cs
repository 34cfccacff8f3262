/*
 * Fills the bottom panel of the match start with each side's ranking details. Init finds the
 * AwayTeamInfo and HomeTeamInfo children, wraps each one in a nested VersusMatchStartTeamInfo that
 * looks up its labels and sprites by name, and then writes the fixed header captions. Apply takes
 * each side's Match.TeamInfo from the VersusManager singleton's teamMgr, along with the current
 * mode's VersusInfo. The nested class then writes the name, points, rank, streak, grade icons and
 * flag. That nested class has the same name as the one inside VersusMatchMiddle, but it is a
 * separate type with different widgets.
 */
using System;
using UnityEngine;

public class VersusMatchNormalBottom : UIBase
{
    [SerializeField]
    private UILabel label_TeamNameText;
    [SerializeField]
    private UILabel label_RankText;
    [SerializeField]
    private UILabel label_PointText;
    [SerializeField]
    private UILabel label_WinningStreakText;

    public VersusMatchStartTeamInfo uiAwayTeam { get; private set; }
    public VersusMatchStartTeamInfo uiHomeTeam { get; private set; }

    private VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

    public override void Init() 
    {
        base.Init();

        var awayTeam = GameObjectUtil.FindChildByName(gameObject, "AwayTeamInfo");
        if (null != awayTeam)
        {
            uiAwayTeam = new VersusMatchStartTeamInfo(awayTeam);
        }

        var homeTeam = GameObjectUtil.FindChildByName(gameObject, "HomeTeamInfo");
        if (null != homeTeam)
        {
            uiHomeTeam = new VersusMatchStartTeamInfo(homeTeam);
        }

        // The header captions are set once here, and Apply later fills only the two team panels.
        SetDefaultUI();
    }

    //유저 정보 테이블 반영
    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_TeamNameText, Manage.Utility.GetString(912037));
        UIUtil.SetLabel(label_RankText, Manage.Utility.GetString(912038));
        UIUtil.SetLabel(label_PointText, Manage.Utility.GetString(912039));
        UIUtil.SetLabel(label_WinningStreakText, Manage.Utility.GetString(912040));
    }

    /// <summary>
    /// vsInfo is only null-checked; the info handed to each side is fetched again from versusMgr
    /// for its current mode.
    /// </summary>
    public void Apply(VersusInfo vsInfo)
    {
        if (vsInfo == null)
        {
            Debug.LogError("[ERROR] VersusMatchNormalBottom Initalize  vsInfo NULL");
            return;
        }
       
        ApplyTeamInfo(uiAwayTeam, FieldType.Away);
        ApplyTeamInfo(uiHomeTeam, FieldType.Home);
    }

    /// <summary>
    /// Returns false when the side's panel is missing or teamMgr has no team for that field type,
    /// and the caller ignores the result.
    /// </summary>
    private bool ApplyTeamInfo(VersusMatchStartTeamInfo uiTeam, FieldType type)
    {
        if (uiTeam == null)
            return false;

        var team = versusMgr.matchDataMgr.teamMgr.GetTeam(type);
        if (team == null)
            return false;

        uiTeam.Apply(team, versusMgr.GetVersusInfo(versusMgr.curModeType));

        return true;
    }

    public class VersusMatchStartTeamInfo
    {
        public Transform transform
        {
            get { return gameObject != null ? gameObject.transform : null; }
        }

        public GameObject gameObject { get; private set; }

        //소속 구단명 및 유저명
        private UILabel label_ClubName;
        //현재 랭킹
        private UILabel label_NowRanking;
        //현재 랭킹 포인트
        private UILabel label_RankPoint;
        //현재 연승 기록
        private UILabel label_SeccessiveRecord;
   
        private UISprite sprite_ClassIcon;
        private UISprite sprite_ClassMark_S;
        private UILabel label_TopRank;

        private UISprite sprite_NationalFlag;

        public VersusMatchStartTeamInfo(GameObject root)
        {
            gameObject = root;

            label_ClubName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_ClubName");
            label_RankPoint = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_RankPoint");
            label_NowRanking = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_NowRanking");
            label_SeccessiveRecord = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_SeccessiveRecord");

            sprite_ClassIcon = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_CurrGradeIcon");
            sprite_ClassMark_S = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_CurrGradeIcon_S");
            label_TopRank = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_CurrTopRank");

            sprite_NationalFlag = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_NationalFlag");
        }

        public void Apply(Match.TeamInfo teamInfo ,VersusInfo vsInfo)
        {
            // The team flagged isUserTeam gets its name in Color_12, and every other team gets
            // Color_07.
            UIUtil.SetLabel(label_ClubName, teamInfo.teamName, !teamInfo.isUserTeam ? CustomColor.Color_07 : CustomColor.Color_12);
            // Points, ranking and streak are all formatted with GetMoneyText.
            UIUtil.SetLabel(label_RankPoint, Manage.Utility.GetMoneyText(teamInfo.userInfo.nowRankingPoint));
            UIUtil.SetLabel(label_NowRanking, Manage.Utility.GetMoneyText(teamInfo.userInfo.nowRanking));
            UIUtil.SetLabel(label_SeccessiveRecord, Manage.Utility.GetMoneyText(teamInfo.userInfo.nowSuccessive));

            // The grade group is chosen from the ranking points, and the ranking only decides
            // whether a top-rank number is shown.
            SetClassIcon(vsInfo.modeType, vsInfo.playType, teamInfo.userInfo.nowRanking, teamInfo.userInfo.nowRankingPoint);
            
            SetNationalFlagIcon(teamInfo.countryCode);
        }

        /// <summary>
        /// Example: in a group with isTopRank set and topCutRank 100, a ranking of 37 writes 37 to
        /// label_TopRank, while a ranking of 0 or 150 writes an empty string.
        /// </summary>
        void SetClassIcon(Versus.eModeType mode, Match.PlayType playType, int ranking, int rankPoint)
        {
            // ConvertModeType combines mode and play type into the key used to look up the group
            // table by rank points.
            Versus.eModeType modeType = Versus.Utility.ConvertModeType(mode, playType);
            var GroupData = VersusUserGroupPointTBL.GetData(modeType, rankPoint);
            if (GroupData != null)
            {
                // All three grade widgets are shown first, and the large icon is hidden again if
                // its atlas sprite can't be set.
                SetActiveGradeIcon(true);
                if (!Manage.Utility.SetGradeEmblemAtlas(sprite_ClassIcon, GroupData.classIcon, UnitEnum.IconSize.IconSize_64))
                    UIUtil.SetActive(sprite_ClassIcon, false);

                sprite_ClassIcon.MakePixelPerfect();

                // The small mark's result isn't checked, so the mark stays active whether or not
                // its sprite was set.
                Manage.Utility.SetGradeEmblemAtlas(sprite_ClassMark_S, GroupData.classMark_S, UnitEnum.IconSize.IconSize_64);				
		        sprite_ClassMark_S.MakePixelPerfect();

                if (GroupData.isTopRank && ranking <= GroupData.topCutRank && 0 < ranking)
                {
                    UIUtil.SetLabel(label_TopRank, ranking);
                }
                else
                {
                    UIUtil.SetLabel(label_TopRank, String.Empty);
                }
            }
            else
            {
                // When no group matches these points, the icon, the mark and the top-rank label
                // are all hidden.
                SetActiveGradeIcon(false);
            }
        }

        void SetActiveGradeIcon(bool bActive)
        {
            UIUtil.SetActive(sprite_ClassIcon, bActive);
            UIUtil.SetActive(sprite_ClassMark_S, bActive);
            UIUtil.SetActive(label_TopRank, bActive);
        }

        void SetNationalFlagIcon(int countryCode)
        {
            // Country code 0 sets the sprite name to a dash instead of looking up a nation icon.
            if (countryCode == 0)
                UIUtil.SetSprite(sprite_NationalFlag,"-");
            else
                Manage.Utility.SetNationIcon(sprite_NationalFlag, countryCode);
        }
    }
}
