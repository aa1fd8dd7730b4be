// Stand-in for Unity's Time, Input, Event, Application, Resources and PlayerPrefs, on Engine's clock and files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Backs these Unity classes with Engine's fields and local files; Application.Quit and OpenURL
	/// only set Engine.Quit or add a line to Engine.Log, where Unity would exit the player or open
	/// the address.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.s_time; } }
	}

	public enum KeyCode { None, Escape, Menu }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Engine.s_key == key; }
	}

	public class Event
	{
		public static Event current { get; internal set; }
		public bool isKey { get; internal set; }
		public KeyCode keyCode { get; internal set; }
	}

	public static class Application
	{
		internal static string s_level;
		public static string loadedLevelName { get { return s_level; } }
		public static void LoadLevel(string name) { Engine.s_pendingLevel = name; }
		public static void Quit() { Engine.Quit = true; Engine.Log.Add("quit"); }
		public static void OpenURL(string url) { Engine.Log.Add("url " + url); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		// A prefab the host registered under that path, else <path>.json (a ScriptableObject), .wav (an AudioClip) or .png (a Texture2D) under Resources/.
		public static Object Load(string path)
		{
			Object o;
			if (s_cache.TryGetValue(path, out o)) return o;
			Func<GameObject> prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string leaf = Path.GetFileName(path);
			if (Engine.s_prefabs.TryGetValue(path, out prefab))
			{
				Engine.s_buildingAsset = true;
				try { o = prefab(); }
				finally { Engine.s_buildingAsset = false; }
			}
			else if (File.Exists(file + ".json"))
			{
				JsonElement json = JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement;
				string script = json.GetProperty("m_Script").GetString();
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
				o = (Object)Read(json, type);
				o.name = leaf;
			}
			else if (File.Exists(file + ".wav")) o = new AudioClip { name = leaf };
			else if (File.Exists(file + ".png")) o = new Texture2D { name = leaf };
			return s_cache[path] = o;
		}

		static object Read(JsonElement json, Type type)
		{
			if (json.ValueKind == JsonValueKind.Null) return null;
			if (type == typeof(string)) return json.GetString();
			if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
			if (type.IsPrimitive) return Convert.ChangeType(json.ValueKind == JsonValueKind.True || json.ValueKind == JsonValueKind.False ? (object)json.GetBoolean() : json.GetDouble(), type);
			if (type.IsArray)
			{
				JsonElement[] items = json.EnumerateArray().ToArray();
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Read(items[i], type.GetElementType()), i);
				return array;
			}
			object value = Activator.CreateInstance(type);
			foreach (JsonProperty p in json.EnumerateObject())
			{
				// Only public instance fields are filled, so private fields marked for
				// serialization, which Unity would load, keep their defaults.
				FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
				if (f != null) f.SetValue(value, Read(p.Value, f.FieldType));
			}
			return value;
		}
	}

	public static class PlayerPrefs
	{
		internal static string s_path;
		static Dictionary<string, JsonElement> s_values = new Dictionary<string, JsonElement>();

		internal static void Open(string path)
		{
			s_path = path;
			s_values = path != null && File.Exists(path)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
				: new Dictionary<string, JsonElement>();
		}

		/// <summary>
		/// Each set rewrites the whole file at once when a path is open, where Unity holds changes
		/// in memory until Save or exit.
		/// </summary>
		static void Set(string key, object value) { s_values[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? (int)s_values[key].GetDouble() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return HasKey(key) ? (float)s_values[key].GetDouble() : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? s_values[key].ToString() : defaultValue; }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteAll() { s_values.Clear(); Save(); }
		public static void Save() { if (s_path != null) File.WriteAllText(s_path, JsonSerializer.Serialize(s_values)); }
	}
}
