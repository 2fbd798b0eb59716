// Stand-in for the Unity engine's value types, enums and attributes that src/ uses.
using System;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a = 1f)
	{
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
	}

	public enum TextAnchor { UpperCenter }

	public enum KeyCode { Escape }

	public enum RuntimePlatform { WindowsPlayer, Android }

	public enum SystemLanguage { English, French }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored in this stub, so adding a component adds no required one, unlike
		/// Unity, which adds it.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
