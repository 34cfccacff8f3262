using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Draws one entry of the stadium list: stadium image, name, join count, joined marker, remaining
/// time and selection highlight. Apply stores the occupy and fills the parts only when the stadium
/// is valid. An invalid occupy still replaces the stored one, but the parts keep what they showed
/// before. A click reports the stored occupy's stadium ID.
/// </summary>
public class ClubOccupyStadiumListItemUI : UIBase
{
    [SerializeField] private UISprite sprite_Bg = null;
    [SerializeField] private UISprite sprite_Join = null;
    [SerializeField] private UITexture texture_Stadium = null;
    [SerializeField] private UILabel label_StadiumTitle = null;
    [SerializeField] private UILabel label_Count = null;
    [SerializeField] private UILabel label_Timer = null;
    [SerializeField] private UIToggle toggle = null;

    private Club.Occupy occupy = null;

    public Action<int> onClickStadium { get; set; }


    public void Apply(Club.Occupy _occupy, bool isSelect)
    {
        if (null == _occupy)
            return;

        this.occupy = _occupy;

        if (occupy.isVaildStadium)
        {
            SetStadium(occupy.stadiumInfo);
            SetName(occupy.stadiumInfo);
            SetCount(occupy.joinCount);
            SetActiveJoin(occupy.isUserOccupy);

            SetSelectUI(isSelect);

            SetRemainTime();
        }
    }

    void SetStadium(ClubOccupyInfoData data)
    {
        UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(data.stadiumResc));
    }

    void SetName(ClubOccupyInfoData data)
    {
        UIUtil.SetLabel(label_StadiumTitle, data.stadiumNameID);
    }

    void SetCount(int count)
    {
        UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970607, count));
    }

    void SetActiveJoin(bool isJoin)
    {
        UIUtil.SetActive(sprite_Join, isJoin);
    }

    void SetSelectUI(bool isSelect)
    {
        if (null != toggle)
        {
            toggle.Set(isSelect);
        }

        // When selected, the entry gets a yellow background, a black title and a fully opaque
        // image. Otherwise it gets light gray, white and an alpha of 0.3.
        if (isSelect)
        {
            UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetUIColor(UIColor.Yellow));
            UIUtil.SetColor(label_StadiumTitle, ContentsColorTBL.GetUIColor(UIColor.Black));

            if (null != texture_Stadium)
                texture_Stadium.alpha = 1.0f;
        }
        else
        {
            UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetUIColor(UIColor.LightGray));
            UIUtil.SetColor(label_StadiumTitle, ContentsColorTBL.GetUIColor(UIColor.White));

            if (null != texture_Stadium)
                texture_Stadium.alpha = 0.3f;
        }
    }

    void SetRemainTime()
    {
        if (null != occupy)
        {
            // A running occupy shows its ingTimer with one format, and any other state shows the
            // time left on startTimer with another format.
            if (occupy.IsIng())
            {
                UIUtil.SetLabel(label_Timer, Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970680, GetRemainTime(ref occupy.ingTimer)));
            }
            else
            {
                UIUtil.SetLabel(label_Timer, Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970681, GetRemainTime(ref occupy.startTimer)));
            }
        }
    }

    /// <summary>
    /// Only the largest unit whose threshold the total strictly exceeds is shown. A total of
    /// exactly SEC_DAY is not above it, so it shows in hours. At SEC_MIN or less, nothing is
    /// appended and the method returns null.
    /// </summary>
    string GetRemainTime(ref ExpireTimer timer)
    {
        StringBuilder sb = new StringBuilder();

        if (TimeConst.SEC_DAY < timer.totalSeconds)
        {
            sb.Append(Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970682, timer.days));
        }
        else if (TimeConst.SEC_HOUR < timer.totalSeconds)
        {
            sb.Append(Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970683, timer.hours));
        }
        else if (TimeConst.SEC_MIN < timer.totalSeconds)
        {
            sb.Append(Manage.Utility.GetStringFormat(StringTable.ID.STR_ID970684, timer.minutes));
        }

        return 0 >= sb.Length ? null : sb.ToString();
    }

    /// <summary>
    /// Restyles from the toggle's current value, so the toggle must be assigned.
    /// </summary>
    public void OnSelectUI()
    {
        SetSelectUI(toggle.value);
    }

    public void OnClickStadium()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickStadium)
        {
            onClickStadium(this.occupy.stadiumID);
        }
    }
}
