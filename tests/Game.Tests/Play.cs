// Starts the game for a test the way host/ does, on a fresh data folder and a new player.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play
{
	public static void NewGame (string player)
	{
		string dir = Path.Combine (Path.GetTempPath (), "swordgame-tests", player + "-" + Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (dir);
		Environment.SetEnvironmentVariable ("GAME_DATA_PATH", dir);
		Environment.SetEnvironmentVariable ("GAME_PLAYER_ID", player + Guid.NewGuid ().ToString ("N").Substring (0, 8));
		Engine.Reset ();
		GameHost.Start ();
	}
}
