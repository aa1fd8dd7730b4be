// Stand-in for Unity's assets and media: ScriptableObject, Texture, AudioClip, AudioSource and Animation (nothing drawn or heard; what plays is logged), and the Android store bridge, which answers unpaid.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class ScriptableObject : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		static string Volume(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying) Engine.Log.Add((loop ? "music " : "sound ") + clip.name + " " + Volume(volume));
		}

		public void Stop()
		{
			if (isPlaying && loop) Engine.Log.Add("music stop");
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (clip != null) Engine.Log.Add("sound " + clip.name + " " + Volume(volume * volumeScale));
		}
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { return Play("default"); }
		public bool Play(string name) { playing = name; return true; }
		public void Stop() { playing = null; }
	}

	public class AndroidJavaObject
	{
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }

		// "PayProduct" (product, price, ...): kept for the host to show, answered unpaid as the store's Java side would.
		public void Call(string methodName, params object[] args)
		{
			if (methodName != "PayProduct") return;
			Engine.Log.Add("purchase " + args[0] + " " + args[1]);
			Engine.Log.Add("store: unpaid");
			GameObject manager = GameObject.Find("GameManager");
			if (manager != null) manager.SendMessage("onError", "unpaid");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
