// Stand-in for Prime31's GoogleIABEventListener with the game's fields: the last purchase, and hooks the game's code sets.
namespace Prime31
{
	public static class GoogleIABEventListener
	{
		public static string nowId;
		public static string purToken;
		public static string purSnt;
		// (purchase token, signature) of a paid purchase.
		public static System.Action<string, string> purchaseSucceeded;
		public static System.Action<string> purchaseFailed;
	}
}
