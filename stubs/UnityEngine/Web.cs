// Stand-in for Unity's WWW, AssetBundle, Resources and the coroutine yield types. Not Unity.
// WWW answers from Engine.ServerFolder (a URL's last path segment, query dropped) when it is set,
// else with a real HTTP GET. An asset bundle here is a text file of this stand-in's own: the first
// line "#StandInAssetBundle", then one asset name a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _done;
		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : 0f; } }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string url;
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		AssetBundle _assetBundle;
		public AssetBundle assetBundle { get { return _assetBundle ?? (_assetBundle = AssetBundle.FromBytes(bytes, url)); } }

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				if (Engine.ServerFolder != null)
				{
					string file = Path.Combine(Engine.ServerFolder, url.Split('?')[0].TrimEnd('/').Split('/').Last());
					if (File.Exists(file)) bytes = File.ReadAllBytes(file);
					else error = "404 Not Found";
				}
				else
				{
					HttpResponseMessage response = _http.GetAsync(url).Result;
					if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().Result;
					else error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = (e.InnerException ?? e).Message; }
		}

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public class AssetBundle : Object
	{
		public const string Header = "#StandInAssetBundle";
		internal static readonly HashSet<string> _loaded = new HashSet<string>();
		string[] _assets;
		string _key;

		internal static AssetBundle FromBytes(byte[] data, string key)
		{
			string[] lines = Encoding.UTF8.GetString(data ?? new byte[0]).Split('\n').Select(l => l.Trim()).ToArray();
			if (lines[0] != Header || _loaded.Contains(key)) return null;
			_loaded.Add(key);
			return new AssetBundle { _assets = lines.Skip(1).Where(l => l.Length > 0).ToArray(), _key = key, name = Path.GetFileName(key) };
		}

		/// <summary>Null for a missing or foreign file, or one whose bundle is still loaded.</summary>
		public static AssetBundle LoadFromFile(string path)
		{
			return File.Exists(path) ? FromBytes(File.ReadAllBytes(path), Path.GetFullPath(path)) : null;
		}

		public T LoadAsset<T>(string assetName) where T : Object
		{
			if (!_assets.Contains(assetName)) return null;
			if (typeof(T) == typeof(GameObject)) return (T)(Object)new GameObject(assetName);
			T asset = (T)Activator.CreateInstance(typeof(T), typeof(T) == typeof(Texture2D) ? new object[] { 4, 4 } : new object[0]);
			asset.name = assetName;
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects) { _loaded.Remove(_key); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		/// <summary>Registers an asset for Load, as the host's build would hold it.</summary>
		public static void Register(string path, Object asset) { _assets[path] = asset; }
		public static Object Load(string path) { Object asset; return _assets.TryGetValue(path, out asset) ? asset : null; }
	}
}
