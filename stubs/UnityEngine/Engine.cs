// Stand-in for the Unity player loop: object registry, Awake/OnEnable/Start/Update order, frames,
// coroutines, SendMessage, Find, Instantiate, Destroy and scene switching. Not Unity. The public
// members of Engine are what a host (the console player, the tests) uses to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static TextWriter Out = Console.Out;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<string> Errors = new List<string>();
		public static string ServerFolder;
		public static bool QuitRequested;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Routine> _routines = new List<Routine>();
		static readonly List<Object> _destroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static bool _loading, _backNext;
		static string _pendingScene;
		static AsyncOperation _pendingOp;
		internal static string _activeScene = "";
		internal static double _time;

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public double until;
			public Coroutine handle = new Coroutine();
		}

		// ---------- host side ----------

		/// <summary>Forgets every object, coroutine and setting, for a fresh run in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject go in _objects.ToList()) MarkDestroyed(go);
			_objects.Clear(); _routines.Clear(); _destroyQueue.Clear(); Scenes.Clear(); Errors.Clear();
			Resources._assets.Clear(); AssetBundle._loaded.Clear();
			_pendingScene = null; _pendingOp = null; _activeScene = ""; _time = 0;
			_backNext = false; QuitRequested = false; ServerFolder = null;
			Time.timeScale = 1f; Input._escapeUp = false;
		}

		/// <summary>Loads a scene at once, as the player does with the first scene.</summary>
		public static void Boot(string scene) { _pendingScene = scene; SwitchScene(); }

		public static void Frame()
		{
			// In this stub, every frame lasts a fixed 1/30 s scaled by timeScale, so runs repeat
			// exactly. Unity measures real frame time instead.
			Time.deltaTime = FrameTime * Time.timeScale;
			_time += Time.deltaTime;
			Input._escapeUp = _backNext;
			_backNext = false;
			for (int pass = 0; pass < 10 && RunStarts(); pass++) { }
			// In this stub, FixedUpdate runs exactly once per frame, even at timeScale 0. Unity
			// calls it zero or more times per frame on a fixed step, and not at all while time is
			// stopped.
			foreach (Behaviour b in Running()) if (b.isActiveAndEnabled) Call(b, "FixedUpdate");
			foreach (Behaviour b in Running()) if (b.isActiveAndEnabled) Call(b, "Update");
			foreach (Routine r in _routines.ToList())
			{
				if (r.handle.done) continue;
				if (Ready(r)) Advance(r);
			}
			_routines.RemoveAll(r => r.handle.done);
			Input._escapeUp = false;
			foreach (Object obj in _destroyQueue.ToList()) DestroyNow(obj);
			_destroyQueue.Clear();
			if (_pendingScene != null) SwitchScene();
		}

		/// <summary>Runs frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>The Android back key: Input.GetKeyUp(KeyCode.Escape) holds in the next frame.</summary>
		public static void PressBack() { _backNext = true; }

		/// <summary>A physics contact: OnTriggerEnter on the target's behaviours with the other's collider.</summary>
		public static void Trigger(GameObject target, GameObject other)
		{
			// In this stub, the host raises the contact, no Rigidbody or trigger flag is needed,
			// and only the target's behaviours hear it. In Unity, physics raises OnTriggerEnter on
			// both sides, and one of them needs a Rigidbody.
			Collider c = other.GetComponent<Collider>();
			if (c == null) { Error(other.name + " has no collider"); return; }
			if (!target.activeInHierarchy) return;
			foreach (MonoBehaviour b in target._components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = FindMethod(b.GetType(), "OnTriggerEnter");
				if (m != null) Invoke(b, m, new object[] { c });
			}
		}

		public static IEnumerable<GameObject> Live() { return _objects.Where(g => !g._destroyed).ToList(); }

		// ---------- scenes ----------

		internal static AsyncOperation RequestScene(string name)
		{
			_pendingScene = name;
			_pendingOp = new AsyncOperation();
			return _pendingOp;
		}

		static void SwitchScene()
		{
			string name = _pendingScene;
			AsyncOperation op = _pendingOp;
			_pendingScene = null; _pendingOp = null;
			foreach (GameObject go in _objects.ToList())
				if (!go._destroyed && go.transform.parent == null && !go._keep) DestroyNow(go);
			_activeScene = name;
			Action build;
			if (!Scenes.TryGetValue(name, out build)) Error("Scene '" + name + "' couldn't be loaded");
			else
			{
				_loading = true;
				try { build(); } finally { _loading = false; }
			}
			Wake(_objects.ToList());
			if (op != null) op._done = true;
		}

		// ---------- lifecycle ----------

		internal static void Register(GameObject go) { _objects.Add(go); }

		static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject> { root };
			foreach (Transform t in root.transform._children.ToList()) list.AddRange(Subtree(t.gameObject));
			return list;
		}

		static void Wake(List<GameObject> objects)
		{
			foreach (GameObject go in objects)
				foreach (Behaviour b in go._components.OfType<Behaviour>().ToList())
					if (!b._awoken && !b._destroyed && go.activeInHierarchy) { b._awoken = true; Call(b, "Awake"); }
			foreach (GameObject go in objects)
				foreach (Behaviour b in go._components.OfType<Behaviour>().ToList())
					if (b._awoken && b._enabled && !b._onEnableCalled && !b._destroyed && go.activeInHierarchy)
					{ b._onEnableCalled = true; Call(b, "OnEnable"); }
		}

		internal static void ComponentAdded(Component c)
		{
			if (!_loading && c.gameObject.activeInHierarchy) Wake(new List<GameObject> { c.gameObject });
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (_loading) return;
			if (active) { Wake(Subtree(go)); return; }
			foreach (GameObject g in Subtree(go))
				foreach (Behaviour b in g._components.OfType<Behaviour>().ToList())
				{
					StopCoroutines(b);
					if (b._onEnableCalled) { b._onEnableCalled = false; Call(b, "OnDisable"); }
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b._awoken || !b.gameObject.activeInHierarchy) return;
			if (b._enabled && !b._onEnableCalled) { b._onEnableCalled = true; Call(b, "OnEnable"); }
			else if (!b._enabled && b._onEnableCalled) { b._onEnableCalled = false; Call(b, "OnDisable"); }
		}

		static bool RunStarts()
		{
			var pending = _objects.ToList().Where(g => !g._destroyed && g.activeInHierarchy)
				.SelectMany(g => g._components.OfType<Behaviour>())
				.Where(b => b._awoken && b._enabled && !b._started && !b._destroyed).ToList();
			foreach (Behaviour b in pending)
			{
				if (b._started || !b.isActiveAndEnabled || b._destroyed) continue;
				b._started = true;
				Call(b, "Start");
			}
			return pending.Count > 0;
		}

		static List<Behaviour> Running()
		{
			return _objects.ToList().Where(g => !g._destroyed && g.activeInHierarchy)
				.SelectMany(g => g._components.OfType<Behaviour>().ToList())
				.Where(b => b._started && b._enabled).ToList();
		}

		static void Call(Behaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m != null && m.GetParameters().Length == 0 && !b._destroyed) Invoke(b, m, null);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			_methods[key] = found;
			return found;
		}

		static void Invoke(Behaviour b, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(b, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e)
		{
			// In this stub, a script exception is logged with only the first line of its stack
			// trace and is also collected in Errors. The frame goes on, as in Unity.
			string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
			Error(e.GetType().Name + ": " + e.Message + " " + at.Trim());
		}

		internal static void Error(string message)
		{
			Errors.Add(message);
			Out.WriteLine("Error: " + message);
		}

		// ---------- messages and finding ----------

		internal static void SendMessage(GameObject go, string name, object value)
		{
			// In this stub, the message is only logged and the caller goes on. In Unity,
			// SendMessage on a destroyed object throws MissingReferenceException into the calling
			// script.
			if (go._destroyed) { Error("MissingReferenceException: SendMessage " + name + " to a destroyed object (" + go.name + ")"); return; }
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour b in go._components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = FindMethod(b.GetType(), name);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					object arg = value;
					Type pt = ps[0].ParameterType;
					if (arg != null && !pt.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture);
					args = new[] { arg };
				}
				Invoke(b, m, args);
			}
			if (!received) Error("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject go in _objects)
				{
					if (go._destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
					if (name.StartsWith("/") && go.transform.parent != null) continue;
					Transform t = FindPath(go.transform, parts.Skip(1));
					if (t != null) return t.gameObject;
				}
				return null;
			}
			return _objects.FirstOrDefault(g => !g._destroyed && g.name == name && g.activeInHierarchy);
		}

		static Transform FindPath(Transform from, IEnumerable<string> path)
		{
			Transform t = from;
			foreach (string part in path)
			{
				t = t._children.FirstOrDefault(c => !c._destroyed && c.name == part && c.gameObject.activeInHierarchy);
				if (t == null) return null;
			}
			return t;
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			if (!owner.gameObject.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				r.handle.done = true;
				return r.handle;
			}
			r.stack.Push(routine);
			_routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopCoroutines(Behaviour owner)
		{
			foreach (Routine r in _routines) if (r.owner == (object)owner) r.handle.done = true;
		}

		static bool Ready(Routine r)
		{
			if (r.owner._destroyed || !r.owner.gameObject.activeInHierarchy) { r.handle.done = true; return false; }
			if (r.wait is WaitForSeconds) return _time + 1e-6 >= r.until;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			if (r.wait is WWW) return ((WWW)r.wait).isDone;
			if (r.wait is AsyncOperation) return ((AsyncOperation)r.wait).isDone;
			return true;
		}

		static void Advance(Routine r)
		{
			while (!r.handle.done)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); r.handle.done = true; return; }
				if (r.handle.done) return;
				if (!moved)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { r.handle.done = true; return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) { r.stack.Push((IEnumerator)current); continue; }
				r.wait = current;
				if (current is WaitForSeconds) r.until = _time + ((WaitForSeconds)current)._seconds;
				return;
			}
		}

		// ---------- creation and destruction ----------

		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = _loading;
			_loading = true;
			GameObject copy = CopyTree(src, map);
			_loading = wasLoading;
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (!_loading && copy.activeInHierarchy) Wake(Subtree(copy));
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(src.name) { tag = src.tag, _activeSelf = src._activeSelf };
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localScale = src.transform.localScale;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._gameObject = copy;
				copy._components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform._children.Where(t => !t._destroyed).ToList())
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform._parent = copy.transform;
				copy.transform._children.Add(cc.transform);
			}
			return copy;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			// In this stub, only public and [SerializeField] fields are copied, and references
			// into the copied tree are pointed at their copies. A List or a plain class instance
			// stays shared by reference, and an array is copied only one level deep. Unity's copy
			// gives the clone its own serialized lists and nested serializable objects.
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
						f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void ScheduleDestroy(Object obj) { _destroyQueue.Add(obj); }

		static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				EndBehaviour(c);
				c.gameObject._components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform._children.ToList()) DestroyNow(child.gameObject);
			foreach (Component c in go._components.ToList()) EndBehaviour(c);
			go._destroyed = true;
			go.transform._destroyed = true;
			if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
			_objects.Remove(go);
		}

		static void EndBehaviour(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				StopCoroutines(b);
				if (b._onEnableCalled) { b._onEnableCalled = false; Call(b, "OnDisable"); }
				if (b._awoken) Call(b, "OnDestroy");
			}
			c._destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go._destroyed = true;
			foreach (Component c in go._components) c._destroyed = true;
		}
	}
}
