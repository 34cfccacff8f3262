/*
 * Shows the player's grade after a match: the point change, the current point total, and a main
 * and a sub grade emblem. One Apply overload reads a VersusInfo and its group point row; the other
 * reads a TurnVersusManager and its active-point grade row. Both overloads show every element
 * first and hide them all again when no grade row is found.
 */
using UnityEngine;

//-------------------------
// 대전결과씬 계급표시 UI
// 2017-04-12
public class MatchResultVsGradeUI : UIBase
{
    [SerializeField] UILabel label_addPoint = null;	// 증감 포인트
    [SerializeField] UILabel label_nowPoint = null;	// 현재 포인트
    [SerializeField] UISprite sprite_grade = null;	// 계급장
    [SerializeField] UISprite sprite_grade_s = null; // 계급장 서브

    // 초기화
    public override void Init()
    {
        base.Init();
    }

    // 해제
    public override void Clear()
    {
        base.Clear();
    }

    // 적용
    public void Apply(VersusInfo vsInfo, bool isWin)
    {
        SetActiveUIs(true);

        // The grade row is found by the season's current point, while the total label below shows
        // nowRankPoint.
        VersusUserGroupPointData groupData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.rateInfo.currSeasonCurrPoint);
        if (groupData != null)
        {
            var balanceType = vsInfo.GetBalance(false);
            switch (balanceType)
            {
                case Versus.eBalanceType.Demotion:	// 강급
                    // Promotion and demotion matches show a text message at font size 20 instead
                    // of a number. The Rank case leaves the font size as it was.
                    label_addPoint.fontSize = 20;
                    UIUtil.SetLabel(label_addPoint, isWin ? 912068 : 912069, isWin ? CustomColor.Color_17 : CustomColor.Color_15);
                    break;
                case Versus.eBalanceType.Challenger:	// 승급
                    label_addPoint.fontSize = 20;
                    UIUtil.SetLabel(label_addPoint, isWin ? 912066 : 912067, isWin ? CustomColor.Color_17 : CustomColor.Color_15);
                    break;
                case Versus.eBalanceType.Rank:
                    // Rank shows the signed change. For example, 1180 to 1200 shows +20, 1200 to
                    // 1185 shows -15, and no change shows +0.
                    int addPoint = vsInfo.rateInfo.currSeasonCurrPoint - vsInfo.rateInfo.currSeasonPrevPoint;
                    UIUtil.SetLabel(label_addPoint, addPoint < 0 ? addPoint.ToString() : "+" + addPoint.ToString(), CustomColor.Color_01);
                    break;
            }
            SetLabelCurrPoint(vsInfo.nowRankPoint);
            SetGrade(groupData);
        }
        else
        {
            // Missing grade data hides all four elements.
            SetActiveUIs(false);
        }
    }

    // 적용
    public void Apply(TurnVersusManager turnVsMgr)
    {
        SetActiveUIs(true);

        // The grade here comes from the turn versus grade point, and the change shown is this
        // inning's points.
        TurnVersusActivePointGrade grade = TurnVersusActivePointGradeTBL.GetDataByPoint(turnVsMgr.gradePoint);
        if (grade != null)
        {
            SetLabelAddPoint(turnVsMgr.curInningPoint);
            SetLabelCurrPoint(turnVsMgr.gradePoint);
            SetGrade(grade);
        }
        else
        {
            SetActiveUIs(false);
        }
    }

    // 증감 포인트
    void SetLabelAddPoint(int addPoint)
    {
        UIUtil.SetLabel(label_addPoint, addPoint < 0 ? addPoint.ToString() : "+" + addPoint.ToString(), CustomColor.Color_01);
    }

    // 누적 포인트
    void SetLabelCurrPoint(int currPoint)
    {
        UIUtil.SetLabel(label_nowPoint, currPoint.ToString());
    }

    // 계급표시
    void SetGrade(VersusUserGroupPointData data)
    {
        SetSpriteGrade(data.classIcon, data.classMark_S);
    }

    // 계급표시
    void SetGrade(TurnVersusActivePointGrade data)
    {
        SetSpriteGrade(data.MainGradeIcon, data.SubGradeIcon);
    }

    void SetSpriteGrade(string stringID, string stringID_S)
    {
        // The main emblem is hidden if its atlas sprite cannot be set. The sub emblem below is set
        // either way.
        if (!Manage.Utility.SetGradeEmblemAtlas(sprite_grade, stringID, UnitEnum.IconSize.IconSize_64))
        {
            UIUtil.SetActive(sprite_grade, false);
        }

        UIUtil.SetSprite(sprite_grade_s, stringID_S);   // 계급장_서브
    }

    // 표시여부 설정
    void SetActiveUIs(bool isActive)
    {
        UIUtil.SetActive(label_nowPoint, isActive);
        UIUtil.SetActive(label_addPoint, isActive);
        UIUtil.SetActive(sprite_grade, isActive);
        UIUtil.SetActive(sprite_grade_s, isActive);
    }
}
