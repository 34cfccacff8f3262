using UnityEngine;
using Lorrotix.Platform;

/// <summary>
/// The platform service as the game sees it: the signed-in player (through the sign-in SDK),
/// its account screens, and the service's web pages (their addresses come from app_config; a page
/// with no address is not shown).
/// </summary>
public class ServiceModule : Singleton<ServiceModule>
{
    static GPUser user { get { return GPSDK.getUser(); } }

    /// <summary>
    /// The signed-in player's id, empty when no one is signed in.
    /// </summary>
    public string GetPID()
    {
        GPUser signedIn = user;
        return null != signedIn ? signedIn.uid : string.Empty;
    }

    public bool IsGuest()
    {
        return LoginState.platformType == (int)GPConstants.EPlatformType.EPlatformTypeGuest;
    }

    /// <summary>
    /// Whether the player's account is linked to a platform account.
    /// </summary>
    public bool IsAccount()
    {
        GPUser signedIn = user;
        return null != signedIn && signedIn.isLinked;
    }

    public void HiveLogin()
    {
        GPSDK.ShowLoginPopup();
    }

    public void ShowHive()
    {
        GPSDK.showAccountInfoPopup();
    }

    static void Open(string name, string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogWarningFormat("[SERVICE] no {0} page", name);
            return;
        }
        Application.OpenURL(url);
    }

    static Garlania.Service.Patch.AppConfigJson config { get { return LoginStateCDNCheck.appConfig; } }

    public void ShowNotice() { Open("notice", null != config ? config.noticeURL : null); }
    public void ShowEvent() { Open("event", null != config ? config.eventURL : null); }
    public void ShowCommunity() { Open("community", null != config ? config.communityURL : null); }
    public void ShowCoupon() { Open("coupon", null != config ? config.couponURL : null); }
    public void ShowPrivacy() { Open("privacy", null != config ? config.privacyURL : null); }
    public void ShowOfferwall() { Open("offerwall", null != config ? config.offerwallURL : null); }

    /// <summary>
    /// Whether the service has an offer wall to show.
    /// </summary>
    public bool GetOfferwallState()
    {
        return null != config && !string.IsNullOrEmpty(config.offerwallURL);
    }

    /// <summary>
    /// Asks for a review on the market's page of the game, when the mail that asks for it says so
    /// (popup not 0).
    /// </summary>
    public void ShowReview(int popup)
    {
        if (0 == popup)
            return;
        Open("review", null != LoginStateCDNCheck.marketConfig ? LoginStateCDNCheck.marketConfig.url : null);
    }
}
