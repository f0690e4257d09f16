// Stand-in for Unity's scene manager: a scene is built by the host, by name, at the frame after
// its load is asked for. The old scene's objects and coroutines go; static fields stay.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public class Scene
	{
		public string name;
		internal readonly List<GameObject> objects = new List<GameObject> ();

		public GameObject[] GetRootGameObjects ()
		{
			return objects.ToArray ();
		}
	}

	public static class SceneManager
	{
		//the host: makes the objects of the scene of that name
		public static Action<string> build;

		static Scene active = new Scene ();
		static string pending;

		public static Scene GetActiveScene ()
		{
			return active;
		}

		public static void LoadSceneAsync (string name)
		{
			pending = name;
		}

		internal static void LoadPending ()
		{
			if (pending != null) {
				active = new Scene { name = pending };
				pending = null;
				PlayerLoop.DropAll ();
				Time.levelLoadTime = Time.now;
				Console.WriteLine ("scene " + active.name + " loaded");
				build?.Invoke (active.name);
			}
		}
	}
}
