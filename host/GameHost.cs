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

	// what the scene wires by name (event delegates, animation/clip events, the tap on the monster), which nothing in src calls: all `send` may reach
	static readonly string[] Wired = {
		"ScreenAttack",
		"SkillOneClick",
		"SkillTwooClick",
		"ItemAttackSpdUp",
		"JewelryTap",
		"TreasureHit",
		"button_special",
		"PotionItemBuy",
		"DiamondUseItemBuy", // the finger shop's period rows, with their product: send GameManager DiamondUseItemBuy magic1hour
		"NExt", // the tutorial's page button
		"TapSelfTrue", // the player sheet's tab buttons
	};

	// starts the server stand-in, registers the two scenes and loads "Intro"
	public static void Start ()
	{
		server?.Stop (); // a new launch: the server stand-in starts again on the players kept beside the saved game
		int port;
		int.TryParse (Environment.GetEnvironmentVariable ("GAME_SERVER_PORT"), out port);
		server = GameServer.Server.Start (port, Path.Combine (Application.persistentDataPath, "server-players.json"));
		Environment.SetEnvironmentVariable ("GAME_SERVER_URL", server.Url);
		if (Environment.GetEnvironmentVariable ("GAME_AUTO_SIGNUP") == null)
			Environment.SetEnvironmentVariable ("GAME_AUTO_SIGNUP", "1");
		Engine.RegisterScene ("Intro", () => new GameObject ("GPGSMng").AddComponent<GPGSMng> ());
		Engine.RegisterScene ("Game", () => {
			new GameObject ("Sword-box").transform.SetParent (new GameObject ("UI Root").transform, false); // the UI panel sits under the scene's UI root
			new GameObject ("GameManager").AddComponent<GameManager> ();
		});
		SceneManager.LoadScene ("Intro");
		// the Intro scene signs in and runs the login chain, then loads "Game"
		bool signedUp = Environment.GetEnvironmentVariable ("GAME_AUTO_SIGNUP") != "1";
		for (int i = 0; i < 1200 && SceneManager.GetActiveScene ().name != "Game"; i++) {
			Engine.Step (0.05f);
			if (!signedUp && FindActive ("popup_signUp") != null) { // a new player: the sign-up form, filled in and sent as the player would
				signedUp = true;
				Command ("type label_signUserNick " + (Environment.GetEnvironmentVariable ("GAME_PLAYER_NICK") ?? "Hero"));
				Command ("click btn_signUp");
			}
		}
		Engine.Run (1f);
	}

	// one line of input; returns what it prints
	public static string Command (string line)
	{
		string[] w = Words (line);
		if (w.Length == 0) return "";
		switch (w [0]) {
		case "click": return w.Length < 2 ? "usage: click <Tag|object> [etcNumber] [field=value ...]" : Click (w [1], w.Skip (2).FirstOrDefault (a => !a.Contains ('=')), w.Skip (2).Where (a => a.Contains ('=')).ToArray ());
		case "send":
			if (w.Length < 3) return "usage: send <object> <method> [argument]";
			if (!Wired.Contains (w [2])) return "send: " + w [2] + " is not wired by the scene";
			GameObject o = FindActive (w [1]);
			if (o == null) return "no object " + w [1];
			int arg;
			if (w.Length > 3 && o.GetComponents<MonoBehaviour> ().Any (m => m.GetType ().GetMethods ().Any (x => x.Name == w [2] && x.GetParameters ().Length == 1 && x.GetParameters () [0].ParameterType == typeof (GameObject)))) {
				// a GameObject argument by name: one of the object's own (shown or not, as its inspector holds it, e.g. a sheet's hidden tab), else an active object
				GameObject a = o.GetComponentsInChildren<Transform> (true).Select (t => t.gameObject).FirstOrDefault (g => g.name == w [3]) ?? FindActive (w [3]);
				if (a == null) return "no object " + w [3];
				o.SendMessage (w [2], a);
			} else if (w.Length > 3 && int.TryParse (w [3], out arg)) o.SendMessage (w [2], arg); // an event delegate with its inspector argument, e.g. a tab's number
			else if (w.Length > 3) { if (!Delegate (o, w [2], w [3])) o.SendMessage (w [2], w [3]); } // or a string, e.g. a product id
			else o.SendMessage (w [2]);
			Engine.Step (0.05f);
			return "";
		case "wait":
			Engine.Run (float.Parse (w.Length > 1 ? w [1] : "1", System.Globalization.CultureInfo.InvariantCulture));
			return "";
		case "type": // text typed into an input field (its label)
			GameObject input = w.Length < 3 ? null : FindActive (w [1]);
			if (input == null) return "usage: type <active object> <text>";
			input.GetComponent<UILabel> ().text = string.Join (" ", w.Skip (2));
			return "";
		case "show": return Show ();
		case "quit": // the game saves on quit (OnApplicationQuit), as in Unity
			Application.Quit ();
			return "";
		}
		return "unknown command " + w [0];
	}

	// an event delegate with a string and its method's further parameters at their defaults, e.g. DiamondUseItemBuy (type, rebRt = -1)
	static bool Delegate (GameObject o, string method, string arg)
	{
		foreach (MonoBehaviour m in o.GetComponents<MonoBehaviour> ()) {
			MethodInfo x = m.GetType ().GetMethods ().FirstOrDefault (y => y.Name == method && y.GetParameters ().Length > 1 && y.GetParameters () [0].ParameterType == typeof (string) && y.GetParameters ().Skip (1).All (p => p.IsOptional));
			if (x != null) { x.Invoke (m, new object[] { arg }.Concat (x.GetParameters ().Skip (1).Select (p => p.DefaultValue)).ToArray ()); return true; }
		}
		return false;
	}

	// the words of a line; a word in double quotes may hold spaces: "ETC_GAMEOBJECT 4", getObject="ETC_GAMEOBJECT 4"
	static string[] Words (string line)
	{
		var words = new System.Collections.Generic.List<string> ();
		var word = new StringBuilder ();
		bool quoted = false, any = false;
		foreach (char ch in line.Trim () + " ") {
			if (ch == '"') { quoted = !quoted; any = true; }
			else if (ch == ' ' && !quoted) { if (any) words.Add (word.ToString ()); word.Clear (); any = false; }
			else { word.Append (ch); any = true; }
		}
		return words.ToArray ();
	}

	static GameObject FindActive (string name)
	{
		int slash = name.IndexOf ('/'); // "EquipmentInfo_2/equipBtn": a child of an active object, e.g. a list row's button
		if (slash > 0) return Engine.AllObjects ().Where (g => g.name == name.Substring (0, slash) && g.activeInHierarchy)
			.Select (g => g.transform.Find (name.Substring (slash + 1))).FirstOrDefault (t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
		return Engine.AllObjects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
	}

	// tags the game puts only on its own buttons, which `click <Tag>` does not make (pressed where the game shows them: the notice's `Button-ok`, a popup's button by name)
	static readonly string[] GameOwn = {
		// the notice's OK (NotiTextPopUp), after its opener checked the player can pay or set the price and goods on it
		"ButtonTag.InAppExpendablesBuy 2", "ButtonTag.InAppExpendablesBuy 3", "ButtonTag.FingerPotionBuy", "ButtonTag.TimeScaleBUffDiaBuySyccess",
		"ButtonTag.DiaUsePshs_buy", "ButtonTag.BuyMakingDesign",
		// a grant that src never shows (the first-payment popup); the ButtonMng forms of the jewel screens' tags, which carry JewelryButtonMng's
		"ButtonTag.InAppSuccRewardClose", "ButtonTag.JewelryAddHole", "ButtonTag.JewelryAddHoleDia", "ButtonTag.JewelryPurchase",
		// a popup's button that pays or moves on without checking its popup: boss won/lost, boss box and its video box, treasure, review, offline gold, day dungeon result, jewel combination, costume level-up, skill evolution
		"ButtonTag.Skill1Evo1", "ButtonTag.Skill1Evo2", "ButtonTag.Skill2Evo1", "ButtonTag.Skill2Evo2",
		"ButtonTag.bossattacktime_success", "ButtonTag.bossattacktime_fail", "BK_Tag", "ButtonTag.BossKillVideoRewardBox", "ButtonTag.TreasureKillReward0", "ButtonTag.TreasureKillReward1",
		"ButtonTag.TreasureKillReward2", "ButtonTag.TreasureKillReward3", "ButtonTag.TreasureKillReward4", "ButtonTag.TreasureKillReward5",
		"ButtonTag.ReviewOpen", "ButtonTag.ReviewClose", "ButtonTag.Review_gps_reward_close", "ButtonTag.longtimereward", "ButtonTag.DayDungeonResultClose",
		"ButtonTag.JewelryComni", "ButtonTag.ChoCostumeLevelUpClose",
		// a list row's button, given its tag or price by the row's own check: a done quest, a relic's level-up, a consumable's product, an owned box on the making screen
		"ButtonTag.Quest_Complete", "RebirthButtonTag.RebirthLevelUp", "ButtonTag.InAppExpendablesBuy 0", "ButtonTag.JewelryOpen", "ButtonTag.MakingTap_DiaBoxOpen",
		"ButtonTag.FamilyFieldSetGet", "ButtonTag.FamilyDetail", "EquipButtonTag.SkillEvolutionUp", "EquipButtonTag.SkillKangTaEvoLevelUp",
		// set by a row or a popup after its own check: the free finger row's 24 h, the period finger's notice (DiamondUseItemBuy), the high-stone row's coins, the costume's level-up and new-ability popups,
		// a done day quest, the socket's materials, the jewel offers' free hour, the rebirth popup's roulette
		"ButtonTag.FreeMagicFinger", "ButtonTag.FreeMindFinger", "ButtonTag.MagicFingerDiaBuy", "ButtonTag.MindFingerDiaBuy", "ButtonTag.MakingHighSton",
		"CostumeTag.ChoAbilityLvUpRandomRe", "CostumeTag.ChoAbilityNewStart", "ButtonTag.DayQuestReward", "JewelryButtonTag.JewelryAddHole",
		"JewelryButtonTag.JewelryFreeRefresh", "ButtonTag.JuvenRoulette",
	};

	// what a scene's inspector holds in a field, from text: a GameObject by an active object's name, an enum by its name
	static object Value (FieldInfo f, string v)
	{
		return f.FieldType == typeof (GameObject) ? FindActive (v) : f.FieldType.IsEnum ? Enum.Parse (f.FieldType, v) : Convert.ChangeType (v, f.FieldType, System.Globalization.CultureInfo.InvariantCulture);
	}

	// what the blank scene leaves in a field its inspector doesn't set: no object (or the blank made for the field), a zero number, a None tag, an empty string
	static bool Empty (object v, FieldInfo f, Component c)
	{
		GameObject g = (v as Component)?.gameObject ?? v as GameObject;
		if (v == null || v is UnityEngine.Object o && !o || v is string s && s == "") return true;
		return g != null ? g.name == f.Name && g.transform.parent == c.transform : (v is Enum || v.GetType ().IsPrimitive) && Convert.ToDouble (v) == 0;
	}

	// a button's tag with its number ("ButtonTag.InAppExpendablesBuy 3") where GameOwn holds its type, its tag or the two
	static string Own (GameObject g)
	{
		return g.GetComponents<MonoBehaviour> ().SelectMany (m => m.GetType ().GetFields ().Where (f => f.FieldType.IsEnum && f.FieldType.Name.EndsWith ("Tag"))
			.Select (f => (f.FieldType.Name, tag: f.FieldType.Name + "." + f.GetValue (m), n: m.GetType ().GetField ("etcNumber") is FieldInfo e ? " " + e.GetValue (m) : "")))
			.Where (x => GameOwn.Contains (x.Name) || GameOwn.Contains (x.tag) || GameOwn.Contains (x.tag + x.n)).Select (x => x.tag + x.n).FirstOrDefault ();
	}

	// a button of the game's own kind for the tag (ButtonMng for a ButtonTag, CityButtonMng for a CityButtonTag, ...), else an active object
	static string Click (string what, string etc, string[] fields)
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
			target = FindActive (what) ?? (etc != null ? FindActive (what + " " + etc) : null); // "click Jry_Purch_Info 2": an array's element
			if (target == null) return "no tag or active object " + what;
		}
		// what else the scene's button holds, e.g. etcString=com.mobs.x, getObject=popup_notice(Clone) (a GameObject by an active object's name), rebirthB=EvolutionLevelUp: only where the scene left it empty
		string own = tagType == null ? Own (target) : null;
		string refused = null;
		var was = new System.Collections.Generic.List<(FieldInfo f, MonoBehaviour m, object v, object now)> ();
		foreach (string kv in fields) {
			string name = kv.Substring (0, Math.Max (0, kv.IndexOf ('='))), v = kv.Substring (kv.IndexOf ('=') + 1);
			MonoBehaviour m = target.GetComponents<MonoBehaviour> ().FirstOrDefault (x => x.GetType ().GetField (name) != null);
			if (m == null) { refused = "no field " + kv; break; }
			FieldInfo f = m.GetType ().GetField (name);
			object old = f.GetValue (m), now = Value (f, v);
			if (!Empty (old, f, m) && !Equals (old, now)) { refused = "click: " + name + " is set on " + what + " by the game; a field=value fills only what the scene left empty"; break; }
			was.Add ((f, m, old, now));
			f.SetValue (m, now);
		}
		string set = refused == null ? Own (target) : null;
		if (set != null && set != own) refused = "click: " + set + " is only on the game's own button; press that one where the game shows it";
		if (refused != null) {
			foreach (var x in was) x.f.SetValue (x.m, x.v);
			if (tagType != null) UnityEngine.Object.DestroyImmediate (target);
			return refused;
		}
		bool hasClick = target.GetComponents<MonoBehaviour> ().Any (m => m.GetType ().GetMethod ("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
		if (hasClick && target.GetComponents<MonoBehaviour> ().Any (m => m.GetType ().GetMethod ("OnPress", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
			for (int p = 0; p < 2; p++) target.SendMessage ("OnPress"); // a tap on a button with both: press, release, then click
		string scene = SceneManager.GetActiveScene ().name;
		target.SendMessage (hasClick ? "OnClick" : "OnPress");
		Engine.Step (0.05f);
		if (scene != SceneManager.GetActiveScene ().name) Engine.Step (0.05f); // a scene it loads runs its Start before the first frame shows
		foreach (var x in was) if (Equals (x.f.GetValue (x.m), x.now)) x.f.SetValue (x.m, x.v); // a fill holds for its press only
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
