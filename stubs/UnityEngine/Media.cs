// Stand-in for the Unity engine, which can't run here: materials, animation, sound and UI text, with no rendering or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 52 }

	public sealed class Shader : Object
	{
		static readonly string[] builtIn = { "Standard", "Unlit/Color", "Unlit/Texture" };
		/// <summary>
		/// Only these three names are found here, each as a new Shader; Unity finds any shader in
		/// the build.
		/// </summary>
		public static Shader Find(string name) => Array.IndexOf(builtIn, name) < 0 ? null : new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) => this.shader = shader;
	}

	public sealed class MeshRenderer : Component
	{
		public Material material;
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying => playing && gameObject.activeInHierarchy;
		public void Play() => playing = gameObject.activeInHierarchy;
	}
}

namespace UnityEngine.UI
{
	public sealed class Text : Component
	{
		public string text;
	}
}
