// Stand-ins for Unity's UI (UnityEngine.UI), its pointer events (UnityEngine.EventSystems) and its audio mixer
// (UnityEngine.Audio): they hold what the scripts set; nothing is drawn or heard, a mixer change goes to the log.
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public Image image;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		public bool SetFloat(string name, float value) {
			Engine.Log("mixer " + name + ": " + value + " dB");
			return true;
		}
	}
}
