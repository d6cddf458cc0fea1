// A plain stand-in for the Unity engine: its objects, components and transforms, as the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
public class Object {

	internal bool dead;
	public virtual string name {get; set;}

	/// <summary>
	/// As in the engine, a destroyed object compares equal to null.
	/// </summary>
	public static bool operator ==(Object a, Object b) {
		bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
		return an || bn ? an && bn : ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) {
		return !(a == b);
	}

	/// <summary>
	/// Destruction happens at once here, whereas Unity destroys the object at the end of the
	/// current frame.
	/// </summary>
	public static void Destroy(Object o) {
		if(o is GameObject g) {
			g.Kill();
		} else if(o is Component c) {
			c.gameObject.components.Remove(c);
			Engine.Kill(c);
		}
	}

	/// <summary>
	/// Copies a one-object prefab and its components' field values into the scene as an active object.
	/// </summary>
	public static Object Instantiate(Object original) {
		GameObject from = original as GameObject ?? ((Component)original).gameObject;
		bool building = Engine.building;
		Engine.building = true;
		GameObject g = new GameObject(from.name + "(Clone)");
		g.tag = from.tag;
		g.transform.position = from.transform.position;
		foreach(Component c in from.components) {
			if(c is Transform) continue;
			Component copy = g.Add(c.GetType());
			// Every instance field is copied, private unserialized ones included, while Unity's
			// Instantiate copies serialized fields only.
			for(Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, f.GetValue(c));
		}
		Engine.building = building;
		if(!building) {
			foreach(Component c in g.components.ToArray()) Engine.Wake(c);
		}
		return original is GameObject ? g : g.components.First(c => c.GetType() == original.GetType());
	}

	public static T[] FindObjectsOfType<T>() where T : Object {
		return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}
}

public class GameObject : Object {

	internal List<Component> components = new List<Component>();
	bool _self = true;
	public string tag = "Untagged";
	public Transform transform {get; private set;}

	public GameObject(string name) {
		this.name = name;
		Engine.objects.Add(this);
		transform = AddComponent<Transform>();
	}

	public bool activeSelf {
		get { return _self; }
	}

	public bool activeInHierarchy {
		get { return _self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	/// <summary>
	/// Activation wakes the components (Awake once, OnEnable each time); deactivation stops their coroutines.
	/// </summary>
	public void SetActive(bool value) {
		if(_self == value) return;
		bool was = activeInHierarchy;
		_self = value;
		if(Engine.building || was == activeInHierarchy) return;
		foreach(Component c in Tree()) {
			if(value) Engine.Wake(c);
			else Engine.Stop(c);
		}
	}

	List<Component> Tree() {
		List<Component> all = new List<Component>(components);
		foreach(Transform t in transform.children)
			if(t.gameObject._self) all.AddRange(t.gameObject.Tree());
		return all;
	}

	public T AddComponent<T>() where T : Component, new() {
		return (T)Add(typeof(T));
	}

	internal Component Add(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		if(!Engine.building) Engine.Wake(c);
		return c;
	}

	public T GetComponent<T>() {
		return components.OfType<T>().FirstOrDefault();
	}

	/// <summary>
	/// Reaches active objects only.
	/// </summary>
	public void SendMessage(string methodName, object value = null) {
		if(!activeInHierarchy) return;
		// A method that no component has is skipped silently, whereas Unity's default SendMessage
		// logs an error when nothing receives it.
		foreach(Component c in components.ToArray())
			if(c is MonoBehaviour) Engine.Call(c, methodName, value);
	}

	public static GameObject Find(string name) {
		return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	internal void Kill() {
		if(dead) return;
		dead = true;
		Engine.objects.Remove(this);
		foreach(Component c in components) Engine.Kill(c);
		foreach(Transform t in transform.children.ToArray()) t.gameObject.Kill();
		if(transform.parent != null) transform.parent.children.Remove(transform);
	}
}

public class Component : Object {

	public GameObject gameObject {get; internal set;}
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }

	public override string name {
		get { return gameObject.name; }
		set { gameObject.name = value; }
	}

	public T GetComponent<T>() {
		return gameObject.GetComponent<T>();
	}

	public void SendMessage(string methodName) {
		gameObject.SendMessage(methodName);
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {

	internal bool awoken, started;

	public Coroutine StartCoroutine(IEnumerator routine) {
		return Engine.Run(this, routine, null);
	}

	public Coroutine StartCoroutine(string methodName, object value) {
		return Engine.Run(this, (IEnumerator)Engine.Call(this, methodName, value), methodName);
	}

	public void StopCoroutine(string methodName) {
		foreach(Coroutine c in Engine.routines)
			if(c.owner == this && c.name == methodName) c.done = true;
	}
}

/// <summary>
/// Positions are world positions; children keep their offset from the parent, so they move with it.
/// </summary>
public class Transform : Component {

	internal List<Transform> children = new List<Transform>();
	Transform _parent;
	Vector3 _local;

	/// <summary>
	/// There is no rotation or scale here, only a plain offset from the parent, unlike Unity's full
	/// transform.
	/// </summary>
	public Vector3 position {
		get { return _parent == null ? _local : _parent.position + _local; }
		set { _local = _parent == null ? value : value - _parent.position; }
	}

	public Transform parent {
		get { return _parent; }
		set {
			Vector3 world = position;
			if(_parent != null) _parent.children.Remove(this);
			_parent = value;
			if(_parent != null) _parent.children.Add(this);
			position = world;
		}
	}

	public int childCount {
		get { return children.Count; }
	}

	public Transform GetChild(int index) {
		return children[index];
	}

	public void Translate(Vector3 translation) {
		position = position + translation;
	}
}
}
