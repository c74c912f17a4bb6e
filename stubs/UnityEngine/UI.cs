// Stand-in for the Unity engine: Camera, Canvas, CanvasGroup and the UnityEngine.UI widgets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public sealed class Camera : Behaviour {
		public float aspect = 9f / 16f;
		/// <summary>
		/// This picks the first enabled live camera and never checks the MainCamera tag that Unity
		/// requires.
		/// </summary>
		public static Camera main { get { return Runtime.LiveComponents ().OfType<Camera> ().FirstOrDefault (c => c.enabled); } }
	}

	public sealed class Canvas : Behaviour { }

	public sealed class AudioSource : Behaviour {
		public void Play () { }
	}

	public sealed class CanvasGroup : Behaviour {
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	public class Text : Graphic {
		public string text = "";
		public Text () { color = new Color (0.196f, 0.196f, 0.196f); }
	}

	public class Button : Behaviour { }

	public class ScrollRect : Behaviour {
		public bool vertical = true;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();
}

namespace UnityEngine.Analytics {
	public static class AnalyticsEvent { }
}

namespace UnityEngine.SocialPlatforms.Impl {
	public class UserProfile { }
}

namespace Tapjoy {
	public class TJPlacement { }
}
