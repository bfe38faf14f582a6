// Stand-in for the UniAndroidPermission plugin: records the calls; a request is granted and its allow callback runs.
using System.Collections.Generic;

public static class UniAndroidPermission
{
	public static readonly List<string> Calls = new List<string>();
	static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();

	public static bool IsPermitted(AndroidPermission permission) { return granted.Contains(permission); }

	public static void RequestPremission(AndroidPermission permission, System.Action onAllow = null, System.Action onDeny = null)
	{
		Calls.Add("RequestPremission " + permission);
		granted.Add(permission);
		if (onAllow != null) onAllow();
	}
}
