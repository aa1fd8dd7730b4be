// Stand-in for Unity's Object, GameObject, Component, Transform and Behaviour: a live object tree run by Engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		string m_name;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.m_destroyed, bn = (object)b == null || b.m_destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && m_destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Engine.Clone(src);
			return original is GameObject ? clone : (Object)clone.GetComponent(original.GetType());
		}

		/// <summary>
		/// Destroys at once here, unlike Unity, which delays Destroy until after the current update
		/// loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o == null) return;
			if (o is GameObject) Engine.DestroyObject((GameObject)o);
			else if (o is Component) ((Component)o).gameObject.RemoveComponent((Component)o);
			else o.m_destroyed = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.m_keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_asset, m_keep;
		readonly Transform m_transform;

		public GameObject(string name)
		{
			this.name = name;
			m_asset = Engine.s_buildingAsset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!m_asset) Engine.s_roots.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_active || m_destroyed) return false;
				Transform p = m_transform.parent;
				return p == null ? !m_asset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool before = activeInHierarchy;
			m_active = value;
			Engine.ActivityChanged(this, before);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) Engine.Wake(this);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) { mb.Disable(); if (mb.m_awoken) Engine.Call(mb, "OnDestroy"); }
			m_components.Remove(c);
			c.m_destroyed = true;
		}

		/// <summary>
		/// Matches a bare name only, unlike Unity, where a "/"-separated path is also accepted.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A message nobody handles is silently ignored here, unlike Unity, whose default
		/// SendMessage logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				MethodInfo m = mb == null ? null : Engine.FindMethod(mb.GetType(), methodName);
				if (m == null) continue;
				object r = Engine.Invoke(mb, m, value);
				if (r is System.Collections.IEnumerator) mb.StartCoroutine((System.Collections.IEnumerator)r);
			}
		}

		public Animation animation { get { return GetComponent<Animation>() ?? AddComponent<Animation>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public Animation animation { get { return m_gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || !mb.m_awoken || !gameObject.activeInHierarchy) return;
				if (value) mb.Enable(); else mb.Disable();
			}
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		public Vector3 localPosition, localScale = Vector3.one, eulerAngles;

		public Vector3 position
		{
			// Adds the parent's position only, unlike Unity, which also applies the parent's
			// rotation and scale.
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				GameObject go = gameObject;
				bool before = go.activeInHierarchy;
				if (m_parent != null) m_parent.m_children.Remove(this); else Engine.s_roots.Remove(go);
				m_parent = value;
				if (value != null) value.m_children.Add(this); else if (!go.m_asset) Engine.s_roots.Add(go);
				Engine.ActivityChanged(go, before);
			}
		}

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		/// <summary>
		/// Looks only at direct children by name, unlike Unity's Transform.Find, which also follows
		/// "/"-separated paths.
		/// </summary>
		public Transform Find(string name) { return m_children.Find(t => t.name == name); }
		public Transform FindChild(string name) { return Find(name); }
	}
}
