// Stand-in for Unity's UI, not Unity itself: the fields that the scripts set, nothing drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Slider : MonoBehaviour
	{
		/// <summary>
		/// Starts at 0, unlike Unity's default of 1.
		/// </summary>
		public float maxValue;
		float current;

		// kept between 0 and maxValue
		public float value {
			get { return current; }
			set { current = System.Math.Max (0, System.Math.Min (maxValue, value)); }
		}
	}
}
