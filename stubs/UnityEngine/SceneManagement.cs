// Stand-in for Unity's scene manager (not Unity's code): a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			PlayerLoop.pendingScene = sceneName;
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			LoadScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = PlayerLoop.activeScene };
		}
	}
}
