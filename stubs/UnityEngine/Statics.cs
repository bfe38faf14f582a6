// Stand-in for Unity's static services (blank scene): simulated Time, Debug to stderr on GAME_LOG=1, Application, Screen, Input (no touches), SystemInfo.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime => realtimeSinceStartup;
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		/// <summary>
		/// Time moves only when this is called with a simulated step, unlike Unity, which measures
		/// real frame time.
		/// </summary>
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
			timeScale = 1; frameCount = 0;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Logs only when GAME_LOG is "1", and only to standard error with the context ignored,
		/// where Unity always logs to its console.
		/// </summary>
		static bool On => Environment.GetEnvironmentVariable("GAME_LOG") == "1";
		static void Write(string kind, object m) { if (On) Console.Error.WriteLine(kind + m); }
		public static void Log(object message) => Write("", message);
		public static void Log(object message, Object context) => Write("", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogWarning(object message) => Write("[warning] ", message);
		public static void LogWarning(object message, Object context) => Write("[warning] ", message);
		public static void LogError(object message) => Write("[error] ", message);
		public static void LogError(object message, Object context) => Write("[error] ", message);
		public static void LogException(Exception e) => Write("[exception] ", e);
	}

	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

	public static class Application
	{
		public static string LastOpenedURL { get; internal set; }
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "swordgame");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		/// <summary>
		/// Platform, language, version and names are fixed here, where Unity reports the running
		/// device and project settings.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isMobilePlatform => true;
		public static bool isEditor => false;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage => SystemLanguage.Korean;
		public static string version => "1.0";
		public static string companyName => "swordgame";
		public static string productName => "swordgame";
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Only records the URL, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) => LastOpenedURL = url;
		public static void Quit()
		{
			Engine.QuitRequested = true;
			// leaving the app pauses it first: the game uploads what it has not sent (OnApplicationPause(true)), whose answers come before it quits
			foreach (var g in Engine.AllObjects()) if (g.activeInHierarchy) Engine.Send(g, "OnApplicationPause", true, true);
			Engine.Settle(100);
			foreach (var g in Engine.AllObjects()) if (g.activeInHierarchy) Engine.Send(g, "OnApplicationQuit", null, false);
			PlayerPrefs.Flush(); // Unity writes PlayerPrefs on quit
		}
		public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
		public static void LoadLevel(string name) => Engine.LoadScene(name, null);
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.LoadScene(name, op); return op; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		public static bool activityIndicator { get; private set; }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() => activityIndicator = true;
		public static void StopActivityIndicator() => activityIndicator = false;
		public static void Vibrate() { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Built from Social.PlayerId, where Unity reads an identifier from the device.
		/// </summary>
		public static string deviceUniqueIdentifier => "device-" + Social.PlayerId;
		public static string deviceModel => "blank-device";
		public static string operatingSystem => "Android OS 8.1.0 / API-27 (OPM1.171019.011/G960NKSU2BRH5)"; // as Android's Unity gives it (GetSDKLevel reads the API level)
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, C = 99, L = 108 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// Every read reports no pointer, key or touch, as if no one ever touched the screen.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition => Vector3.zero;
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
	}
}
