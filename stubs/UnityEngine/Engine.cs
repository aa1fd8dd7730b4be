// The Unity stand-in's own player loop, for the host and the tests: scenes, prefabs, frames on a game clock, keys, and a log of what a person would notice.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { internal MonoBehaviour m_owner; internal string m_method; internal double m_time; }

		internal static List<GameObject> s_roots = new List<GameObject>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static List<Invocation> s_invokes = new List<Invocation>();
		internal static List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		internal static bool s_buildingAsset;
		internal static int s_asleep, s_frame;
		internal static double s_time;
		internal static KeyCode s_key;
		internal static string s_pendingLevel;
		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Func<GameObject>> s_prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		public static List<string> Log = new List<string>();
		public static List<string> Errors = new List<string>();
		public static bool Quit;
		public static string PrefsPath { get { return PlayerPrefs.s_path; } set { PlayerPrefs.Open(value); } }

		public static IEnumerable<GameObject> Roots { get { return s_roots.Where(r => !r.m_destroyed).ToList(); } }

		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { s_prefabs[path] = build; }

		public static void LoadScene(string name)
		{
			foreach (GameObject root in Roots)
				if (!root.m_keep) DestroyObject(root);
			s_asleep++;
			try { s_scenes[name](); }
			finally { s_asleep--; }
			Application.s_level = name;
			Log.Add("scene " + name);
			foreach (GameObject root in Roots) Wake(root);
		}

		/// <summary>
		/// Every frame advances a fixed 0.1 s times Time.timeScale, unlike Unity, whose deltaTime
		/// is the measured length of the previous frame. So Run(1) is exactly ten frames and one
		/// second of game time.
		/// </summary>
		public static void Frame()
		{
			s_frame++;
			Time.deltaTime = 0.1f * Time.timeScale;
			s_time += Time.deltaTime;
			foreach (MonoBehaviour mb in s_pendingStart.ToArray())
			{
				s_pendingStart.Remove(mb);
				if (mb.m_started || !mb.m_onEnabled || mb.m_destroyed) continue;
				mb.m_started = true;
				object r = Call(mb, "Start");
				if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
			}
			foreach (MonoBehaviour mb in Running()) if (mb.m_onEnabled) Call(mb, "Update");
			foreach (Coroutine co in s_coroutines.ToArray()) Step(co);
			s_coroutines.RemoveAll(c => c.m_done);
			foreach (Invocation i in s_invokes.Where(i => i.m_time <= s_time + 1e-4).ToList())
			{
				s_invokes.Remove(i);
				if (i.m_owner.gameObject.activeInHierarchy) Invoke(i.m_owner, FindMethod(i.m_owner.GetType(), i.m_method), null);
			}
			// OnGUI runs once per frame here with at most one key event, unlike Unity, which calls
			// OnGUI once for each event (layout, repaint, key) in a frame.
			Event.current = new Event { isKey = s_key != KeyCode.None, keyCode = s_key };
			foreach (MonoBehaviour mb in Running()) if (mb.m_onEnabled) Call(mb, "OnGUI");
			s_key = KeyCode.None;
			if (s_pendingLevel != null) { string level = s_pendingLevel; s_pendingLevel = null; LoadScene(level); }
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / 0.1f); i < n && !Quit; i++) Frame();
		}

		public static void PressKey(KeyCode key) { s_key = key; Frame(); }

		public static void Reset()
		{
			foreach (GameObject go in LiveObjects()) { go.m_destroyed = true; foreach (Component c in go.m_components) c.m_destroyed = true; }
			s_roots.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_pendingStart.Clear();
			s_scenes.Clear(); s_prefabs.Clear(); Resources.s_cache.Clear();
			Log.Clear(); Errors.Clear();
			Quit = false; s_time = 0; s_frame = 0; s_key = KeyCode.None; s_pendingLevel = null; s_asleep = 0;
			Time.timeScale = 1; Time.deltaTime = 0;
			Application.s_level = null;
			PlayerPrefs.Open(null);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			Stack<Transform> stack = new Stack<Transform>();
			for (int i = s_roots.Count - 1; i >= 0; i--) stack.Push(s_roots[i].transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (t.gameObject.m_destroyed) continue;
				yield return t.gameObject;
				for (int i = t.m_children.Count - 1; i >= 0; i--) stack.Push(t.m_children[i]);
			}
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects().ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_started) list.Add((MonoBehaviour)c);
			return list;
		}

		// Awake and OnEnable over an object and its active children, once they are live.
		internal static void Wake(GameObject go)
		{
			if (s_asleep > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed || !go.activeInHierarchy) continue;
				if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
				if (mb.enabled && go.activeInHierarchy) mb.Enable();
			}
			foreach (Transform t in go.transform.m_children.ToArray()) Wake(t.gameObject);
		}

		static void Sleep(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				mb.StopAllCoroutines();
				mb.Disable();
			}
			foreach (Transform t in go.transform.m_children.ToArray()) if (t.gameObject.m_active) Sleep(t.gameObject);
		}

		internal static void ActivityChanged(GameObject go, bool before)
		{
			bool after = go.activeInHierarchy;
			if (before == after) return;
			if (after) Wake(go); else Sleep(go);
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.m_destroyed) return;
			if (go.activeInHierarchy) Sleep(go);
			foreach (Transform t in go.transform.m_children.ToArray()) DestroyObject(t.gameObject);
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) { mb.StopAllCoroutines(); if (mb.m_awoken) Call(mb, "OnDestroy"); }
				c.m_destroyed = true;
			}
			Transform p = go.transform.parent;
			if (p != null) p.m_children.Remove(go.transform); else s_roots.Remove(go);
			go.m_destroyed = true;
		}

		// Resumes a coroutine whose wait is over: null waits a frame, WaitForSeconds that much scaled time.
		internal static void Step(Coroutine co)
		{
			if (co.m_done) return;
			if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy) { co.m_done = true; return; }
			if (co.m_frame >= s_frame || s_time + 1e-4 < co.m_until) return;
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e) { Errors.Add(e.ToString()); more = false; }
			if (!more) { co.m_done = true; return; }
			object y = co.m_routine.Current;
			co.m_frame = s_frame;
			co.m_until = y is WaitForSeconds ? s_time + ((WaitForSeconds)y).m_seconds : 0;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return s_methods[key] = m;
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (TargetInvocationException e) { Errors.Add(e.InnerException.ToString()); return null; }
		}

		internal static object Call(MonoBehaviour mb, string message) { return Invoke(mb, FindMethod(mb.GetType(), message), null); }

		// Instantiate: a deep copy whose fields are copied and whose references into the copied tree point at the copies.
		internal static GameObject Clone(GameObject src)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool asset = s_buildingAsset;
			s_buildingAsset = false;
			s_asleep++;
			GameObject clone;
			try
			{
				clone = CloneTree(src, map);
				clone.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { s_asleep--; s_buildingAsset = asset; }
			Wake(clone);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_active = src.m_active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.eulerAngles = src.transform.eulerAngles;
			foreach (Component c in src.m_components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform t in src.transform.m_children) CloneTree(t.gameObject, map).transform.parent = go.transform;
			return go;
		}

		/// <summary>
		/// Copies every instance field, private ones included, whose type is a value type, string
		/// or Object. It skips arrays, lists and other classes, unlike Unity's Instantiate, which
		/// copies only serialized fields but does include serialized arrays and lists. References
		/// into the cloned tree are redirected through map; all others stay shared.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (!(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft))) continue;
					object v = f.GetValue(from);
					Object o = v as Object;
					if (o != null && map.ContainsKey(o)) v = map[o];
					f.SetValue(to, v);
				}
		}
	}
}
