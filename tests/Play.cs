// Shared helpers: the engine's state is static, so tests run one at a time on scenes the host builds.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>Loads a scene of the example (or one that build makes) with time running, and runs its Starts.</summary>
	public static void Load(int index, Action build = null)
	{
		Console.SetOut(TextWriter.Null);
		Scenes.Register();
		if (build != null) Engine.AddScene(index, "test" + index, build);
		Time.timeScale = 1;
		Application.LoadLevel(index);
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
	}

	public static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(seconds);
	}

	public static GameObject MainCamera { get { return GameObject.FindWithTag("MainCamera"); } }

	/// <summary>Clicks the object as the main camera sees it and runs the frame.</summary>
	public static void Click(GameObject target)
	{
		Scenes.Click(MainCamera.GetComponent<Camera>(), target);
		Engine.Frame(0.1f);
	}

	/// <summary>What Debug.LogError writes while the action runs.</summary>
	public static string Errors(Action action)
	{
		var errors = new StringWriter();
		var before = Console.Error;
		Console.SetError(errors);
		try { action(); } finally { Console.SetError(before); }
		return errors.ToString();
	}
}
