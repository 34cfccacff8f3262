using System;
using System.Collections.Generic;

/// <summary>
/// 배너 관리자: the direct-charge banners, the event popups and the special-shop banners the
/// server sends at load (and with E_SPACIAL_EVENT), read by the main menu and the scenes that
/// offer a banner on entry. A banner hidden "for today" stays hidden until the date changes.
/// </summary>
public class BannerManager : Singleton<BannerManager>
{
    List<BannerData> banners = new List<BannerData>();
    List<EventPopupData> eventPopups = new List<EventPopupData>();
    List<BannerSpacialData> spacialBanners = new List<BannerSpacialData>();
    Dictionary<int, DateTime> todayDisables = new Dictionary<int, DateTime>();

    public void Clear()
    {
        banners.Clear();
        eventPopups.Clear();
        spacialBanners.Clear();
    }

    public void Add(BannerData data)
    {
        banners.Add(data);
    }

    public void Add(EventPopupData data)
    {
        data.index = eventPopups.Count;
        eventPopups.Add(data);
    }

    public void Add(BannerSpacialData data)
    {
        spacialBanners.Add(data);
    }

    /// <summary>
    /// Hides the banner until the end of today.
    /// </summary>
    public void OnTodayDisiable(int uIDx)
    {
        todayDisables[uIDx] = DateTime.Today;
    }

    bool IsTodayDisable(int uIDx)
    {
        DateTime day;
        return todayDisables.TryGetValue(uIDx, out day) && day == DateTime.Today;
    }

    /// <summary>
    /// The banners still running for the scene, those hidden today left out; true when any.
    /// </summary>
    public bool GetGoodsList(BannerData.IOpenCheck check, out List<BannerData> list)
    {
        list = new List<BannerData>();
        foreach (BannerData data in banners)
        {
            if (data.expireTimer.isExpire || IsTodayDisable(data.uIDx))
                continue;
            if (check.IsEqualScene(data))
                list.Add(data);
        }
        return 0 < list.Count;
    }

    /// <summary>
    /// The first event still running, or null.
    /// </summary>
    public bool GetTextBannerData(out EventPopupData data)
    {
        foreach (EventPopupData popup in eventPopups)
        {
            if (!popup.expireTimer.isExpire)
            {
                data = popup;
                return true;
            }
        }
        data = null;
        return false;
    }

    /// <summary>
    /// The special-shop banner still running, or null.
    /// </summary>
    public bool GetSpacialBannerData(out BannerSpacialData data)
    {
        foreach (BannerSpacialData banner in spacialBanners)
        {
            if (!banner.expireTimer.isExpire)
            {
                data = banner;
                return true;
            }
        }
        data = null;
        return false;
    }
}
