using Xunit;

namespace Game.Tests
{
    public class PlatformTests
    {
        [Fact]
        public void PurchaseFromTheShopEndsUnpaid()
        {
            Garlania.Result result = null;
            string paidReceipt = null;

            Singleton<GoodsManager>.Inst.Purchase("com.example.dia60", (r, receipt) => { result = r; paidReceipt = receipt; });

            Assert.NotNull(result);
            Assert.False(result.IsSuccess());
            Assert.Equal(string.Empty, paidReceipt);
        }
    }
}
