// Stand-in for Unity IAP (UnityEngine.Purchasing): a store product's localized data, as EasyMobile answers it.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }
}
