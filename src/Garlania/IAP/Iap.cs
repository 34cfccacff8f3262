namespace Garlania.IAP
{
    /// <summary>
    /// The game's IIAP over the store plugin (IAP). GoodsManager makes one and keeps it as appIAP.
    /// </summary>
    public class Iap : IIAP
    {
        private bool isInitialized;

        /// <summary>
        /// Made once at start-up (GoodsManager), so the store connects then; the shop opens once it has.
        /// </summary>
        public Iap()
        {
            Initialize(result => SetInitialiedIAP(result.IsSuccess()));
        }

        public void Initialize(IAP.OnInitialize onInitialize)
        {
            IAP.Initialize(onInitialize);
        }

        public void GetProducts(IAP.OnGetProducts onGetProducts)
        {
            IAP.GetProducts(onGetProducts);
        }

        public void Purchase(string PID, IAP.OnPurchase onPurchase)
        {
            IAP.Purchase(PID, onPurchase);
        }

        public void Remain(IAP.OnRemain onRemain)
        {
            IAP.Remain(onRemain);
        }

        public Product ProductInfo(string PID)
        {
            return IAP.ProductInfo(PID);
        }

        public void SetInitialiedIAP(bool isSuccess)
        {
            isInitialized = isSuccess;
        }

        public bool IsInitializedIAP()
        {
            return isInitialized;
        }
    }
}
