// Stand-in for the game engine's GameObject (headless; see README).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		// A prefab or other asset: outside the scene, its behaviours do not run.
		internal bool m_IsAsset;
		string m_Tag = "Untagged";
		int m_Layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			m_IsAsset = isAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!isAsset) EngineLoop.AddRoot(this);
		}

		// A blank prefab: what a missing prefab asset gives.
		internal static GameObject CreateAsset(string name) { return new GameObject(name, true); }

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value ?? "Untagged"; }
		}

		public int layer
		{
			get { return m_Layer; }
			set
			{
				if (value < 0 || value > 31)
				{
					Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]");
					return;
				}
				m_Layer = value;
			}
		}

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return p == null || p.m_GameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			EngineLoop.OnActivationChanged(this, wasActive);
		}

		// The engine's shortcut properties: the component of that kind on this object.
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (m_Destroyed || componentType == null) return null;
			if (componentType == typeof(Transform)) return m_Transform;
			return EngineLoop.AttachComponent(this, componentType, true);
		}

		// The component of that type on this object; a blank one is added when the object has none
		// (the object stands for a prefab that is not here).
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			if (c == null && EngineLoop.CanAddBlank(this, type)) c = AddComponent(type);
			return c;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
			{
				if (c.GetType().Name == type) return c;
			}
			Type t = EngineLoop.FindComponentType(type);
			return t != null ? GetComponent(t) : null;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed) list.Add((T)c);
			}
			return list.ToArray();
		}

		// The first one on this object or its active children; a blank one is added to this object when none has it.
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			EngineLoop.CollectInChildren(this, type, false, found, true);
			if (found.Count > 0) return found[0];
			return EngineLoop.CanAddBlank(this, type) ? AddComponent(type) : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<Component> found = new List<Component>();
			EngineLoop.CollectInChildren(this, typeof(T), includeInactive, found, false);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
			return result;
		}

		// Calls the method of that name on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineLoop.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// By name, or by path ("a/b/c", "/root/child"), among the active objects of the scene.
		// A path whose first object is in the scene resolves the rest as Transform.Find does: a child that
		// a missing prefab would hold is made blank under the asked name.
		public static GameObject Find(string name)
		{
			GameObject found = EngineLoop.FindGameObject(name, false);
			if (found != null || name == null) return found;
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			if (slash < 0) return null;
			GameObject start = EngineLoop.FindGameObject(path.Substring(0, slash), false);
			return start == null ? null : start.transform.Find(path.Substring(slash + 1)).gameObject;
		}
	}
}
