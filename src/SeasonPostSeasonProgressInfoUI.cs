/*
 * Draws postseason progress as one GameObject per series in go_PostSeasonInfo, mapped to slots
 * C=0, B=1, A=2 and S=3. SetProgressInfo first resets every slot to a series name chosen by
 * position, a "-" result and Color_09. It then paints each schedule into the slot for its series
 * type. A second pass repaints only the user's schedules, so when two schedules map to the same
 * slot the user's one is what remains. Child widgets are looked up by name on each call.
 */
using UnityEngine;

public class SeasonPostSeasonProgressInfoUI : UIBase 
{
    [SerializeField]
    private GameObject[] go_PostSeasonInfo;

    private SeasonInfo seasonInfo;

    /// <summary>
    /// Array slot for each series; the slot order must agree with the position-based names in
    /// GetPostSeasonSeriesNameByIndex.
    /// </summary>
    private enum PostSeasonIndexType
    {
        PostSeason_C = 0,
        PostSeason_B = 1,
        PostSeason_A = 2,
        PostSeason_S = 3,
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();
    }
    
    /// <summary>
    /// 정리
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// 내용 갱신하기
    /// </summary>
    public void Apply(SeasonManager seasonMgr)
    {
        // The current series comes from seasonInfo.seriesType, which decides the color of each
        // schedule.
        SetProgressInfo(seasonMgr.seasonInfo.seriesType, seasonMgr.postSeason);
    }

    /// <summary>
    /// 포스트 시즌 진행 정보
    /// </summary>
    private void SetProgressInfo(SeasonSeries currSeriseType, Season.PostSeason psInfo)
    {
        // 포스트 시즌 진행상황 초기화
        ResetPostSeasonMatchInfo();

        int maxCount = psInfo.schedules.Count;
        for(int i = 0; i < maxCount; ++i)
        {
            // Index comes from the schedule's series type, so go_PostSeasonInfo needs an entry for
            // every slot that occurs, up to index 3 for the S series.
            SetPostSeasonMatchInfo(currSeriseType, go_PostSeasonInfo[ChangePostSeasonIndexType(psInfo.schedules[i].seriesType)], psInfo.schedules[i]);
        }
        // Painting the user's schedules last makes them overwrite any other schedule drawn into
        // the same slot.
        for(int i = 0; i < maxCount; ++i)
        {
            // 유저 팀 포스트 시즌 진행상황
            if(psInfo.schedules[i].isUserMatch)
                SetPostSeasonMatchInfo(currSeriseType, go_PostSeasonInfo[ChangePostSeasonIndexType(psInfo.schedules[i].seriesType)], psInfo.schedules[i]);
        }
    }
    
    /// <summary>
    /// 포스트 시즌 진행 상황 초기화
    /// </summary>
    private void ResetPostSeasonMatchInfo()
    {
        int maxCount = go_PostSeasonInfo.Length;
        for(int i = 0; i < maxCount; ++i)
        {
            if(go_PostSeasonInfo[i] == null)
                continue;

            UISprite sprite_State = GameObjectUtil.FindChildComponentByName<UISprite>(go_PostSeasonInfo[i].transform, "Sprite_State");
            UISprite sprite_Triangle = GameObjectUtil.FindChildComponentByName<UISprite>(go_PostSeasonInfo[i].transform, "Sprite_Triangle");
            UILabel label_SeriesName = GameObjectUtil.FindChildComponentByName<UILabel>(go_PostSeasonInfo[i].transform, "Label_SeriseName");
            UILabel label_SeriesResult = GameObjectUtil.FindChildComponentByName<UILabel>(go_PostSeasonInfo[i].transform, "Label_SeriseResult");
            // This returns instead of skipping, so one entry with a missing child leaves every
            // later entry unreset.
            if(sprite_State == null || sprite_Triangle == null || label_SeriesName == null || label_SeriesResult == null)
                return;

            Color tmpColor = CustomColor.Color_09;

            // The name depends only on the position counted from the end of the array, not on any
            // schedule.
            UIUtil.SetLabel(label_SeriesName, GetPostSeasonSeriesNameByIndex(i, maxCount), tmpColor);
            UIUtil.SetLabel(label_SeriesResult, "-", tmpColor);

            sprite_State.color = tmpColor;
            sprite_Triangle.color = tmpColor;
        }
    }

    /// <summary>
    /// 포스트 시즌 진행 상황 설정
    /// </summary>
    private void SetPostSeasonMatchInfo(SeasonSeries currSeriseType, GameObject go_Series, Season.PostSeasonSchedule schedule)
    {
        if(go_Series == null)
            return;

        UISprite sprite_State = GameObjectUtil.FindChildComponentByName<UISprite>(go_Series.transform, "Sprite_State");
        UISprite sprite_Triangle = GameObjectUtil.FindChildComponentByName<UISprite>(go_Series.transform, "Sprite_Triangle");
        UILabel label_SeriesName = GameObjectUtil.FindChildComponentByName<UILabel>(go_Series.transform, "Label_SeriseName");
        UILabel label_SeriesResult = GameObjectUtil.FindChildComponentByName<UILabel>(go_Series.transform, "Label_SeriseResult");
        if(sprite_State == null || sprite_Triangle == null || label_SeriesName == null || label_SeriesResult == null)
            return;

        // Only ended or current series show a score; every other series shows "-" in Color_09.
        bool isNotResult = false;
        Color tmpColor = new Color();

        //현재시리즈 셋팅
        if (schedule.isSeriesEnding)
        {
            tmpColor = CustomColor.Color_17;
        }
        else if (currSeriseType == schedule.seriesType)
        {
            tmpColor = CustomColor.Color_20;
        }
        else
        {
            tmpColor = CustomColor.Color_09;
            isNotResult = true;
        }

        UIUtil.SetLabel(label_SeriesName, Season.App.Utility.GetPostSeasonSeriseTypeNameID(schedule.seriesType, true), tmpColor);
        if(isNotResult == true)
            UIUtil.SetLabel(label_SeriesResult, "-", tmpColor);
        else
        {
            // The user's wins come first when the user is the second team; otherwise the first
            // team's wins come first, including when neither side is the user.
            if(schedule.secondTeam.isUserTeam == true)
                UIUtil.SetLabel(label_SeriesResult, string.Format("{0}-{1}", schedule.secondTeam.winCount, schedule.firstTeam.winCount), tmpColor);
            else
                UIUtil.SetLabel(label_SeriesResult, string.Format("{0}-{1}", schedule.firstTeam.winCount, schedule.secondTeam.winCount), tmpColor);
        }

        sprite_State.color = tmpColor;
        sprite_Triangle.color = tmpColor;
    }

    /// <summary>
    /// 포스트 시즌 시리즈명 인덱스별 내용 갱신
    /// </summary>
    private string GetPostSeasonSeriesNameByIndex(int index, int maxCount)
    {
        // With four entries, index 0 gives 4 and the C name, index 3 gives 1 and the S name. A
        // longer array gets SeasonSeries.None for its first entries.
        int temp = maxCount-index;
        SeasonSeries type = SeasonSeries.None;
        switch(temp)
        {
            case 1:
                type = SeasonSeries.PostSeason_S;
                break;
            case 2:
                type = SeasonSeries.PostSeason_A;
                break;
            case 3:
                type = SeasonSeries.PostSeason_B;
                break;
            case 4:
                type = SeasonSeries.PostSeason_C;
                break;
        }

        int seriesTypeNameID = Season.App.Utility.GetPostSeasonSeriseTypeNameID(type, true);
        return Manage.Utility.GetString(seriesTypeNameID);
    }

    /// <summary>
    /// 포스트 시즌 인덱스 변경(시리즈 타입에 따라 변경)
    /// </summary>
    /// <param name="type">시리즈 타입</param>
    private int ChangePostSeasonIndexType(SeasonSeries type)
    {
        switch(type)
        {
            case SeasonSeries.PostSeason_C:
                return (int)PostSeasonIndexType.PostSeason_C;
            case SeasonSeries.PostSeason_B:
                return (int)PostSeasonIndexType.PostSeason_B;
            case SeasonSeries.PostSeason_A:
                return (int)PostSeasonIndexType.PostSeason_A;
            case SeasonSeries.PostSeason_S:
                return (int)PostSeasonIndexType.PostSeason_S;
        }

        // Any series outside C, B, A and S falls back to slot 0 and draws over the C entry.
        return (int)PostSeasonIndexType.PostSeason_C;
    }
}
