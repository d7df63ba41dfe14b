// Stand-in for the game engine's player loop (headless; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Not an engine type: the host calls EngineLoop.RunFrame once per frame; the rest of the stand-in
	// keeps the scene here.
	public static class EngineLoop
	{
		const BindingFlags kMethodFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static readonly Dictionary<string, Type> s_ComponentTypes = new Dictionary<string, Type>();

		// True once Application.Quit has been called: the host ends its loop.
		public static bool QuitRequested { get; internal set; }

		// Runs one frame: time and input advance, then Start (for behaviours not yet started), Update,
		// coroutines, animations, LateUpdate, and the destroys that are due.
		public static void RunFrame(float deltaTime)
		{
			// This loop calls no FixedUpdate and runs no physics step, unlike Unity's player loop.
			Time.BeginFrame(deltaTime);
			Input.BeginFrame();

			MonoBehaviour[] behaviours = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (IsRunnable(mb) && !mb.m_Started)
				{
					mb.m_Started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (IsRunnable(mb) && mb.m_Started) Call(mb, "Update");
			}
			RunCoroutines();
			Animation.AdvanceAll(Time.deltaTime);
			foreach (MonoBehaviour mb in behaviours)
			{
				if (IsRunnable(mb) && mb.m_Started) Call(mb, "LateUpdate");
			}
			RunDestroys();
		}

		// A scene object by name ("Main") or path ("UI Root/Camera/Login" or "/UI Root/..." from a root).
		// includeInactive false answers as GameObject.Find does; nothing is made when the path is missing.
		public static GameObject FindGameObject(string path, bool includeInactive)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool fromRoot = path.StartsWith("/");
			List<string> parts = new List<string>();
			foreach (string p in path.Split('/'))
			{
				if (p.Length > 0) parts.Add(p);
			}
			if (parts.Count == 0) return null;
			IEnumerable<GameObject> candidates = fromRoot ? (IEnumerable<GameObject>)s_Roots.ToArray() : AllSceneObjects();
			foreach (GameObject start in candidates)
			{
				if (start.m_Destroyed || start.name != parts[0]) continue;
				Transform t = start.transform;
				for (int i = 1; i < parts.Count && t != null; i++)
				{
					Transform next = null;
					foreach (Transform c in t.m_Children)
					{
						if (!c.m_Destroyed && c.m_GameObject.name == parts[i] && (includeInactive || c.m_GameObject.activeInHierarchy))
						{
							next = c;
							break;
						}
					}
					t = next;
				}
				if (t != null && (includeInactive || t.m_GameObject.activeInHierarchy)) return t.m_GameObject;
			}
			return null;
		}

		// The path of a scene object from its root, as FindGameObject takes it.
		public static string GetPath(GameObject go)
		{
			if (go == null) return null;
			string path = go.name;
			for (Transform t = go.transform.m_Parent; t != null; t = t.m_Parent) path = t.m_GameObject.name + "/" + path;
			return path;
		}

		internal static IEnumerable<GameObject> AllSceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in s_Roots.ToArray()) CollectTree(root, all);
			return all;
		}

		internal static void CollectTree(GameObject go, List<GameObject> list)
		{
			if (go.m_Destroyed) return;
			list.Add(go);
			foreach (Transform c in go.transform.m_Children.ToArray()) CollectTree(c.m_GameObject, list);
		}

		internal static IEnumerable<Object> LiveObjectsOfType(Type type)
		{
			foreach (GameObject go in AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go))
				{
					yield return go;
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
				}
			}
		}

		internal static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy)) return;
			foreach (Component c in go.m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					found.Add(c);
					if (firstOnly) return;
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				CollectInChildren(child.m_GameObject, type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		internal static void AddRoot(GameObject go)
		{
			if (!go.m_IsAsset && !go.m_Destroyed && !s_Roots.Contains(go)) s_Roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

		static bool IsLive(GameObject go) { return !go.m_IsAsset && go.activeInHierarchy; }

		static bool IsRunnable(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && IsLive(mb.m_GameObject);
		}

		// ---- components ----

		internal static bool CanAddBlank(GameObject go, Type type)
		{
			return !go.m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
				&& !type.ContainsGenericParameters && type != typeof(Transform);
		}

		internal static Component AttachComponent(GameObject go, Type type, bool awake)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.FullName);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			c.OnEngineAttach();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				s_Behaviours.Add(mb);
				if (awake && IsLive(go)) Awake(mb);
			}
			return c;
		}

		internal static Type FindComponentType(string name)
		{
			Type found;
			if (s_ComponentTypes.TryGetValue(name, out found)) return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
					{
						found = t;
						break;
					}
				}
				if (found != null) break;
			}
			s_ComponentTypes[name] = found;
			return found;
		}

		static void Awake(MonoBehaviour mb)
		{
			mb.m_Awoken = true;
			Call(mb, "Awake");
			if (mb.m_Enabled && !mb.m_Destroyed && IsLive(mb.m_GameObject)) Call(mb, "OnEnable");
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken || mb.m_Destroyed || !IsLive(mb.m_GameObject)) return;
			Call(mb, mb.m_Enabled ? "OnEnable" : "OnDisable");
		}

		// Awake/OnEnable or OnDisable for the behaviours whose object became active or inactive.
		internal static void OnActivationChanged(GameObject go, bool wasActive)
		{
			if (go.m_IsAsset) return;
			bool isActive = go.activeInHierarchy;
			if (isActive == wasActive) return;
			List<GameObject> changed = new List<GameObject>();
			CollectSelfActive(go, changed);
			foreach (GameObject g in changed)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed) continue;
					if (isActive)
					{
						if (!IsLive(g)) continue;
						if (!mb.m_Awoken) Awake(mb);
						else if (mb.m_Enabled) Call(mb, "OnEnable");
					}
					else
					{
						if (mb.m_Awoken && mb.m_Enabled) Call(mb, "OnDisable");
						StopCoroutines(mb, null, null, null);
					}
				}
			}
		}

		// The object and the descendants reached through children that are active themselves.
		static void CollectSelfActive(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.m_Children.ToArray())
			{
				if (c.m_GameObject.m_ActiveSelf && !c.m_Destroyed) CollectSelfActive(c.m_GameObject, list);
			}
		}

		// ---- reflection calls ----

		// The method of that name declared on the type or a base below MonoBehaviour (any visibility),
		// preferring one without parameters.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			MethodInfo withArg = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(kMethodFlags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0)
					{
						found = m;
						break;
					}
					if (n == 1 && withArg == null) withArg = m;
				}
			}
			if (found == null) found = withArg;
			s_Methods[key] = found;
			return found;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo method, object arg)
		{
			try
			{
				object[] args = method.GetParameters().Length == 0 ? null : new object[] { arg };
				return method.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// A lifecycle method (no parameters); a Start that returns IEnumerator runs as a coroutine.
		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo method = FindMethod(mb.GetType(), name);
			if (method == null || method.GetParameters().Length != 0) return;
			IEnumerator routine = Invoke(mb, method, null) as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine, name);
		}

		internal static bool SendMessageTo(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo method = FindMethod(mb.GetType(), methodName);
				if (method == null) continue;
				received = true;
				IEnumerator routine = Invoke(mb, method, value) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, methodName);
			}
			return received;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_Destroyed || !IsLive(owner.m_GameObject))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine, methodName);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine coroutine)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Owner != owner) continue;
				if (methodName != null && co.m_MethodName != methodName) continue;
				if (routine != null && co.m_Root != routine) continue;
				if (coroutine != null && co != coroutine) continue;
				Finish(co);
			}
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			co.m_Stack.Clear();
			s_Coroutines.Remove(co);
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Step(Coroutine co)
		{
			co.m_LastStepFrame = Time.frameCount;
			while (true)
			{
				if (co.m_Done) return;
				if (co.m_Stack.Count == 0)
				{
					Finish(co);
					return;
				}
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.Pop();
					continue;
				}
				object yielded = top.Current;
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Wait = yielded;
				WaitForSeconds seconds = yielded as WaitForSeconds;
				if (seconds != null) co.m_WaitUntil = Time.time + seconds.m_Seconds;
				return;
			}
		}

		static bool IsReady(Coroutine co)
		{
			object wait = co.m_Wait;
			if (wait is WaitForSeconds) return Time.time >= co.m_WaitUntil;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).m_Done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			// Any other yielded value counts as ready, so it resumes on the next frame's coroutine
			// pass after Update; Unity instead resumes WaitForFixedUpdate after the physics step
			// and WaitForEndOfFrame at the end of the frame it was yielded in.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !IsLive(co.m_Owner.m_GameObject))
				{
					Finish(co);
					continue;
				}
				if (co.m_LastStepFrame < Time.frameCount && IsReady(co)) Step(co);
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
			{
				if (Time.time < d.Value) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				bool live = c.m_GameObject != null && IsLive(c.m_GameObject);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && live && mb.m_Awoken && mb.m_Enabled) Call(mb, "OnDisable");
				DestroyComponent(c);
				if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb, null, null, null);
				s_Behaviours.Remove(mb);
			}
			c.OnEngineDetach();
			c.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
			{
				if (!IsLive(g)) continue;
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled) Call(mb, "OnDisable");
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (!c.m_Destroyed) DestroyComponent(c);
				}
			}
			Transform parent = go.transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(go.transform);
			else RemoveRoot(go);
			foreach (GameObject g in tree) g.m_Destroyed = true;
		}

		// ---- instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) return original.CloneAsset();

			GameObject src = go ?? comp.m_GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;

			List<GameObject> tree = new List<GameObject>();
			CollectTree(copy, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Awoken && !mb.m_Destroyed && IsLive(g)) Awake(mb);
				}
			}
			return go != null ? copy : map[comp];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			if (parent != null)
			{
				RemoveRoot(dst);
				dst.transform.m_Parent = parent;
				parent.m_Children.Add(dst.transform);
			}
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				map[c] = AttachComponent(dst, c.GetType(), false);
			}
			foreach (Transform child in src.transform.m_Children.ToArray())
			{
				if (!child.m_Destroyed) CloneTree(child.m_GameObject, dst.transform, map);
			}
			return dst;
		}

		// Copies what the engine would serialize: public fields and auto-property values of the
		// component's own classes (every field for the engine's own components); references to
		// objects of the cloned tree point into the copy.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour fromB = from as Behaviour;
			if (fromB != null) ((Behaviour)to).m_Enabled = fromB.m_Enabled;
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					// Private fields marked SerializeField are skipped here, whereas Unity's
					// Instantiate copies them; backing fields of auto-properties are copied here,
					// which Unity does not serialize.
					bool serialized = engineType || f.IsPublic || f.Name.EndsWith("k__BackingField");
					if (!serialized || f.IsNotSerialized) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1)
				{
					for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Instances of plain Serializable classes come back as the same reference, so the copy
			// and the original share them, whereas Unity's Instantiate gives the copy its own
			// instance.
			return value;
		}
	}
}
