// Stand-in for the Unity engine's UI (UnityEngine.UI, uGUI): components that keep their state; nothing is drawn.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		Color c = Color.white;
		public virtual Color color { get { return c; } set { c = value; } }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		string t = "";
		public virtual string text { get { return t; } set { t = value; } }
	}
	public class Image : MaskableGraphic
	{
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}
	public class Selectable : UIBehaviour
	{
		bool i = true;
		public bool interactable { get { return i; } set { i = value; } }
	}
	public class Button : Selectable { }
	public class Toggle : Selectable { public bool isOn { get; set; } }
	public class Slider : Selectable
	{
		float v;
		public float minValue, maxValue = 1f;
		/// <summary>
		/// Unity also fires onValueChanged when the value changes; this stub only clamps and stores
		/// it.
		/// </summary>
		public float value { get { return v; } set { v = Mathf.Clamp(value, minValue, maxValue); } }
	}
}
