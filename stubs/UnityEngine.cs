// A plain stand-in for the part of Unity's engine that the scripts in src/ call. Unity is the host
// engine and is not rebuilt here: there is no physics, rendering or sound. Members marked (host)
// are for the part of Unity that example/ and tests/ play: building objects, reading keys and
// sending the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		public static void Destroy (Object obj) {
			if (obj is GameObject)
				GameObject.scene.Remove((GameObject) obj);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component {
			return (T) GetComponent(typeof(T));
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault(g => g.name == name);
		}

		// (host) Stands in for the scene a script is loaded from: as Unity's serializer does, public
		// arrays are empty rather than null, and as art and sound are not shipped, each Sprite and
		// AudioClip field holds a blank one named after the field.
		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			foreach (FieldInfo field in typeof(T).GetFields()) {
				if (field.FieldType.IsArray && field.GetValue(component) == null)
					field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				else if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(AudioClip)) {
					Object art = (Object) Activator.CreateInstance(field.FieldType);
					art.name = field.Name;
					field.SetValue(component, art);
				}
			}
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// (host) Invokes the method of that name, public or not, on each script of an active object.
		public void SendMessage (string methodName, object value = null) {
			if (!activeSelf)
				return;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		public Transform parent;

		public void Translate (Vector3 translation) {
			position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float drag;
		// No physics step runs here, so the sum of the forces is what a push leaves behind.
		public Vector2 totalForce;

		public void AddForce (Vector2 force) {
			totalForce = new Vector2(totalForce.x + force.x, totalForce.y + force.y);
		}
	}

	public class Collider2D : Component {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		// There is no sound device: the clip's name is printed instead.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			if (clip != null)
				Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Collision2D {
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public struct ContactPoint2D {
		public Vector2 normal;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator * (Vector2 v, float d) {
			return new Vector2(v.x * d, v.y * d);
		}

		public static Vector2 operator * (float d, Vector2 v) {
			return v * d;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		// (host)
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float) (Math.PI / 180);
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Sin (float f) { return (float) Math.Sin(f); }
		public static float Cos (float f) { return (float) Math.Cos(f); }
	}

	public static class Time {
		// Set by the host each frame.
		public static float deltaTime;
	}

	public enum KeyCode { UpArrow, LeftArrow, RightArrow, D, W, S, Z }

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> released = new HashSet<KeyCode>();

		// (host) The keys held down in this frame; those not held in the frame before count as
		// pressed, and those held then and not now as released.
		public static void Hold (params KeyCode[] keys) {
			pressed = new HashSet<KeyCode>(keys.Except(held));
			released = new HashSet<KeyCode>(held.Except(keys));
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return released.Contains(key); }
	}

	public static class Application {
		public static string loadedLevelName { get; private set; }

		// Unity empties the scene when it loads another level; no scene is shipped, so the host
		// builds the new level's objects in code.
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			GameObject.scene.Clear();
		}
	}
}
