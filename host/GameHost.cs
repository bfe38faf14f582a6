// The start: plays Unity's part for the game (scenes, frame loop, the player's input), as DESIGN.md "The start" says.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameHost
{
	public static GameServer.Server server;

	// starts the server stand-in, registers the two scenes and loads "Intro"
	public static void Start ()
	{
		if (server == null) {
			int port;
			int.TryParse (Environment.GetEnvironmentVariable ("GAME_SERVER_PORT"), out port);
			server = GameServer.Server.Start (port);
			Environment.SetEnvironmentVariable ("GAME_SERVER_URL", server.Url);
		}
		if (Environment.GetEnvironmentVariable ("GAME_AUTO_SIGNUP") == null)
			Environment.SetEnvironmentVariable ("GAME_AUTO_SIGNUP", "1");
		Engine.RegisterScene ("Intro", () => new GameObject ("GPGSMng").AddComponent<GPGSMng> ());
		Engine.RegisterScene ("Game", () => new GameObject ("GameManager").AddComponent<GameManager> ());
		SceneManager.LoadScene ("Intro");
		// the Intro scene signs in and runs the login chain, then loads "Game"
		for (int i = 0; i < 1200 && SceneManager.GetActiveScene ().name != "Game"; i++)
			Engine.Step (0.05f);
		Engine.Run (1f);
	}

	// one line of input; returns what it prints
	public static string Command (string line)
	{
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		switch (w [0]) {
		case "click": return w.Length < 2 ? "usage: click <Tag|object> [etcNumber]" : Click (w [1], w.Length > 2 ? w [2] : null);
		case "send":
			if (w.Length < 3) return "usage: send <object> <method>";
			GameObject o = FindActive (w [1]);
			if (o == null) return "no object " + w [1];
			o.SendMessage (w [2]);
			Engine.Step (0.05f);
			return "";
		case "wait":
			Engine.Run (float.Parse (w.Length > 1 ? w [1] : "1", System.Globalization.CultureInfo.InvariantCulture));
			return "";
		case "show": return Show ();
		case "quit": return "";
		}
		return "unknown command " + w [0];
	}

	static GameObject FindActive (string name)
	{
		return Engine.AllObjects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
	}

	// a button of the game's own kind for the tag (ButtonMng for a ButtonTag, CityButtonMng for a CityButtonTag, ...), else an active object
	static string Click (string what, string etc)
	{
		Assembly game = typeof (GameManager).Assembly;
		string enumName = null, value = what;
		if (what.Contains ('.')) { enumName = what.Substring (0, what.IndexOf ('.')); value = what.Substring (what.IndexOf ('.') + 1); }
		Type tagType = game.GetTypes ().Where (t => t.IsEnum && (enumName == null ? t.Name.EndsWith ("Tag") : t.Name == enumName) && Enum.GetNames (t).Contains (value))
			.OrderBy (t => t.Name == "ButtonTag" ? 0 : 1).FirstOrDefault ();
		GameObject target;
		if (tagType != null) {
			Type button = game.GetTypes ().FirstOrDefault (t => typeof (MonoBehaviour).IsAssignableFrom (t) && t.GetFields ().Any (f => f.FieldType == tagType));
			if (button == null) return "no button for " + tagType.Name;
			target = new GameObject ("Button-" + value);
			Component c = target.AddComponent (button);
			button.GetFields ().First (f => f.FieldType == tagType).SetValue (c, Enum.Parse (tagType, value));
			FieldInfo n = button.GetField ("etcNumber");
			if (etc != null && n != null) n.SetValue (c, int.Parse (etc));
		} else {
			target = FindActive (what);
			if (target == null) return "no tag or active object " + what;
		}
		bool hasClick = target.GetComponents<MonoBehaviour> ().Any (m => m.GetType ().GetMethod ("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
		target.SendMessage (hasClick ? "OnClick" : "OnPress");
		Engine.Step (0.05f);
		if (tagType != null) UnityEngine.Object.Destroy (target);
		return "";
	}

	// the renderer's stand-in: the text of every active label
	public static string Show ()
	{
		var sb = new StringBuilder ();
		foreach (GameObject g in Engine.AllObjects ()) {
			if (!g.activeInHierarchy) continue;
			UILabel l = g.GetComponents<UILabel> ().FirstOrDefault ();
			if (l != null && !string.IsNullOrEmpty (l.text)) sb.Append (g.name).Append (": ").Append (l.text.Replace ("\n", " ")).Append ('\n');
		}
		return sb.ToString ();
	}
}
