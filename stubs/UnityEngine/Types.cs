// Stand-in for Unity's small value types and static services (Vector3, Color, Time, Random, Debug,
// Input, Application, QualitySettings and the enums the scripts name). Not Unity.
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Max(0f, Math.Min(1f, t));
			return a + (b - a) * t;
		}
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
		}
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is a settable field set once from Engine.FrameTime; in Unity it is read-only
		/// and scaled by timeScale.
		/// </summary>
		public static float deltaTime = Engine.FrameTime;
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();
		/// <summary>Int maximum excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		/// <summary>Float maximum included.</summary>
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool _escapeUp;
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && _escapeUp; }
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		static string _persistentDataPath = "save";
		/// <summary>
		/// platform is a settable field defaulting to Android; Unity reports the running platform
		/// read-only.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string version = "1.0";
		public static string dataPath = ".";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;

		/// <summary>Set by the host; PlayerPrefs is read again from the new folder.</summary>
		public static string persistentDataPath
		{
			get { return _persistentDataPath; }
			set { _persistentDataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Load(); }
		}

		public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}
}
