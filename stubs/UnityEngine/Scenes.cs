// Stand-in for the Unity engine, not Unity: scene loading on the host's build list, and the Android activity that hosts the game.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.scene, buildIndex = Engine.scenes.IndexOf(Engine.scene) };
		}

		// at the end of the frame the current scene's objects go and the host lays out the new scene
		public static void LoadScene(string sceneName)
		{
			Engine.next_scene = sceneName;
		}
	}
}

namespace UnityEngine
{
	// Stand-in for the Android activity (com.unity3d.player.UnityPlayer.currentActivity) that shows ads and exits the app:
	// it shows nothing and records each call.
	public class AndroidJavaObject
	{
		// each call made on the activity, as "method(arg, ...)"
		public static List<string> calls = new List<string>();

		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
		{
			return new T();
		}
	}
}
