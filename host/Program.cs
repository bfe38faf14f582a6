// The start: `dotnet run --project host`, then one command a line (click, send, wait, show, quit).
using System;

public static class Program
{
	public static int Main (string[] args)
	{
		GameHost.Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string output = GameHost.Command (line);
			if (output.Length > 0) Console.Write (output.EndsWith ("\n") ? output : output + "\n");
			if (UnityEngine.Engine.QuitRequested) break;
		}
		if (!UnityEngine.Engine.QuitRequested) GameHost.Command ("quit"); // the end of input quits as `quit` does
		GameHost.server.Stop ();
		return 0;
	}
}
