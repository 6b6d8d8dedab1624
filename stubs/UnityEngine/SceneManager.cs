// Stand-in for UnityEngine.SceneManagement: the switch happens at the end of the frame (Engine.cs).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get { return Engine._activeScene; } }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene(); }
	}
}
