// Stand-in for Unity's engine: GameObject, with Unity 3.x per-object `active`.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Persistent;
		internal bool m_IsAsset;
		Transform m_Transform;

		/// <summary>
		/// Any string is accepted, unlike Unity, which reports an error for a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is accepted, unlike Unity, which reports an error for a layer outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = Engine.BuildingAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		// Unity 3.x: the flag of this object only; children keep their own.
		public bool active
		{
			get { return m_Active; }
			set
			{
				if (m_Active == value) return;
				m_Active = value;
				if (m_Destroyed) return;
				foreach (Component c in m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (value) Engine.Activate(mb);
					else Engine.Deactivate(mb);
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (c && c is T) list.Add((T)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive) where T : Component
		{
			if (go.m_Active || includeInactive)
				foreach (Component c in go.m_Components)
					if (c && c is T) list.Add((T)c);
			foreach (Transform child in go.m_Transform.m_Children)
				Collect(child.gameObject, list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// Finds an active object by name, or by a path from a root ("a/b").
		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string rootName = cut < 0 ? path : path.Substring(0, cut);
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (go.transform.parent != null || go.name != rootName) continue;
					Transform t = cut < 0 ? go.transform : go.transform.Find(path.Substring(cut + 1));
					if (t != null && t.gameObject.m_Active) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_Active && go.name == name) return go;
			return null;
		}

	}
}
