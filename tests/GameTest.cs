using System;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh: a new engine, fresh static state (UserData), an empty save, the host's own scenes.
public abstract class GameTest
{
	static readonly Action ResetUserData = MakeResetUserData();

	protected GameTest()
	{
		// Resets first, so the registrations below go to the fresh engine.
		Engine.Reset();
		ResetUserData();
		Scenes.Register();
		// Makes UnityEngine.Random repeat the same sequence in every test.
		UnityEngine.Random.seed = 1;
	}

	/// <summary>
	/// Runs UserData's static constructor again to reset its static fields between tests;
	/// skipVisibility allows calling the private initializer. UserData must have a static
	/// initializer, because otherwise TypeInitializer is null and Emit throws.
	/// </summary>
	static Action MakeResetUserData()
	{
		DynamicMethod m = new DynamicMethod("ResetUserData", null, Type.EmptyTypes, typeof(UserData).Module, true);
		ILGenerator il = m.GetILGenerator();
		il.Emit(OpCodes.Call, typeof(UserData).TypeInitializer);
		il.Emit(OpCodes.Ret);
		return (Action)m.CreateDelegate(typeof(Action));
	}

	// The title makes GameManager before any other scene is built; a test that starts on another scene makes it first, as the title would.
	protected static void Load(string scene)
	{
		GameManager.GetIns();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Tap(string path) { Assert.Equal("", Commands.Tap(path)); }

	protected static T Get<T>(string path) where T : class
	{
		GameObject go = Commands.Find(path);
		Assert.True(go != null, "nothing at " + path);
		return go.GetComponent<T>();
	}

	protected static string Text(string path) { return Get<UILabel>(path).text; }

	protected static bool Active(string path)
	{
		GameObject go = Commands.Find(path);
		return go != null && go.activeInHierarchy;
	}

	protected static bool Logged(string line) { return Engine.Log.Contains(line); }

	protected static void NoErrors() { Assert.Equal("", string.Join("\n", Engine.Errors)); }
}
