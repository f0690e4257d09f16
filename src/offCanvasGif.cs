using UnityEngine;

//the canvas that holds the GIF share button
public class offCanvasGif : MonoBehaviour {
	public static offCanvasGif Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void Switch_off_canvas ()
	{
		gameObject.SetActive (false);
	}
}
