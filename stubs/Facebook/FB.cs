// Stand-in for the Facebook Unity SDK's FB: records the calls; Init succeeds at once.
using System.Collections.Generic;

public static class FB
{
	public static readonly List<string> Calls = new List<string>();
	public static bool IsInitialized { get; private set; }

	public static void Init(System.Action onInitComplete, System.Action<bool> onHideUnity = null, string authResponse = null)
	{
		Calls.Add("Init");
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void ActivateApp() { Calls.Add("ActivateApp"); }
}
