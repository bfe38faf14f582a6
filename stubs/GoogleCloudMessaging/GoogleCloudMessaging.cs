// Stand-in for the GCM push plugin's GoogleCloudMessaging: records the calls.
using System.Collections.Generic;

public static class GoogleCloudMessaging
{
	public static readonly List<string> Calls = new List<string>();

	public static void cancelAll() { Calls.Add("cancelAll"); }
}
