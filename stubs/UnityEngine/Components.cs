// Stand-in for Unity's built-in components and assets that the scripts use: AudioSource, Animator,
// Camera, colliders, AudioClip, TextAsset and Texture2D. Blank: no sound, picture or physics.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip _clip;
		[SerializeField] bool _playOnAwake = true;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip clip { get { return _clip; } set { _clip = value; } }
		public bool playOnAwake { get { return _playOnAwake; } set { _playOnAwake = value; } }

		/// <summary>
		/// In this stub, Play only sets isPlaying when a clip is set, and the flag stays on until
		/// the component is disabled. In Unity it clears when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }

		void OnEnable() { if (clip != null && playOnAwake) Play(); }
		void OnDisable() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public string state = "";
		public void Play(string stateName) { state = stateName; }
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }
}
