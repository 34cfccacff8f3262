using UnityEngine;
using System;

using Manage;


/// <summary>
/// Lobby frame. It matches its panel depth to the parent panel and routes banner taps.
/// </summary>
public class LobbyBaseFrameRC : MonoBehaviour
{
    #region SerializeField

    public UILabel Title;
    public BannerUI bannerUI = null;

    #endregion SerializeField

    #region Init

    void Awake()
    {
    }

    /// <summary>
    /// Needs a parent transform and a UIPanel on this object. Copying the parent's depth puts this
    /// panel in the parent's draw order.
    /// </summary>
    void Start()
    {
        //panel depth는 부모 panel의 depth 값을 상속 받아야 한다.
        //그래서 Instantiate 시 Sibling 을 부모로 붙이기 때문에 부모 panel보다 나중에 Z값을 가지게 된다고 판단.
        //그래서 Null Reference에러가 났으므로 임시변경
        UIPanel parent = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
        if( parent != null)
            gameObject.GetComponent<UIPanel>().depth= parent.depth;
        // bannerUI must be assigned, or this call throws.
        bannerUI.Initialize(1, OnClickBanner);
    }

    void Clear()
    {
        bannerUI = null;
    }

    #endregion Init

    #region BannerUI
    void OnClickBanner(CommonMainBannerData data)
    {
        if (data != null)
        {
            // A positive link code moves within the app. Zero or a negative value opens linkURL in
            // the browser.
            if (0 < data.linkCode)
            {
                AppMove.Action(data.linkCode,data.linkSubCode);
            }
            else
            {
                Application.OpenURL(data.linkURL);
            }
        }
    }
    #endregion BannerUI
}
