// Stand-in for the Unity engine's built-in components that src/ uses (Camera, AudioSource,
// Animator, SpriteRenderer, Collider2D, TextAsset). There is no renderer or speaker: a played sound
// is one output line, an Animator keeps the name of the state last played.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Orthographic: orthographicSize is half the visible height, centred on the camera's position.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		public static Camera main => PlayerLoop.gameObjects.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		private float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * halfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / halfWidth + 1f) * 0.5f * Screen.width, ((p.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height, p.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool loop { get; set; }

		public void Play()
		{
			Console.WriteLine("sound: " + gameObject.name);
		}

		public void Stop()
		{
		}
	}

	public class Animator : Behaviour
	{
		public string state { get; private set; }

		public void Play(string stateName, int layer)
		{
			state = stateName;
		}
	}

	public class SpriteRenderer : Component
	{
		public int sortingOrder { get; set; }
	}

	public class Collider2D : Behaviour
	{
	}

	public class TextAsset : Object
	{
	}
}
