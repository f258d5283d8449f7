// Stand-in for the Unity engine, which can't run here: maths, time, chance, the loop and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", Round(x), Round(y), Round(z));
		static double Round(float f) => Math.Round(f, 1, MidpointRounding.AwayFromZero);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		// Degrees about z, then x, then y, as in Unity.
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			var half = degrees * Math.PI / 360;
			var s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) => generator = new System.Random(seed);
		public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();

		// Stand-in only: the flag that Quit sets and the host's loop reads.
		public static bool quitRequested;

		public static void Quit() => quitRequested = true;
		/// <summary>
		/// Only prints the link in this stub, unlike Unity, which opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		// Stand-in only: one fixed step of the loop, which the host runs.
		public static void Step()
		{
			var behaviours = GameObject.scene.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				// Only Start and FixedUpdate are sent by this loop, unlike Unity, which also sends
				// Awake, OnEnable and Update to scripts.
				b.Call("Start");
			}
			if (Time.timeScale <= 0)
				return;
			Time.now += Time.fixedDeltaTime * Time.timeScale;
			foreach (var b in behaviours.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
				b.Call("FixedUpdate");
			Physics.Simulate();
			foreach (var c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (Time.now >= c.until - 1e-4 && !c.Next())
					coroutines.Remove(c);
			}
			foreach (var d in destroys.Where(d => Time.now >= d.at - 1e-4).ToList())
			{
				destroys.Remove(d);
				Object.Destroy(d.target);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Stand-in only: the host registers each scene by name with the code that builds it.
		public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

		public static void LoadScene(string sceneName)
		{
			if (!scenes.TryGetValue(sceneName, out var build))
			{
				Console.WriteLine($"Scene '{sceneName}' can't be loaded: no scene has that name.");
				return;
			}
			// The old objects are destroyed and the new scene built at once, unlike Unity, where
			// LoadScene completes on the next frame.
			GameObject.scene.ToList().ForEach(Object.Destroy);
			build();
		}
	}
}
