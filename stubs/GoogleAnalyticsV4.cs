// Stand-in for Google Analytics: it prints the screens logged.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public static GoogleAnalyticsV4 instance;

	void Awake ()
	{
		instance = this;
	}

	public void LogScreen (string title)
	{
		Console.WriteLine ("analytics " + title);
	}
}
