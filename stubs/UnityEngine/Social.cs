// Stand-in for Unity's Social API: a local player signed in on request (id from GAME_PLAYER_ID, default "player1"); scores and achievements are recorded.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unlike Unity's IUserProfile, this interface has no state or image, and ILocalUser below
	/// lacks friends and LoadFriends.
	/// </summary>
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
		bool authenticated { get; }
		bool underage { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public string userName => PlayerId;
			public string id => PlayerId;
			public bool isFriend => false;
			public bool underage => false;
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
			public void Authenticate(Action<bool, string> callback) { authenticated = true; callback?.Invoke(true, null); }
		}

		static LocalUser user;
		static string playerId;
		public static readonly List<string> Reported = new List<string>();
		internal static string PlayerId => playerId ??= Environment.GetEnvironmentVariable("GAME_PLAYER_ID") is string s && s.Length > 0 ? s : "player1";
		internal static void Forget() { user = null; playerId = null; Reported.Clear(); }

		public static ILocalUser localUser => user ??= new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) { Reported.Add("score " + board + " " + score); callback?.Invoke(true); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Reported.Add("achievement " + achievementID + " " + progress); callback?.Invoke(true); }
		public static void ShowAchievementsUI() => Reported.Add("ShowAchievementsUI");
		public static void ShowLeaderboardUI() => Reported.Add("ShowLeaderboardUI");
	}
}
