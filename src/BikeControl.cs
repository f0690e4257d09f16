using UnityEngine;

//the player's bike; its physics sets speed, grounded and crash
public class BikeControl : MonoBehaviour {
	public static BikeControl Instance;

	public float speed; //km/h
	public bool grounded = true;
	public bool crash;
	public bool pointEvents = true; //bike still reports close passes, jumps and coins

	void Awake ()
	{
		Instance = this;
	}

	public void StopPointEventsWhenCrash ()
	{
		pointEvents = false;
	}

	public void AccelZero ()
	{
		speed = 0;
	}
}
