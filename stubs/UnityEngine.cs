// A plain stand-in for the Unity engine: what the game, example and tests call, in 2D, with no frames.
global using Vector2 = UnityEngine.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;

	public static Object Instantiate(Object original) {
		// Unlike Unity, which copies the prefab's field values, this stub makes fresh components
		// with default fields and keeps only the tag.
		GameObject prefab = (GameObject)original, copy = new () { tag = prefab.tag };
		foreach (Component c in prefab.components)
			copy.add (c.GetType (), false);
		copy.components.ForEach (c => GameObject.call (c, "Awake"));
		return copy;
	}
}

public class GameObject : Object {
	public string tag;
	public Transform transform;
	internal List<Component> components = new ();

	public GameObject() => transform = new () { gameObject = this };

	internal Component add(Type type, bool awake = true) {
		Component c = (Component)Activator.CreateInstance (type);
		c.gameObject = this;
		components.Add (c);
		if (awake)
			call (c, "Awake");
		return c;
	}

	public T AddComponent<T>() where T : Component => (T)add (typeof (T));

	public T GetComponent<T>() => components.OfType<T> ().FirstOrDefault ();
	public bool CompareTag(string tag) => this.tag == tag;

	public void SendMessage(string methodName, object value = null) {
		foreach (Component c in components)
			if (!(c is Behaviour b) || b.enabled)
				call (c, methodName, value);
	}

	internal static void call(Component c, string methodName, object value = null) =>
		c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (c, value == null ? null : new[] { value });
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T> ();
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour { }

public class Transform : Component, IEnumerable {
	public Vector3 localPosition;
	public Quaternion localRotation;
	Transform parent;
	List<Transform> children = new ();
	public Vector3 position => (parent?.position ?? Vector3.zero) + localPosition;
	/// <summary>
	/// A fixed (0, 1) here, while in Unity up follows the rotation.
	/// </summary>
	public Vector3 up => new (0, 1);
	public int childCount => children.Count;
	/// <summary>
	/// Unlike Unity, the old parent keeps this transform in its child list.
	/// </summary>
	public void SetParent(Transform newParent) => (parent = newParent).children.Add (this);
	public IEnumerator GetEnumerator() => children.GetEnumerator ();
}

public struct Vector3 {
	public float x, y;
	public Vector3(float x, float y, float z = 0) => (this.x, this.y) = (x, y);
	public static Vector3 zero => new ();
	public Vector3 normalized => this / MathF.Sqrt (x * x + y * y);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new (a.x * d, a.y * d);
	public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
}

/// <summary>
/// The angles are ignored; Unity builds a rotation from them.
/// </summary>
public struct Quaternion { public static Quaternion Euler(Vector3 euler) => new (); }

public struct Color { public float a; }

public record struct Bounds(Vector3 center, Vector3 size) {
	public bool Intersects(Bounds other) => Math.Abs (center.x - other.center.x) * 2 <= size.x + other.size.x
		&& Math.Abs (center.y - other.center.y) * 2 <= size.y + other.size.y;
}

public class Sprite : Object { }

public class SpriteRenderer : Behaviour {
	public Sprite sprite;
	public Color color = new () { a = 1 };
	/// <summary>
	/// Every sprite counts as one unit square, whatever its size or scale.
	/// </summary>
	public Bounds bounds => new (transform.position, sprite == null ? Vector3.zero : new (1, 1));
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	/// <summary>
	/// Velocity changes at once by force times .02, with no mass, unlike Unity, which applies
	/// forces during the next physics step.
	/// </summary>
	public void AddForce(Vector2 force) => velocity += force * .02f;
}

// A trigger, as the prefab sets it.
public class Collider2D : Behaviour {
	public bool isTrigger = true;
	public Bounds bounds => GetComponent<SpriteRenderer> ().bounds;
}

public class BoxCollider2D : Collider2D { }

public class Camera : Behaviour { public float orthographicSize; }

public class AudioSource : Behaviour {
	public bool isPlaying;
	public void Play() => isPlaying = true;
}

public static class Random {
	public static int Range(int min, int max) => System.Random.Shared.Next (min, max);
}

// Sprites are one unit square; prefabs load asleep.
public static class Resources {
	public static T Load<T>(string path) where T : Object => Load (path) as T;

	public static Object Load(string path) {
		path = Path.Combine (AppContext.BaseDirectory, "Resources", path);
		if (File.Exists (path + ".png"))
			return new Sprite { name = Path.GetFileName (path) };
		if (!File.Exists (path + ".prefab"))
			return null;
		string[] lines = File.ReadAllLines (path + ".prefab");
		GameObject prefab = new () { tag = lines[0] };
		foreach (string type in lines.Skip (1))
			prefab.add (Type.GetType (type) ?? Type.GetType ("UnityEngine." + type), false);
		return prefab;
	}
}
