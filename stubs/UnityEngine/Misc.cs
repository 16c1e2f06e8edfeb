// Plain stand-in for the Unity engine: text, sprites, sound, animation, assets and the Android
// bridge. Nothing is drawn or heard; each keeps the state the game's scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Material : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { isPlaying = isPlaying || clip != null; }
	}

	public class AnimationClip : Object
	{
		/// <summary>Seconds; the host sets it.</summary>
		public float length;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		/// <summary>Null when the animation has no clip of that name.</summary>
		public AnimationState this[string name]
		{
			get { return clips.TryGetValue(name, out var clip) ? new AnimationState { clip = clip } : null; }
		}

		/// <summary>Plays the first clip added.</summary>
		public bool Play() { return clips.Count > 0 && Play(clips.Keys.First()); }

		public bool Play(string animation)
		{
			if (clips.ContainsKey(animation)) return true;
			Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
			return false;
		}

		public void CrossFade(string animation) { Play(animation); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	/// <summary>There is no Java VM: each call is logged.</summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject " + className + "." + methodName); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) : base(className) { this.className = className; }

		public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
		{
			Debug.Log("AndroidJavaClass " + className + "." + methodName);
			return (T)(object)new AndroidJavaObject(className + "." + methodName);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
