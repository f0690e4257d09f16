using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//the start: it does the host's part. The level scene is built in code, since engine scenes are
//not written here, and typed lines stand for the player's taps and the game's other scripts.
public static class Program {
	public const string levelScene = "Race";

	//every object that Manager finds by name; the ones it reads as Text get a Text
	static readonly string[] plainObjects = {
		"MusicObj", "loading", "Game UI", "Distance label", "Score label", "best_distance_l", "best_distance_l_dem",
		"game_over_panel", "buttons", "Retry_unityads", "loading_progress", "loadprogress", "options panel",
		"Buttons_Steering", "ButtonHandbrake", "Button_arrows", "ClosePass_Text", "Dialog_SlowDown",
		"Dialog_JumpBonus", "ImageFlash", "Dialog_CoolDriver", "ShFX_Pickup4", "ButtonPolice",
		"TimeDemolishion label", "ScoreDemolishion label", "gameOverDemolishion panel"
	};
	static readonly string[] textObjects = {
		"Distance text", "Score text", "Distance", "coin text", "count down text", "best", "Dialog_1KM",
		"TimeDemolishion text", "ScoreDemolishion text", "ScoreDestroyedCars"
	};

	//what was last printed of each thing on screen
	static readonly Dictionary<string, string> screen = new Dictionary<string, string> ();

	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	//hands the level to the stand-in, loads it, runs a frame and prints the screen
	public static void Start ()
	{
		SceneManager.build = name => {
			if (name == levelScene) {
				BuildLevel ();
			}
		};
		SceneManager.LoadSceneAsync (levelScene);
		PlayerLoop.RunFrame ();
		screen.Clear ();
		PrintScreen ();
	}

	static void BuildLevel ()
	{
		foreach (string name in plainObjects) {
			new GameObject (name);
		}
		foreach (string name in textObjects) {
			new GameObject (name).AddComponent<Text> ();
		}
		new GameObject ("ButtonWheelie").AddComponent<Image> ();
		new GameObject ("Main Camera").AddComponent<Camera> ().transform.position = new Vector3 (0, 3, -10);
		new GameObject ("Bike").AddComponent<BikeControl> ();
		new GameObject ("Road").AddComponent<ScrollTexture> ();
		new GameObject ("Return button").AddComponent<returnButton> ();
		new GameObject ("Smart banner separator").AddComponent<smartBannerSeparator> ();
		new GameObject ("GIF canvas").AddComponent<offCanvasGif> ();
		new GameObject ("Google Play").AddComponent<GPautentication> ();
		new GameObject ("Analytics").AddComponent<GoogleAnalyticsV4> ();

		GameObject managerObject = new GameObject ("Manager");
		managerObject.AddComponent<AudioSource> ();
		Manager manager = managerObject.AddComponent<Manager> ();
		manager.volumeSlider = managerObject.AddComponent<Slider> ();
		manager.volumeSlider.value = 1;
		foreach (FieldInfo field in typeof (Manager).GetFields ().Where (f => f.Name.StartsWith ("sound_"))) {
			field.SetValue (manager, new AudioClip { name = field.Name });
		}
	}

	//runs one typed line, then prints what it changed on screen; a wrong line says why
	public static void Do (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if (words.Length == 2 && words[0] == "wait") {
				for (int frames = (int) Math.Round (double.Parse (words[1], CultureInfo.InvariantCulture) / PlayerLoop.frameStep); frames > 0; frames--) {
					PlayerLoop.RunFrame ();
				}
			} else if (words.Length > 0) {
				Call (words[0], words.Skip (1).ToArray ());
			}
		} catch (Exception e) {
			Console.WriteLine ("? " + (e.InnerException ?? e).Message);
		}
		PrintScreen ();
	}

	//Type.Member: a public method or field of the scene's component of that type, or of a static class
	static void Call (string typeAndMember, string[] values)
	{
		string[] names = typeAndMember.Split ('.');
		Type type = typeof (Manager).Assembly.GetTypes ().FirstOrDefault (t => t.IsPublic && t.Name == names[0]);
		if (names.Length != 2 || type == null) {
			throw new ArgumentException ("not a line: wait S, or Type.Member [value ...] of a known type");
		}
		object target = null;
		if (typeof (Component).IsAssignableFrom (type)) {
			target = SceneManager.GetActiveScene ().GetRootGameObjects ().Select (o => o.GetComponent (type)).FirstOrDefault (c => c != null);
			if (target == null) {
				throw new ArgumentException ("no " + type.Name + " in scene " + SceneManager.GetActiveScene ().name);
			}
		}
		FieldInfo field = type.GetField (names[1]);
		MethodInfo method = type.GetMethods ().FirstOrDefault (m => m.Name == names[1] && m.GetParameters ().Count (p => !p.IsOptional) <= values.Length && values.Length <= m.GetParameters ().Length);
		if (field != null && values.Length == 0) {
			Console.WriteLine ("= " + field.GetValue (target));
		} else if (field != null && values.Length == 1) {
			field.SetValue (target, Convert (values[0], field.FieldType));
		} else if (method != null) {
			object result = method.Invoke (target, method.GetParameters ().Select ((p, i) => i < values.Length ? Convert (values[i], p.ParameterType) : p.DefaultValue).ToArray ());
			if (method.ReturnType != typeof (void)) {
				Console.WriteLine ("= " + result);
			}
		} else {
			throw new ArgumentException (type.Name + " has no public field or method " + names[1] + " for " + values.Length + " values");
		}
	}

	static object Convert (string value, Type type)
	{
		return type.IsEnum ? Enum.Parse (type, value) : System.Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
	}

	//prints each object shown or hidden, each text or colour changed and the camera moved
	static void PrintScreen ()
	{
		foreach (GameObject o in SceneManager.GetActiveScene ().GetRootGameObjects ()) {
			Print (o.name, (o.activeSelf ? "+ " : "- ") + o.name, "- " + o.name);
			Text text = o.GetComponent<Text> ();
			if (text != null) {
				Print (o.name + "|text", o.name + ": " + text.text.Replace ("\n", " / "), o.name + ": ");
				Print (o.name + "|colour", o.name + " colour " + text.color, o.name + " colour " + Color.white);
			}
			Image image = o.GetComponent<Image> ();
			if (image != null) {
				Print (o.name + "|colour", o.name + " colour " + image.color, o.name + " colour " + Color.white);
			}
			if (o.GetComponent<Camera> () != null) {
				Print (o.name + "|position", o.name + " at " + o.transform.position, null);
			}
		}
	}

	//things not printed yet start hidden, empty and white
	static void Print (string key, string now, string unchanged)
	{
		if ((screen.TryGetValue (key, out string before) ? before : unchanged) != now) {
			Console.WriteLine (now);
		}
		screen[key] = now;
	}
}
