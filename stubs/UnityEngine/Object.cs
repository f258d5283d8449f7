// Stand-in for the Unity engine, which can't run here: objects, components, the scene and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static void Destroy(Object obj)
		{
			if (!obj)
				return;
			// The object is destroyed at once here, unlike Unity, where Destroy takes effect only
			// after the current frame's update.
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray())
					Destroy(child.gameObject);
				go.components.ForEach(c => c.destroyed = true);
				go.transform.parent?.children.Remove(go.transform);
				GameObject.scene.Remove(go);
			}
		}

		public static void Destroy(Object obj, float t) => Application.destroys.Add((obj, Time.now + t));

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied in this stub; Unity's Instantiate also takes a
			// component and copies its whole GameObject.
			var copy = Copy((GameObject)(Object)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			// Every copy keeps its original's name, unlike Unity, which appends "(Clone)" to the
			// name of the top object it makes.
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var component in original.components.Skip(1))
			{
				// A member-by-member copy: fields that point at objects inside the original still
				// point there, whereas Unity repoints them to the matching copies.
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		// Stand-in only: the objects of the loaded scene, in the order they were made.
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			scene.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; Unity also sends OnEnable or OnDisable to the object's enabled
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		// Stand-in only: takes the object and its children out of the scene, as a prefab asset
		// that Instantiate copies.
		public static GameObject Prefab(GameObject original)
		{
			scene.Remove(original);
			original.transform.children.ForEach(c => Prefab(c.gameObject));
			return original;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Next())
				Application.coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
		public static void print(object message) => Debug.Log(message);

		// Runs a message such as Start or OnTriggerEnter, found by name at any visibility.
		internal object Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double until;

		// Runs to the next yield; false once the coroutine has ended.
		internal bool Next()
		{
			if (!routine.MoveNext())
				return false;
			until = Time.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public void SetParent(Transform newParent)
		{
			var (worldPosition, worldRotation) = (position, rotation);
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}
}
