using UnityEngine;

//the bar drawn above the banner ad
public class smartBannerSeparator : MonoBehaviour {
	public static smartBannerSeparator Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void Separator_ON ()
	{
		gameObject.SetActive (true);
	}

	public void Separator_OFF ()
	{
		gameObject.SetActive (false);
	}
}
