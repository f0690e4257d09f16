using UnityEngine;

//the road, scrolling with the bike, so distance and score follow the bike's speed
public class ScrollTexture : MonoBehaviour {
	public static float bikeSpeedScroll;
	public static float bikeSpeedScrollScore;

	void Update ()
	{
		bikeSpeedScroll = BikeControl.Instance.speed;
		bikeSpeedScrollScore = BikeControl.Instance.speed;
	}
}
