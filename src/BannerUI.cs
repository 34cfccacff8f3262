/*
 * Shows a rotating strip of banners with one page icon per banner, built from table rows for a
 * banner type and the current language. Initialize fills both grids from object pools and hooks
 * the center-on-child callbacks. Update waits one second, then counts how long the centered banner
 * has been shown; once that reaches the row's aliveTime, it centers the next banner. OnCenter
 * records which banner is centered and recolors the icons, and OnCenterMoveEventFinish restarts
 * the count. The timer and the centering callbacks share m_Index and m_DeltaTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BannerUI : MonoBehaviour
{
    public UICenterOnChild m_Center;
    public UIGrid mGridBann;
    public UIGrid mGridIcon;
    public GameObjectPool mPoolBanner;
    public GameObjectPool mPoolIcon;

    /// <summary>
    /// Receives the data row of a clicked banner; Initialize assigns it after the banners are
    /// built.
    /// </summary>
    public Action<CommonMainBannerData> m_ClickAction;

    private List<UISprite> m_bannerList = new List<UISprite>(5);
    private List<UISprite> m_bannerPageIconList = new List<UISprite>(5);
    /// <summary>
    /// Rows from CommonMainBannerTBL; position i matches m_bannerList[i] and
    /// m_bannerPageIconList[i].
    /// </summary>
    private List<CommonMainBannerData> m_bannerDataList;
    /// <summary>
    /// Seconds the current banner has been shown. A value of -1 pauses counting while a centering
    /// move runs, and OnCenterMoveEventFinish sets it back to 0.
    /// </summary>
    private float m_DeltaTime = 0;
    /// <summary>
    /// Index of the centered banner, set by OnCenter and advanced by Update.
    /// </summary>
    private int m_Index = 0;

    /// <summary>
    /// Stays false during the one-second delay before auto-scrolling begins.
    /// </summary>
    private bool m_bannerScrollStart = false;
    private float m_bannerTimer = 0;
	public void Initialize(int bannerType,Action<CommonMainBannerData> action)
    {
        m_bannerDataList = CommonMainBannerTBL.GetDataList(bannerType, (int)GameSetting.Language);
        if (null != m_bannerDataList && null != mGridBann && null != mGridIcon)
        {
            // Each row gets one banner and one icon, added together so the two lists keep equal
            // length and matching indices.
            for (int i = 0; i < m_bannerDataList.Count; i++)
            {
                GameObject banner = mPoolBanner.AddChild(mGridBann.gameObject);

                GameObject icon = mPoolIcon.AddChild(mGridIcon.gameObject);

                m_bannerList.Add(banner.GetComponent<UISprite>());
                m_bannerPageIconList.Add(icon.GetComponent<UISprite>());

                AppAtlas.Utility.SetMainBanner(banner.GetComponent<UISprite>(), m_bannerDataList[i].imageName, true);

                // The row index is passed as the click argument, and OnBannerClick uses it to find
                // the data row.
                banner.GetComponent<UIEventComponent>().AddClickAction(OnBannerClick, i);
            }
        }
        
        // All icons start in the unselected color until OnCenter marks the centered one.
        for (int i = 0; i < m_bannerList.Count; i++)
        {
            m_bannerPageIconList[i].color = CustomColor.Color_09;
        }
        if (null != mGridBann)
        {
            mGridBann.repositionNow = true;
        }
        if (null != mGridIcon)
        {
            mGridIcon.repositionNow = true;
        }

        m_bannerScrollStart = false;
        m_bannerTimer = 0;

        m_ClickAction = action;

        if(null != m_Center)
        {
            m_Center.onCenter = OnCenter;
            m_Center.onFinished = OnCenterMoveEventFinish;
        }
	}

    private void OnCenter(GameObject go)
    {
        Color color = CustomColor.Color_07;
        for (int i = 0; i < m_bannerList.Count; i++)
        {
            if (m_bannerList[i].gameObject == go)
            {
                m_Index = i;

                // The selected icon's color depends on the Config flags; every other icon gets the
                // unselected color for the same flags.
                if(Config.isCPBL)
                {
                    color = CustomColor.Color_07;
                }
                else if(Config.isKBO)
                {
                    color = new Color(0x1B/255.0f, 0xA6/255.0f, 0xFE/255.0f);
                }
                else
                {
                    color = new Color(255 / 255.0f, 160 / 255.0f, 0 / 255.0f);
                }
                m_bannerPageIconList[i].color = color;
            }
            else
            {
                if(Config.isCPBL)
                {
                    color = new Color(1.0f, 1.0f,1.0f, 0.4f);
                }
                else
                {
                    color = CustomColor.Color_09;
                }
                m_bannerPageIconList[i].color = color;
            }
        }
    }


    private void OnCenterMoveEventFinish()
    {
        m_DeltaTime = 0f;
    }
    private void OnBannerClick(object index)
    {
        m_ClickAction(m_bannerDataList[(int)index]);
    }
    void Update()
    {
        if (m_bannerList.Count <= 0)
        {
            return;
        }
        if(false == m_bannerScrollStart)
        {
            m_bannerTimer += Time.deltaTime;
            // Example: at 60 frames per second the delay ends after about 60 frames, and the next
            // frame starts timing the first banner.
            if(1.0f <= m_bannerTimer)
            {
                m_bannerTimer = 0;
                m_bannerScrollStart = true;
            }
            return;
        }
        else
        {
            // A negative value means a CenterOn move is in progress; counting resumes only after
            // OnCenterMoveEventFinish resets it to 0.
            if (m_DeltaTime < 0)
                return;

            m_DeltaTime += Time.deltaTime;

            if (null == m_bannerDataList)
                return;

            if (m_bannerDataList.Count <= m_Index)
                return;

            if (null == m_bannerDataList[m_Index])
                return;


            if (m_bannerDataList[m_Index].aliveTime <= m_DeltaTime)
            {
                // Counting pauses until the centering move finishes, so the next banner's
                // aliveTime is measured from the end of the move.
                m_DeltaTime = -1;

                ++m_Index;

                // Wraps to the first banner; with 3 banners, index 2 advances to 3 and becomes 0.
                if (m_Index >= m_bannerList.Count)
                    m_Index = 0;

                m_Center.CenterOn(m_bannerList[m_Index].transform);
            }
        }
        
    }
}
