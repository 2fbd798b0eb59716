// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), which can't be had here. A plain stand-in, not a rebuild of the engine:
// just the members that src/ and the host's scene call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Clones the GameObject of original with its components (each one a member-wise copy) and
		/// puts the clone in the scene, where Awake runs on it. Returns the clone's counterpart of
		/// original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject clone = new GameObject(source);
			foreach (Component component in source.components)
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is Transform t)
				{
					t.children = new List<Transform>();
					t.parent = null;
				}
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			PlayerLoop.add(clone);
			return original is Component ? clone.components[source.components.IndexOf((Component)original)] : clone;
		}
	}

	public class GameObject : Object
	{
		public string name;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;

		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// A GameObject made while a scene loads is part of it; one made otherwise is an asset (a
		/// prefab) whose scripts don't run.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			PlayerLoop.register(this);
		}

		internal GameObject(GameObject source)
		{
			name = source.name + "(Clone)";
			activeSelf = source.activeSelf;
		}

		public Transform transform => (Transform)components[0];

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			PlayerLoop.awaken(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			PlayerLoop.awaken(this);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		/// <summary>
		/// The components of this object and its descendants that are active in the hierarchy.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
			{
				return new T[0];
			}
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	/// <summary>
	/// Position only: a child's world position is its parent's plus its local one.
	/// </summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => _parent;
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}
}
