using UnityEngine;

//the phone's back button: pause in play, resume when paused, garage at the end screen
public class returnButton : MonoBehaviour {
	public static returnButton Instance;

	string screen;

	void Awake ()
	{
		Instance = this;
	}

	public void ImInGamePlay ()
	{
		screen = "gameplay";
	}

	public void ImInPaused ()
	{
		screen = "paused";
	}

	public void ImInEndScreen ()
	{
		screen = "end";
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (screen == "gameplay") {
				Manager.Instance.openOptionsPanel ();
			} else if (screen == "paused") {
				Manager.Instance.closeOptionsPanel ();
			} else if (screen == "end") {
				Manager.Instance.garage ();
			}
		}
	}
}
