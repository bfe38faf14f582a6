// Stand-in for the Naver Cafe PLUG SDK's GLink: records the calls; no community screen opens.
using System.Collections.Generic;

public class GLink
{
	public static readonly List<string> Calls = new List<string>();
	static readonly GLink instance = new GLink();

	public static GLink sharedInstance() { return instance; }

	public void executeHome() { Calls.Add("executeHome"); }

	public void executeProfile() { Calls.Add("executeProfile"); }
}
