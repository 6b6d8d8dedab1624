// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, as far as the game's scripts call them. Not Unity; the lifecycle lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool _destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		// Fake null: a destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a._destroyed;
			bool bNull = ReferenceEquals(b, null) || b._destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && _destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) Engine.ScheduleDestroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// A child object marks its root as kept here; Unity applies DontDestroyOnLoad only to
			// root objects and warns for any other.
			if (go != null) go.transform.root.gameObject._keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _keep;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_components.Add(new Transform { _gameObject = this });
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform._children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value); }

		public static GameObject Find(string name) { return Engine.Find(name); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public bool CompareTag(string t) { return _gameObject.CompareTag(t); }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool _enabled = true;
		internal bool _awoken, _started, _onEnableCalled;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
		}
	}

	public enum Space { World, Self }

	public sealed class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent == null || _parent._destroyed ? null : _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				position = world;
			}
		}
		public Transform root { get { return parent == null ? this : parent.root; } }
		public Vector3 position
		{
			// World position here only adds up parent positions; Unity also applies each parent's
			// rotation and scale, so localScale has no effect in this stub.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		/// <summary>
		/// relativeTo is ignored and v is added to localPosition as it is; in Unity, Space.Self
		/// moves along the object's own rotated axes and Space.World along world axes.
		/// </summary>
		public void Translate(Vector3 v, Space relativeTo) { localPosition += v; }
	}
}
