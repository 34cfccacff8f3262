/*
 * Declares the platform contracts the app calls: in-app purchases, native helpers, social sign-in
 * with achievements, and the kinds of patch config JSON.
 */
namespace Garlania.IAP
{
    /// <summary>
    /// The four async calls report back through IAP callback types; the initialized flag is set
    /// through SetInitialiedIAP and read through IsInitializedIAP.
    /// </summary>
    public interface IIAP
    {
        void Initialize(IAP.OnInitialize onInitialize);
        void GetProducts(IAP.OnGetProducts onGetProducts);
        void Purchase(string PID, IAP.OnPurchase onPurchase);
        void Remain(IAP.OnRemain onRemain);
        Product ProductInfo(string PID);
        void SetInitialiedIAP(bool isSuccess);
        bool IsInitializedIAP();
    }
}

namespace Garlania.Plugins
{
    public interface IUtil
    {
        long _GetFreeDiskSize();
        void _ShowToastMsg(string msg);
        void _Log(string msg);
        void _LogWarning(string msg);
        void _LogError(string msg);
        string _GetPhoneNumber();
    }
}

namespace Garlania.Service.Patch
{
    public enum E_CONFIG_JSON : int
    {
        WhiteListJson = 0,
        MarketConfigJson = 1,
        ServerConfigJson = 2,
        AppConfigJson = 3,
    }
}

namespace Garlania.Social
{
    /// <summary>
    /// Authenticate and ReportProgress hand back their outcome through an Action&lt;bool&gt;
    /// callback rather than a return value.
    /// </summary>
    public interface ISocial
    {
        bool IsAuthenticated();
        void Authenticate(System.Action<bool> onAuthenticate);
        void SignOut();
        void ShowAchievementsUI();
        void ReportProgress(string achievementID, double progress, System.Action<bool> onReportProgress);
    }
}
