// Stand-in for the Unity native dialog plugin's DialogManager: records the calls; no dialog is shown.
using System.Collections.Generic;

public class DialogManager
{
	public static readonly DialogManager Instance = new DialogManager();
	public readonly List<string> Calls = new List<string>();

	public void DissmissDialog(int id) { Calls.Add("DissmissDialog " + id); }
}
