// Stand-in for the store billing plugin (its product info), written from what src/ calls: not the
// real plugin.
namespace Garlania.IAP
{
    /// <summary>
    /// A product as the store lists it: price is the bare amount, dispAmount the amount with its
    /// currency as the store shows it.
    /// </summary>
    public class Product
    {
        public string price;
        public string dispAmount;

        /// <summary>
        /// The amount to pay: as the store shows it when withCurrency is set, else the bare amount.
        /// </summary>
        public string GetUseMoney(bool withCurrency)
        {
            return withCurrency ? dispAmount : price;
        }
    }
}
