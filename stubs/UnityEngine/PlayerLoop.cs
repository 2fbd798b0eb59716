// Stand-in for the Unity engine's player loop: it keeps the scene's objects and calls each active
// script's Awake, Start, Update and LateUpdate, finding these methods by reflection as Unity does.
// The host steps it; an exception from a script is printed and the loop goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static readonly Queue<Action> answers = new Queue<Action>();
		private static bool loading;

		/// <summary>
		/// Counts the scenes loaded; a service stand-in starts anew with each.
		/// </summary>
		public static int scene { get; private set; }

		public static bool quit { get; internal set; }

		public static IEnumerable<GameObject> gameObjects => objects;

		/// <summary>
		/// Loads a scene as an app start does: time at 0, the objects that build makes, then Awake
		/// on the active ones, once all are made and joined.
		/// </summary>
		public static void load(Action build)
		{
			objects.Clear();
			answers.Clear();
			scene++;
			quit = false;
			Time.time = 0;
			Input.reset();
			loading = true;
			build();
			loading = false;
			foreach (GameObject go in objects.ToArray())
			{
				awaken(go);
			}
		}

		/// <summary>
		/// One frame: the answers that came, Start for the scripts that haven't started, then Update
		/// and LateUpdate. The delta is capped at 1/3 s, as Unity caps it.
		/// </summary>
		public static void step(float deltaTime)
		{
			Time.deltaTime = Math.Min(deltaTime, 1f / 3f);
			Time.time += Time.deltaTime;
			Input.nextFrame();
			while (answers.Count > 0)
			{
				try
				{
					answers.Dequeue()();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			MonoBehaviour[] live = running().ToArray();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				call(b, "Start");
			}
			foreach (string message in new[] { "Update", "LateUpdate" })
			{
				foreach (MonoBehaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
				{
					call(b, message);
				}
			}
		}

		/// <summary>
		/// Runs an answer of the device's side (a plugin's event) at the start of the next frame.
		/// </summary>
		internal static void nextFrame(Action answer)
		{
			answers.Enqueue(answer);
		}

		internal static void register(GameObject go)
		{
			if (loading)
			{
				go.inScene = true;
				objects.Add(go);
			}
		}

		internal static void add(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			awaken(go);
		}

		/// <summary>
		/// Awake runs once on each script of an object in the scene, when it is first active.
		/// </summary>
		internal static void awaken(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
			{
				b.awoken = true;
				call(b, "Awake");
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				awaken(child.gameObject);
			}
		}

		private static IEnumerable<MonoBehaviour> running()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken);
		}

		private static void call(MonoBehaviour b, string message)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, message)] = method;
			}
			try
			{
				method?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}
}
