// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// UnityEngine.SceneManagement: scenes load through the builders the host registered.
namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

// Loads run at the end of the current frame and call the builder the host registered for the name.
public static class SceneManager
{
	public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
	public static void LoadScene(string sceneName, LoadSceneMode mode)
	{
		if (!Engine.HasScene(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered."); return; }
		Engine.QueueLoad(sceneName, mode, null);
	}
	public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
	public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
	{
		if (!Engine.HasScene(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered."); return null; }
		var op = new AsyncOperation();
		Engine.QueueLoad(sceneName, mode, op);
		return op;
	}
}
