// Stand-in for EasyMobile: localized store data from the stand-in store's own price list.
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        private static readonly Dictionary<string, string> prices = new Dictionary<string, string>
        {
            { "soccergold1", "$0.99" },
            { "soccergold2", "$3.99" },
            { "soccergold3", "$9.99" },
            { "tickets", "$1.99" }
        };

        /// <summary>
        /// Null for a product the store does not sell.
        /// </summary>
        public static ProductMetadata GetProductLocalizedData(string productName)
        {
            string price;
            return prices.TryGetValue(productName, out price) ? new ProductMetadata(price) : null;
        }
    }
}
