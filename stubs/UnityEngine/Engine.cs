// Stands in for the engine's player: the scene and prefab registry, the frame loop (Start, Update,
// contacts, LateUpdate, Invoke, end of frame), the lifecycle messages found by name on scripts, and
// Instantiate's cloning. The host drives it through the public members of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, so each Step moves the clocks by a fixed 1/60 s,
		/// while Unity measures the real frame time.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		class Timer
		{
			public Object owner;
			public double due;
			public long order;
			public Action action;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static long timerOrder;
		static string pendingScene;
		static bool loading;
		static int assetDepth;
		internal static string sceneName = "";

		// Scenes -------------------------------------------------------------------------------

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void RegisterPrefab(string name, Func<GameObject> build)
		{
			prefabBuilders[name] = build;
			prefabs.Remove(name);
		}

		public static void LoadScene(string name)
		{
			Load(name);
		}

		/// <summary>
		/// No FixedUpdate is sent and physics runs once per Step, unlike Unity, which calls
		/// FixedUpdate and steps physics on its fixed timestep, zero or more times per frame.
		/// </summary>
		public static void Step()
		{
			Time.Advance();
			Input.BeginFrame();

			StartNew();
			foreach (MonoBehaviour s in Scripts())
				if (s.started && Runs(s)) Call(s, "Update");

			// A script made during Update starts before its first contact, as on the engine.
			StartNew();
			// Contact messages come after Update here, while Unity sends them in its fixed-step
			// physics pass, before Update.
			Physics.Contacts(objects);

			foreach (MonoBehaviour s in Scripts())
				if (s.started && Runs(s)) Call(s, "LateUpdate");

			RunTimers();

			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
			Input.EndFrame();
		}

		static void StartNew()
		{
			foreach (MonoBehaviour s in Scripts())
			{
				if (!s.started && s.awoken && Runs(s))
				{
					s.started = true;
					Call(s, "Start");
				}
			}
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds * 60);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			objects.Clear();
			scenes.Clear();
			prefabBuilders.Clear();
			prefabs.Clear();
			pendingDestroy.Clear();
			timers.Clear();
			pendingScene = null;
			loading = false;
			assetDepth = 0;
			sceneName = "";
			PlayerPrefs.Open(null);
			Input.Reset();
			Time.Reset();
			Physics.Reset();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			QualitySettings.Reset();
			RenderSettings.Reset();
			AudioListener.Reset();
		}

		public static string PrefsPath
		{
			get { return PlayerPrefs.path; }
			set { PlayerPrefs.Open(value); }
		}

		public static void SetKey(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			Input.SetTouch(fingerId, position, phase);
		}

		public static void SetAcceleration(Vector3 acceleration)
		{
			Input.acceleration = acceleration;
		}

		public static void SetReachability(NetworkReachability reachability)
		{
			Application.internetReachability = reachability;
		}

		public static IEnumerable<GameObject> AllObjects
		{
			get { return objects.ToArray(); }
		}

		// Inside --------------------------------------------------------------------------------

		internal static bool AssetMode
		{
			get { return assetDepth > 0; }
		}

		internal static List<GameObject> Objects
		{
			get { return objects; }
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void RequestScene(string name)
		{
			pendingScene = name;
		}

		static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			sceneName = name;
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy) WakeObject(go);
		}

		internal static GameObject LoadPrefab(string name)
		{
			GameObject go;
			if (prefabs.TryGetValue(name, out go)) return go;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(name, out build)) return null;
			assetDepth++;
			try
			{
				go = build();
			}
			finally
			{
				assetDepth--;
			}
			prefabs[name] = go;
			return go;
		}

		internal static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 1; i >= 0; i--)
				{
					if (t == null || t.name != parts[i])
					{
						match = false;
						break;
					}
					if (i > 0) t = t.parent;
				}
				if (match && rooted && t.parent != null) match = false;
				if (match) return go;
			}
			return null;
		}

		static bool Runs(MonoBehaviour s)
		{
			return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
				{
					MonoBehaviour s = c as MonoBehaviour;
					if (s != null) list.Add(s);
				}
			return list;
		}

		// Lifecycle ------------------------------------------------------------------------------

		internal static void ActiveChanged(GameObject go, bool before)
		{
			bool after = go.activeInHierarchy;
			if (before == after || go.isAsset || go.destroyed) return;
			if (after)
				Wake(go);
			else
				Sleep(go);
		}

		static void Wake(GameObject go)
		{
			if (loading || go.isAsset || go.destroyed || !go.activeInHierarchy) return;
			WakeObject(go);
			foreach (Transform child in go.transform.children.ToArray())
				Wake(child.gameObject);
		}

		static void WakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s != null) WakeScript(s);
			}
		}

		static void WakeScript(MonoBehaviour s)
		{
			if (s.destroyed || !s.gameObject.activeInHierarchy) return;
			if (!s.awoken)
			{
				s.awoken = true;
				Call(s, "Awake");
			}
			if (s.enabled && !s.onEnableCalled && !s.destroyed && s.gameObject.activeInHierarchy)
			{
				s.onEnableCalled = true;
				Call(s, "OnEnable");
			}
		}

		static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s != null && s.onEnableCalled)
				{
					s.onEnableCalled = false;
					Call(s, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Sleep(child.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour s)
		{
			if (s.enabled)
			{
				if (s.awoken && !s.onEnableCalled && !loading && !s.gameObject.isAsset && s.gameObject.activeInHierarchy)
				{
					s.onEnableCalled = true;
					Call(s, "OnEnable");
				}
			}
			else if (s.onEnableCalled)
			{
				s.onEnableCalled = false;
				Call(s, "OnDisable");
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return ToRectTransform(go);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			MonoBehaviour s = c as MonoBehaviour;
			if (s != null && !loading && !go.isAsset && !go.destroyed && go.activeInHierarchy) WakeScript(s);
			return c;
		}

		static Transform ToRectTransform(GameObject go)
		{
			Transform old = go.transform;
			if (old is RectTransform) return old;
			RectTransform rt = new RectTransform();
			rt.owner = go;
			rt.CopyPose(old);
			rt.parentTransform = old.parentTransform;
			if (old.parentTransform != null)
			{
				List<Transform> siblings = old.parentTransform.children;
				siblings[siblings.IndexOf(old)] = rt;
			}
			foreach (Transform child in old.children)
			{
				child.parentTransform = rt;
				rt.children.Add(child);
			}
			old.children.Clear();
			old.parentTransform = null;
			old.destroyed = true;
			go.components[0] = rt;
			return rt;
		}

		// Messages --------------------------------------------------------------------------------

		static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		static void CallMethod(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static void Call(MonoBehaviour s, string name)
		{
			MethodInfo m = FindMethod(s.GetType(), name, 0);
			if (m != null) CallMethod(s, m, null);
		}

		// Sends a message with one argument (or none, where the method takes none) to every script
		// of the object; used for contacts.
		internal static void Notify(GameObject go, string name, object argument)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s == null || s.destroyed) continue;
				MethodInfo m = FindMethod(s.GetType(), name, 1);
				if (m != null)
					CallMethod(s, m, new object[] { argument });
				else if ((m = FindMethod(s.GetType(), name, 0)) != null)
					CallMethod(s, m, null);
			}
		}

		// Calls the method of that name, at any access level, on every script of an active object.
		internal static void SendMessage(GameObject go, string name)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s == null || s.destroyed) continue;
				MethodInfo m = FindMethod(s.GetType(), name, 0);
				if (m == null) continue;
				received = true;
				CallMethod(s, m, null);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Timers: Invoke and animation events, on the scaled clock ---------------------------------

		internal static void Schedule(Object owner, float delay, Action action)
		{
			timers.Add(new Timer { owner = owner, due = Time.timeD + delay, order = timerOrder++, action = action });
		}

		internal static void Invoke(MonoBehaviour s, string name, float time)
		{
			Schedule(s, time, delegate
			{
				MethodInfo m = FindMethod(s.GetType(), name, 0);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + s.GetType().Name + "." + name + " couldn't be called.");
				else
					CallMethod(s, m, null);
			});
		}

		static void RunTimers()
		{
			List<Timer> due = timers.FindAll(t => t.due <= Time.timeD + 1e-9);
			if (due.Count == 0) return;
			timers.RemoveAll(t => due.Contains(t));
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			foreach (Timer t in due)
				if (!t.owner.destroyed) t.action();
		}

		// Destroy -----------------------------------------------------------------------------------

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the Transform component of a GameObject is not permitted");
				return;
			}
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go == null) return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.keepOnLoad = true;
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				Sleep(go);
				DestroyTree(go);
				Transform t = go.transform;
				if (t.parentTransform != null) t.parentTransform.children.Remove(t);
				t.parentTransform = null;
			}
			else if (c != null)
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s != null)
				{
					if (s.onEnableCalled)
					{
						s.onEnableCalled = false;
						Call(s, "OnDisable");
					}
					if (s.awoken) Call(s, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s != null && s.awoken && !s.destroyed) Call(s, "OnDestroy");
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			MarkDestroyed(go);
			objects.Remove(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		// Instantiate: clones a GameObject tree, its components and their serialized fields -------

		internal static Object Instantiate(Object original, bool hasPose, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			if (original is Material) return new Material((Material)original);
			if (src == null) return original.Copy();

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneObject(src, null, map, sources);
			foreach (Component c in sources)
				CopyFields(c, map[c], map, 0);
			root.name = src.name + "(Clone)";
			root.transform.position = hasPose ? position : src.transform.position;
			root.transform.rotation = hasPose ? rotation : src.transform.rotation;
			if (!loading && root.activeInHierarchy) Wake(root);
			return map[original];
		}

		static GameObject CloneObject(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.name, AssetMode);
			go.tag = src.tag;
			go.active = src.active;
			if (src.transform is RectTransform) ToRectTransform(go);
			go.transform.CopyPose(src.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null)
			{
				go.transform.parentTransform = parent.transform;
				parent.transform.children.Add(go.transform);
			}
			for (int i = 1; i < src.components.Count; i++)
			{
				Component c = src.components[i];
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = go;
				go.components.Add(n);
				map[c] = n;
				sources.Add(c);
			}
			foreach (Transform child in src.transform.children)
				CloneObject(child.gameObject, go, map, sources);
			return go;
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Engine).Assembly;
		}

		// Engine types keep all their fields; the game's scripts and data classes the fields the
		// engine serializes (public or [SerializeField], of a serializable type).
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsGenericType) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsValueType || t == typeof(string) || v is Delegate || v is Type) return v;
			if (depth > 10) return null;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			IDictionary d = v as IDictionary;
			if (d != null)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) copy[CopyValue(e.Key, map, depth + 1)] = CopyValue(e.Value, map, depth + 1);
				return copy;
			}
			IList l = v as IList;
			if (l != null)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in l) copy.Add(CopyValue(e, map, depth + 1));
				return copy;
			}
			object instance = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, instance, map, depth + 1);
			return instance;
		}
	}
}
