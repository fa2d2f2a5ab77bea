// Stand-in for the vendor's key purchase service (a billing service), which cannot be reached
// here. It answers with the price and tax rate it holds, and it never takes a payment: every
// Purchase comes back unprocessed, with no order number and no key.
using System;

namespace WebCamBrowser.net.renterix
{
    public class RenterixWebService : IDisposable
    {
        /// <summary>
        /// The price of one key that GetPrice answers.
        /// </summary>
        public static decimal Price = 19.95m;

        /// <summary>
        /// The tax rate, in percent, that GetTax answers for any address.
        /// </summary>
        public static decimal TaxRate = 0.0m;

        public bool GetPrice(int productId, string product, out decimal price)
        {
            price = Price;
            return true;
        }

        public bool GetTax(int productId, string country, string state, string city, string zip, out decimal tax)
        {
            tax = TaxRate;
            return true;
        }

        public void Purchase(int productId, string product,
            string firstName, string lastName,
            string email, bool optIn,
            string cardNumber, string cardIssue,
            string cardMonth, string cardYear, string cardCode,
            string address1, string address2,
            string city, string state, string zip,
            string country, string phone,
            out int orderStatus, out string orderNumber, out bool processed, out string orderStatusString, out int licenseKey)
        {
            orderStatus = 1;
            orderNumber = string.Empty;
            processed = false;
            orderStatusString = "No payment was taken: the purchase service is not available";
            licenseKey = -1;
        }

        public void Dispose()
        {
        }
    }
}
