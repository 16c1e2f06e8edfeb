// Shared helpers: the engine's state is static, so tests run one at a time on scenes the host builds.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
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

	/// <summary>What Debug.Log writes while the action runs.</summary>
	public static string Log(Action action)
	{
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(TextWriter.Null); }
		return log.ToString();
	}

	/// <summary>
	/// Gives each unset GameObject, TextMesh and Camera field of the script an object of its own,
	/// named after the field, with the components the scripts look up and four children; Camera
	/// fields get the main camera's.
	/// </summary>
	public static T Fill<T>(T script) where T : MonoBehaviour
	{
		foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(script) != null) continue;
			if (f.FieldType == typeof(TextMesh)) f.SetValue(script, Scenes.Text(f.Name, null));
			if (f.FieldType == typeof(Camera)) f.SetValue(script, MainCamera.GetComponent<Camera>());
			if (f.FieldType != typeof(GameObject)) continue;
			var g = Scenes.Obj(f.Name);
			g.AddComponent<Image>();
			g.AddComponent<RadarSystem>();
			g.AddComponent<Rigidbody>();
			g.AddComponent<RCCCarCamera>();
			g.AddComponent<CharterScript>();
			g.AddComponent<Animation>();
			g.AddComponent<AudioSource>();
			g.AddComponent<SpriteRenderer>();
			for (int i = 0; i < 4; i++) Scenes.Obj(f.Name + i, g.transform);
			f.SetValue(script, g);
		}
		return script;
	}

	/// <summary>A main camera with GameDialogs, its fields filled and its dialogs closed.</summary>
	public static GameDialogs Dialogs()
	{
		var dialogs = Fill(Scenes.MainCamera().AddComponent<GameDialogs>());
		foreach (var dialog in new[] { dialogs.success, dialogs.failed, dialogs.timesup, dialogs.gameover, dialogs.paused, dialogs.allBG })
			dialog.SetActive(false);
		return dialogs;
	}
}
