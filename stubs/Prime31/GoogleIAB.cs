// Stand-in for Prime31's GoogleIAB (Android billing): unpaid; only a test's PayNextPurchase() lets the next purchase succeed.
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIAB
	{
		public static readonly List<string> Calls = new List<string>();
		static readonly HashSet<string> paid = new HashSet<string>();
		static bool payNext;

		// Only tests call this: the next purchaseProduct is paid.
		public static void PayNextPurchase() { payNext = true; }

		public static bool IsPaid(string purchaseToken)
		{
			lock (paid) return purchaseToken != null && paid.Contains(purchaseToken);
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			Calls.Add("purchaseProduct " + sku + " " + developerPayload);
			if (!payNext)
			{
				if (GoogleIABEventListener.purchaseFailed != null) GoogleIABEventListener.purchaseFailed("unpaid: " + sku);
				return;
			}
			payNext = false;
			string token = System.Guid.NewGuid().ToString("N");
			// The signature is a Base64 SHA-256 hash of sku, payload and token, not the RSA
			// signature that Google Play attaches to purchases.
			byte[] hash = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(sku + "|" + developerPayload + "|" + token));
			lock (paid) paid.Add(token);
			GoogleIABEventListener.nowId = sku;
			GoogleIABEventListener.purToken = token;
			GoogleIABEventListener.purSnt = System.Convert.ToBase64String(hash);
			if (GoogleIABEventListener.purchaseSucceeded != null) GoogleIABEventListener.purchaseSucceeded(token, GoogleIABEventListener.purSnt);
		}
	}
}
