using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.PrefsPath = "playerprefs.json";
		Scenes.Start();
		Print(Commands.NewLog());
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			Print(Commands.Run(line));
		}
	}

	static void Print(string text) { if (text.Length > 0) Console.WriteLine(text); }
}

// The typed commands: a person's taps, keys and waits, and what they would see.
public static class Commands
{
	static int s_seen, s_errors;
	static readonly Regex Segment = new Regex(@"^(.*?)(?:\[(\d+)\])?$");

	// Runs one command line; answers with its own output, then the lines Engine.Log gained.
	public static string Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		string arg = w.Length > 1 ? w[1].Trim() : "", answer;
		try { answer = Do(w[0], arg); }
		catch (Exception e) { answer = "error: " + e.GetBaseException().Message; }
		return string.Join("\n", new[] { answer, NewLog() }.Where(s => s.Length > 0));
	}

	static string Do(string command, string arg)
	{
		float f;
		switch (command)
		{
			case "tap": return Tap(arg);
			case "wait":
				if (!Number(arg, out f)) return "wait needs a number of seconds";
				Wait(f);
				return "";
			case "key":
				KeyCode k;
				if (arg.Length == 0 || !char.IsLetter(arg[0]) || !Enum.TryParse(arg, true, out k) || k == KeyCode.None) return "unknown key: " + arg + " (Escape or Menu)";
				Engine.PressKey(k);
				return "";
			case "slide":
				int cut = arg.LastIndexOf(' ');
				if (cut < 0 || !Number(arg.Substring(cut + 1), out f)) return "slide needs a path and a value";
				GameObject g = Find(arg.Substring(0, cut).Trim());
				UISlider s = g != null && g.activeInHierarchy ? g.GetComponent<UISlider>() : null;
				if (s == null) return "no active slider at " + arg.Substring(0, cut).Trim();
				s.sliderValue = f;
				return "";
			case "show": return Show(arg);
			case "seed":
				int n;
				if (!int.TryParse(arg, out n)) return "seed needs a whole number";
				UnityEngine.Random.seed = n;
				return "";
			default: return "unknown command: " + command + " (tap, wait, key, slide, show, seed)";
		}
	}

	// Runs that much game time a frame at a time, each frame when the clock reaches it, so game time keeps in step with the clock as in Unity.
	static void Wait(float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 1; i <= Math.Round(seconds / 0.1f) && !Engine.Quit; i++)
		{
			Thread.Sleep(Math.Max(0, i * 100 - (int)clock.ElapsedMilliseconds));
			Engine.Frame();
		}
	}

	static bool Number(string s, out float f) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }

	// Sends OnClick to the active object at path, as NGUI's camera does, then runs one frame.
	public static string Tap(string path)
	{
		GameObject g = Find(path);
		if (g == null || !g.activeInHierarchy) return "no active object at " + path;
		g.SendMessage("OnClick");
		Engine.Frame();
		return "";
	}

	// The object at a "/"-separated path of names from a root; "name[n]" picks the n-th child of that name.
	public static GameObject Find(string path)
	{
		IEnumerable<Transform> level = Engine.Roots.Select(r => r.transform);
		Transform t = null;
		foreach (string part in path.Split('/'))
		{
			Match m = Segment.Match(part.Trim());
			string name = m.Groups[1].Value;
			t = level.Where(c => c.name == name).ElementAtOrDefault(m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0);
			if (t == null) return null;
			level = Children(t);
		}
		return t == null ? null : t.gameObject;
	}

	// The object at path and its active descendants, a line each: path, then what a person sees of it; no path: the roots.
	public static string Show(string path)
	{
		if (path.Trim().Length == 0) return string.Join("\n", Engine.Roots.Where(r => r.activeInHierarchy).Select(r => r.name));
		GameObject g = Find(path);
		if (g == null || !g.activeInHierarchy) return "no active object at " + path;
		List<string> lines = new List<string>();
		Show(g.transform, path.Trim(), lines);
		return string.Join("\n", lines);
	}

	static void Show(Transform t, string path, List<string> lines)
	{
		lines.Add(path + Describe(t.gameObject));
		List<Transform> kids = Children(t).ToList();
		foreach (Transform c in kids)
		{
			if (!c.gameObject.activeSelf) continue;
			List<Transform> same = kids.Where(k => k.name == c.name).ToList();
			Show(c, path + "/" + c.name + (same.Count > 1 ? "[" + same.IndexOf(c) + "]" : ""), lines);
		}
	}

	static string Describe(GameObject g)
	{
		List<string> d = new List<string>();
		UILabel l = g.GetComponent<UILabel>();
		if (l != null) d.Add("\"" + l.text.Replace("\n", "\\n") + "\"");
		UISprite s = g.GetComponent<UISprite>();
		if (s != null) d.Add("sprite " + s.spriteName + (s.fillAmount < 1 ? " fill " + s.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : ""));
		UITexture x = g.GetComponent<UITexture>();
		if (x != null) d.Add("texture " + (x.mainTexture != null ? x.mainTexture.name : "none"));
		UISlider sl = g.GetComponent<UISlider>();
		if (sl != null) d.Add("slider " + sl.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
		BCcard c = g.GetComponent<BCcard>();
		if (c != null) d.Add("card " + c.point + (c.Selected ? " selected" : ""));
		BCplayer p = g.GetComponent<BCplayer>();
		if (p != null) d.Add("money " + p.Money + ", result " + p.CardResult);
		return d.Count == 0 ? "" : ": " + string.Join(", ", d);
	}

	static IEnumerable<Transform> Children(Transform t)
	{
		for (int i = 0; i < t.childCount; i++) yield return t.GetChild(i);
	}

	// Starts NewLog afresh, as after Engine.Reset.
	public static void Forget() { s_seen = s_errors = 0; }

	// The lines Engine.Log gained since the last call, then any script errors (first line and where).
	public static string NewLog()
	{
		if (s_seen > Engine.Log.Count) s_seen = 0;
		if (s_errors > Engine.Errors.Count) s_errors = 0;
		IEnumerable<string> added = Engine.Log.Skip(s_seen).Concat(Engine.Errors.Skip(s_errors)
			.Select(e => "error: " + string.Join(" ", e.Split('\n').Take(2).Select(x => x.Trim()))));
		string text = string.Join("\n", added);
		s_seen = Engine.Log.Count;
		s_errors = Engine.Errors.Count;
		return text;
	}
}
