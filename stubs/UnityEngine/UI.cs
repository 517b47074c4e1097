// Stand-in for the Unity engine's UI: the controls keep their values.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
	}

	public class Slider : MonoBehaviour
	{
		public float value { get; set; }
	}
}
