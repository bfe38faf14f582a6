// Stand-in for UnityEngine.SceneManagement (blank scene): the active scene's name; loading switches at the end of the frame and runs the host's builder.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded => true;
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName, null);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadScene(sceneName, null);
		public static AsyncOperation LoadSceneAsync(string sceneName) { var op = new AsyncOperation(); Engine.LoadScene(sceneName, op); return op; }
	}
}
