// Stand-in for the Unity engine's UI types: plain components that keep their values and draw nothing.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Toggle : Behaviour {
		public bool isOn = true;
	}
}
