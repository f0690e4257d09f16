// Stand-in for Google Play Games sign-in, achievements and leaderboards: it prints what it sends.
using System;
using UnityEngine;

public class GPautentication : MonoBehaviour {
	public static GPautentication Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void GP_Wheelie_Unlocked ()
	{
		Console.WriteLine ("achievement wheelie unlocked");
	}

	public void GP_Handbrake_Unlocked ()
	{
		Console.WriteLine ("achievement handbrake unlocked");
	}

	public void UpdateLeaderboardsEndLevel_distance ()
	{
		Console.WriteLine ("leaderboard distance " + PlayerPrefs.GetFloat ("bestDistance").ToString ("f2"));
	}

	public void UpdateLeaderboardsEndLevel ()
	{
		Console.WriteLine ("leaderboard score " + PlayerPrefs.GetFloat ("bestScore").ToString ("f0"));
	}

	public void UpdateLeaderboardsEndDemoLevel ()
	{
		Console.WriteLine ("leaderboard destroyed cars " + PlayerPrefs.GetFloat ("bestDestroyedCars").ToString ("f0"));
	}
}
