// Plain stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform): only what the scripts and a host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		private static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
		/// <summary>
		/// Destroy takes effect at once in this stub, unlike Unity, which destroys the object only
		/// at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.DestroyTree();
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				Engine.SendDestroy(c);
			}
			else if (!(obj is null))
			{
				obj.destroyed = true;
			}
		}
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.AwakeTree();
			return copy;
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (T found in GameObject.Live<T>())
			{
				return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		private bool active = true;
		public Transform transform { get; private set; }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type transformType = Array.Find(types, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)Attach(transformType);
			all.Add(this);
			foreach (Type t in types)
			{
				if (t != transformType)
				{
					AddComponent(t);
				}
			}
		}
		private Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (activeInHierarchy)
			{
				Engine.Awake(c);
			}
			return c;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return default(T);
		}
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
			{
				return default(T);
			}
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null)
				{
					break;
				}
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			active = value;
			AwakeTree();
		}
		public bool CompareTag(string value) => tag == value;
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Engine.Send(c, methodName, value);
				}
			}
		}
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			return all.Find(go => go.activeInHierarchy && PathMatches(go.transform, parts, parts.Length - 1));
		}
		private static bool PathMatches(Transform t, string[] parts, int i) => t != null && t.name == parts[i] && (i == 0 || PathMatches(t.parent, parts, i - 1));
		public static GameObject[] FindGameObjectsWithTag(string tag) => all.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();

		internal static IEnumerable<T> Live<T>()
		{
			foreach (GameObject go in all.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is T found && go.activeInHierarchy && !c.destroyed)
					{
						yield return found;
					}
				}
			}
		}
		internal void AwakeTree()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				Engine.Awake(c);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.AwakeTree();
			}
		}
		internal void DestroyTree()
		{
			if (destroyed)
			{
				return;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
			foreach (Component c in components.ToArray())
			{
				Engine.SendDestroy(c);
			}
			destroyed = true;
			all.Remove(this);
			if (transform.parent != null)
			{
				transform.parent.children.Remove(transform);
			}
		}
		// Copies the object for Instantiate: components with their field values, then the children.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = copy.Attach(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Every field is copied as it is, so a reference to an object inside the
						// original still points into the original, unlike Unity, which points such
						// references at the matching objects of the copy.
						f.SetValue(cc, f.GetValue(c));
					}
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string value) => gameObject.CompareTag(value);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public static void print(object message) => Debug.Log(message);
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			if (c.Step())
			{
				coroutines.Add(c);
			}
			return c;
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName, null));
	}

	public sealed class Coroutine
	{
		private readonly IEnumerator routine;
		private double until;
		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}
		internal bool Ready => (!(routine.Current is WWW download) || download.isDone) && Time.timeAsDouble >= until;
		// Runs to the next yield; false once the routine has ended.
		internal bool Step()
		{
			if (!routine.MoveNext())
			{
				return false;
			}
			until = routine.Current is WaitForSeconds wait ? Time.timeAsDouble + wait.seconds : double.MinValue;
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform newParent)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = pos;
			rotation = rot;
		}
		public Vector3 position
		{
			// Parent scale is ignored here, unlike Unity, whose world position also applies the
			// parents' scale.
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Translate(Vector3 translation) => position = position + TransformDirection(translation);
		public void SetPositionAndRotation(Vector3 newPosition, Quaternion newRotation)
		{
			position = newPosition;
			rotation = newRotation;
		}
		/// <summary>
		/// Only a direct child's exact name matches, unlike Unity, which also follows a path such
		/// as "a/b" down the hierarchy.
		/// </summary>
		public Transform Find(string childName) => children.Find(c => c.name == childName);
	}

	public class RectTransform : Transform
	{
	}
}
