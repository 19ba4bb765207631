// Stand-in for Unity's UnityEngine.UI: a text box and a fill bar, with nothing drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		/// <summary>
		/// Unity clamps fillAmount to 0..1; this field takes any value.
		/// </summary>
		public float fillAmount = 1f;
	}
}
