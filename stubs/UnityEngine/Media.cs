// A stand-in for the Unity engine, which cannot run here: sound and rendering are devices and are not
// rebuilt. A sound prints a line "sound <clip name>"; the rest keep the values that the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Sound (clip); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) { Sound (clip); }

		public void Play () {
			if (!isPlaying) Sound (clip);
			isPlaying = true;
		}

		public void Stop () { isPlaying = false; }

		static void Sound (AudioClip clip) { Console.WriteLine ("sound " + clip.name); }
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools [name] = value; }
		// The host's part: the pose shown.
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
	}

	public class Texture2D : Object { }

	public class Material : Object {
		internal Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D> ();

		public void SetTexture (string name, Texture2D value) { textures [name] = value; }
	}

	public class Projector : Behaviour {
		public Material material;
		public bool isOrthoGraphic;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public static class RenderSettings {
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
	}
}
