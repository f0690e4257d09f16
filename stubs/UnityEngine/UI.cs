// Stand-in for Unity's UI: the texts, the image and the slider that the race level reads.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Slider : Component
	{
		public float value;
	}
}
