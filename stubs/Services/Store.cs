// Stand-in for the app store's billing service: prices are shown, but every purchase answers unpaid. Only a test's
// own call to PayNextPurchaseForTest makes the next one complete.
using System;

namespace Billing
{
    public static class Store
    {
        static bool payNext;

        public static void PayNextPurchaseForTest()
        {
            payNext = true;
        }

        public static void Purchase(string productId, Action<bool> onResult)
        {
            bool paid = payNext;
            payNext = false;
            Console.WriteLine("Store: " + productId + (paid ? " paid" : " not paid"));
            onResult(paid);
        }
    }
}
