// Stands in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and the script attributes. Lifecycle calls are made by Engine (Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;

		[NonSerialized] internal int instanceId = nextId++;
		[NonSerialized] internal bool destroyed;
		string objectName = "";

		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.instanceId = nextId++;
			return o;
		}

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.DontDestroyOnLoad(target);
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal bool keepOnLoad;
		internal bool active = true;
		string objectTag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, Engine.AssetMode)
		{
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			components.Add(new Transform { owner = this });
			if (!asset) Engine.Register(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return objectTag; }
			// Any string is accepted here, whereas Unity throws a UnityException when the tag is
			// not defined in the project's tag list.
			set { objectTag = value; }
		}

		public bool CompareTag(string tag)
		{
			return objectTag == tag;
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parent;
				return active && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, before);
		}

		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return owner.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return owner.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null) Engine.EnabledChanged(script);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && owner.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool onEnableCalled;
		[NonSerialized] internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// Only a single required type can be given here, whereas Unity also has constructors
		/// taking two or three types.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped here, whereas Unity keeps it in the attribute's componentMenu
		/// property.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}
}
