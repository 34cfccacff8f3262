/*
 * Fills the result screen of a club occupation match. It shows fixed caption strings, the
 * stadium's name, field name and texture, and the points gained with a result word and colour. It
 * also shows the accumulated points and the team's rank and team points. Apply fills each part in
 * turn from one OccupyMatchResult and a result code.
 */
using UnityEngine;

using Unit;
using Manage;

public class MatchResultClubOccupyUI : UIBase
{
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] UILabel label_Stadium;
    [SerializeField] UITexture texture_Stadium;
    [SerializeField] UILabel label_Field;
    [SerializeField] UILabel label_GetPoint;
    [SerializeField] UILabel label_AccPoint;
    [SerializeField] UILabel label_TeamRank;
    [SerializeField] UILabel label_TeamPoint;

    public void Apply(Club.OccupyMatchResult info, int result)
    {
        SetStaticUIs();
        SetStadium(info.stadiumID, info.fieldIdx);
        SetPoint(info.rewardPoint, info.remainPoint, result);
        SetTeam(info.rank, info.remainPartyPoint);
    }

    private void SetStaticUIs()
    {
        StringUIs.SetLabel(stringUIs, 0, 970672);
        StringUIs.SetLabel(stringUIs, 1, 970673);
        StringUIs.SetLabel(stringUIs, 2, 970693);
    }

    private void SetStadium(int stadiumID, int fieldIdx)
    {
        UIUtil.SetLabel(label_Field, Club.Utility.GetFieldName(stadiumID, fieldIdx));
        UIUtil.SetLabel(label_Stadium, Club.Utility.GetStadiumName(stadiumID));
        UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(stadiumID));
    }

    private void SetPoint(int getPoint, long accPoint, int result)
    {
        UIUtil.SetLabel(label_GetPoint, GetResult(getPoint, result), GetResultColor(result));
        UIUtil.SetLabel(label_AccPoint, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(accPoint)));
    }

    private string GetResult(int getPoint, int result)
    {
        // The gained-points text is the result word, a space, then the points written as money
        // text inside string 970608.
        return string.Format("{0} {1}", GetResultDesc(result), Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(getPoint)));
    }

    private string GetResultDesc(int result)
    {
        // Result codes 0 and 1 each have their own string; every other value falls through to the
        // last string.
        if (0 == result)
        {
            return Manage.Utility.GetString(970688); // 패배
        }
        else if (1 == result)
        {
            return Manage.Utility.GetString(970689); // 승리
        }

        return Manage.Utility.GetString(970690); // 무승부
    }

    private UIColor GetResultColor(int result)
    {
        // Only result code 0 gets colour 20; every other code, including values above 1, gets
        // colour 8.
        if (0 == result)
        {
            return ContentsColorTBL.GetUIColor(20);
        }

        return ContentsColorTBL.GetUIColor(8);
    }

    private void SetTeam(int rank, long accTeamPoint)
    {
        // A rank of zero or below shows string 970694 in colour 9; a positive rank is formatted
        // into 970610 in colour 15. Example: rank 3 shows 970610 filled with 3.
        UIUtil.SetLabel(label_TeamRank, (0 >= rank) ? Manage.Utility.GetString(970694) : Manage.Utility.GetStringFormat(970610, rank),
            (0 >= rank) ? ContentsColorTBL.GetUIColor(9) : ContentsColorTBL.GetUIColor(15));
        UIUtil.SetLabel(label_TeamPoint, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(accTeamPoint)));
    }
}
