// Starts the game for a test the way host/ does: a fresh data folder, a new player, the game's statics as at launch.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play
{
	static int games;

	public static void NewGame (string player)
	{
		string dir = Path.Combine (Path.GetTempPath (), "swordgame-tests", player + "-" + Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (dir);
		Environment.SetEnvironmentVariable ("GAME_DATA_PATH", dir);
		Environment.SetEnvironmentVariable ("GAME_PLAYER_ID", player + Guid.NewGuid ().ToString ("N").Substring (0, 8));
		Environment.SetEnvironmentVariable ("GAME_PLAYER_NICK", "Hero" + ++games); // the server refuses a nickname taken by an earlier game
		UnityEngine.Random.InitState (1); // the same monsters, drops and rolls on every run, whatever ran before
		Restart ();
	}

	// starts the game again on the same player and data folder, as a new launch of the app
	public static void Restart ()
	{
		GameHost.server?.Stop (); // the last run's process ends: its server stand-in stops (and saves) on the last run's clock
		Engine.Reset ();
		ResetStatics (typeof (GameManager).Assembly);
		GameHost.Start ();
		if (SceneManager.GetActiveScene ().name == "Intro" && !GPGSMng.GetInstance.popup_signUp.activeSelf)
			GameHost.Command ("click btn_close"); // the attendance book of the day's first login: its close button (not a refused sign-up)
		Engine.Run (1f);
	}

	// a new process would start with the game's static fields as their initialisers set them
	static void ResetStatics (Assembly game)
	{
		foreach (Type t in game.GetTypes ()) {
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			// ConstructorInfo.Invoke runs a type initializer only once: call it again through IL
			var cctor = new System.Reflection.Emit.DynamicMethod ("cctor", null, null, t, true);
			var il = cctor.GetILGenerator ();
			il.Emit (System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
			il.Emit (System.Reflection.Emit.OpCodes.Ret);
			cctor.Invoke (null, null);
		}
	}

	public static string Do (params string[] commands)
	{
		string output = "";
		foreach (string c in commands) output += GameHost.Command (c);
		return output;
	}

	public static GameDatabase Db { get { return GameDatabase.GetInstance (); } }

	public static string UserData (int slot, int index) { return Db.DictionaryGetData ("userData" + slot, index); }
}
