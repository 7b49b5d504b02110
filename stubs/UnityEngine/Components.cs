// Stand-in for Unity's text, sprite, animation and sound components (UnityEngine 4.x): they keep
// their values; a sound that plays is printed.
using System.Collections.Generic;

namespace UnityEngine {
	public class TextMesh : Component {
		public string text;
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> values = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){ values[name] = value; }
		public bool GetBool(string name){ return values.TryGetValue(name, out bool v) && v; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play(){
			isPlaying = true;
			Debug.Log("sound: " + name);
		}
	}
}
