// Stand-in for the Unity engine, not Unity itself: the objects, components and values that the scripts call,
// doing the engine's work plainly. Host.cs runs the scene; children follow their parent's position, not its turn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal virtual bool Gone { get { return false; } }

		// false for null and for a destroyed object
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.Gone;
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied here; any other Object fails the cast. Unity clones
			// any Object.
			GameObject copy = ((GameObject)original).Copy (null);
			copy.name += "(Clone)";
			return copy;
		}

		// the object leaves the scene at the frame's end
		public static void Destroy (Object obj)
		{
			// Destroying a component does nothing in this stub, unlike Unity, which removes that
			// component.
			GameObject g = obj as GameObject;
			if (g) {
				g.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool destroyed;
		bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		internal override bool Gone { get { return destroyed || transform.parent != null && transform.parent.gameObject.Gone; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Collider collider { get { return GetComponent<Collider> (); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public Animation animation { get { return GetComponent<Animation> (); } }

		// OnDisable to what turns inactive; an Animation plays from when its object turns active
		public void SetActive (bool value)
		{
			List<GameObject> was = Tree ().Where (g => g.activeInHierarchy).ToList ();
			active = value;
			// Only OnDisable is sent. Unity also sends OnEnable to what turns active.
			foreach (GameObject g in Tree ()) {
				if (was.Contains (g) && !g.activeInHierarchy) {
					Host.Send (g, "OnDisable", null);
				}
				if (!was.Contains (g) && g.activeInHierarchy && g.animation) {
					g.animation.start = Time.time;
				}
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (!components.Any (r.type.IsInstanceOfType)) {
					AddComponent (r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			// Inactive children are searched too. Unity's GetComponentInChildren () skips inactive
			// objects.
			return Tree ().SelectMany (g => g.components.OfType<T> ()).FirstOrDefault ();
		}

		public void SendMessage (string methodName)
		{
			if (!Host.Send (this, methodName, null)) {
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find (string name)
		{
			return Host.Objects.FirstOrDefault (g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag that is not defined gives an empty array here, where Unity throws.
			return Host.Objects.Where (g => g.tag == tag).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject FindWithTag (string tag)
		{
			return FindGameObjectWithTag (tag);
		}

		// the object and all below it
		internal IEnumerable<GameObject> Tree ()
		{
			yield return this;
			foreach (Transform child in transform) {
				foreach (GameObject g in child.gameObject.Tree ()) {
					yield return g;
				}
			}
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject g = new GameObject (name) { tag = tag, active = active };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.rotation = transform.rotation;
			foreach (Component c in components.Where (c => !(c is Transform))) {
				// The clone is shallow. Fields that point into the original hierarchy still point
				// there, where Unity's Instantiate redirects them to the copy.
				Component copy = c.Copy ();
				copy.gameObject = g;
				g.components.Add (copy);
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy (g.transform);
			}
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool Gone { get { return gameObject.Gone; } }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				// The local position is kept, so the world position moves with the new parent.
				// Unity's parent setter keeps the world position instead.
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator ();
		}

		// turns about the vertical axis only: the ground is flat here
		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 0) {
				double half = Math.Atan2 (d.x, d.z) / 2;
				rotation = new Quaternion { y = (float)Math.Sin (half), w = (float)Math.Cos (half) };
			}
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion { w = 1 };
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		// the target itself once within reach
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta) {
				return target;
			}
			return current + new Vector3 (d.x / m * maxDistanceDelta, d.y / m * maxDistanceDelta, d.z / m * maxDistanceDelta);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains (Vector3 point)
		{
			return Math.Abs (point.x - center.x) * 2 <= size.x && Math.Abs (point.y - center.y) * 2 <= size.y && Math.Abs (point.z - center.z) * 2 <= size.z;
		}

		internal bool Intersects (Bounds b)
		{
			return Math.Abs (center.x - b.center.x) * 2 < size.x + b.size.x && Math.Abs (center.y - b.center.y) * 2 < size.y + b.size.y && Math.Abs (center.z - b.center.z) * 2 < size.z + b.size.z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color green = new Color { g = 1, a = 1 };
		public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 };

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	// a box around the object's position
	public class Collider : Component
	{
		public Vector3 size = new Vector3 (1, 1, 1);
		public bool isTrigger;

		public Bounds bounds { get { return new Bounds (transform.position, size); } }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionZ = 8
	}

	// no motion: velocity is what the host sets
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	// plays nothing: a one-shot never makes it playing
	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public bool isPlaying { get { return false; } }

		public void PlayOneShot (AudioClip clip, float volumeScale = 1)
		{
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// playing for its length in game time from when its object turned active
	public class Animation : Behaviour
	{
		public float length;
		internal float start;

		public bool isPlaying { get { return gameObject.activeInHierarchy && Time.time < start + length; } }
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are dropped. Unity makes a coroutine yielding this wait that long.
		/// </summary>
		public WaitForSeconds (float seconds)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}
}
