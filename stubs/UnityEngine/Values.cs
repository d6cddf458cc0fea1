// A plain stand-in for the Unity engine: its values, maths, randomness, log and attributes.
using System;

namespace UnityEngine
{
public struct Vector2 {

	public float x, y;

	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}
}

public struct Vector3 {

	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 forward {
		get { return new Vector3(0, 0, 1); }
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static Vector3 operator *(Vector3 a, float d) {
		return new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public static implicit operator Vector3(Vector2 v) {
		return new Vector3(v.x, v.y, 0);
	}

	public static float Distance(Vector3 a, Vector3 b) {
		Vector3 d = a - b;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}
}

public struct Color {

	public float r, g, b, a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	/// <summary>
	/// Equal within the engine's small tolerance.
	/// </summary>
	public static bool operator ==(Color x, Color y) {
		float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
		return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
	}

	public static bool operator !=(Color x, Color y) {
		return !(x == y);
	}

	public static Color Lerp(Color x, Color y, float t) {
		t = Mathf.Clamp(t, 0, 1);
		return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}
}

public struct Rect {

	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public static bool operator ==(Rect a, Rect b) {
		return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
	}

	public static bool operator !=(Rect a, Rect b) {
		return !(a == b);
	}
}

public static class Mathf {

	public static float Abs(float f) {
		return Math.Abs(f);
	}

	public static float Clamp(float value, float min, float max) {
		return value < min ? min : value > max ? max : value;
	}
}

public static class Random {

	static System.Random _random = new System.Random();

	public static int seed {
		set { _random = new System.Random(value); }
	}

	/// <summary>
	/// Leaves out the maximum.
	/// </summary>
	public static int Range(int min, int max) {
		return _random.Next(min, max);
	}
}

public static class Debug {

	/// <summary>
	/// Writes only to standard output, which the tests read back. Unity instead logs the message as
	/// a warning in its console.
	/// </summary>
	public static void LogWarning(object message) {
		Console.WriteLine(message);
	}
}

public class SerializeField : Attribute {
}

public class ExecuteInEditMode : Attribute {
}

public class AddComponentMenu : Attribute {
	public AddComponentMenu(string menuName) {
	}
}

public class RequireComponent : Attribute {
	/// <summary>
	/// The required type is ignored and nothing is stored. Unity keeps the type and adds that
	/// component along with the one that needs it.
	/// </summary>
	public RequireComponent(Type requiredComponent) {
	}
}
}
