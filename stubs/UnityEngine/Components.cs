// A plain stand-in for the Unity engine: cameras, renderers, colliders, bodies, sound, preferences and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
/// <summary>
/// Looks along +z, orthographically.
/// </summary>
public class Camera : Behaviour {

	public Rect rect = new Rect(0, 0, 1, 1);
	public float orthographicSize = 5;

	public static Camera main {
		get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
	}

	float scale {
		get { return Screen.height / (2 * orthographicSize); }
	}

	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 c = transform.position;
		return new Vector3((position.x - c.x) * scale + Screen.width / 2f, (position.y - c.y) * scale + Screen.height / 2f, position.z - c.z);
	}

	public Ray ScreenPointToRay(Vector3 position) {
		Vector3 c = transform.position;
		return new Ray(new Vector3((position.x - Screen.width / 2f) / scale + c.x, (position.y - Screen.height / 2f) / scale + c.y, c.z), new Vector3(0, 0, 1));
	}
}

public static class Screen {
	public const int width = 800, height = 600;
}

public class Material : Object {
	public Color color = new Color(1, 1, 1, 1);
	public Vector2 mainTextureOffset;
}

public class Renderer : Component {
	public Material material;
	public bool enabled = true;
}

public class Collider : Component {
	public bool enabled = true;
	public Vector3 size = new Vector3(1, 1, 1);
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

public class AudioClip : Object {
}

public class AudioSource : Behaviour {

	public AudioClip clip;
	public float volume = 1;
	public bool isPlaying {get; private set;}
	bool paused;

	public void Play() {
		isPlaying = true;
	}

	public void Pause() {
		paused = isPlaying;
		isPlaying = false;
	}

	public void UnPause() {
		isPlaying |= paused;
		paused = false;
	}

	/// <summary>
	/// This stand-in's speaker prints the clip's name.
	/// </summary>
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
		Console.WriteLine("sound: " + clip.name);
	}
}

/// <summary>
/// Kept in a file in the working directory, so values outlive a restart.
/// </summary>
public static class PlayerPrefs {

	const string file = "PlayerPrefs.txt";

	static Dictionary<string, int> Read() {
		return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
	}

	public static int GetInt(string key) {
		Read().TryGetValue(key, out int value);
		return value;
	}

	public static void SetInt(string key, int value) {
		Dictionary<string, int> all = Read();
		all[key] = value;
		File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
	}
}

public static class Resources {

	/// <summary>
	/// An AudioClip named path when a file of that name lies in the Resources folder beside the program.
	/// </summary>
	public static Object Load(string path) {
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		bool found = Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == path);
		return found ? new AudioClip { name = path } : null;
	}
}
}
