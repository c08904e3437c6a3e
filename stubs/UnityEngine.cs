// Stand-in for the Unity engine, not the engine: only the members that the game's scripts and the
// start call. There is no renderer: what a player would see is printed as a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A copy of a placeholder prefab in the scene; prefabs carry no components.
		public static Object Instantiate (Object original) {
			var prefab = (GameObject)original;
			// Unlike Unity, which clones the original's components, children and placement, the
			// copy gets only its name, tag and layer and stands at the origin.
			var copy = new GameObject (prefab.name + "(Clone)") { tag = prefab.tag, layer = prefab.layer };
			Debug.Log (copy.name + " made");
			return copy;
		}

		// Takes effect at the end of the frame, with the object's children.
		public static void Destroy (Object obj) {
			if (obj == null) return;
			Debug.Log (obj.name + " destroyed");
			// Only a GameObject can be passed: the cast throws for a component, which Unity would
			// remove on its own.
			PlayerLoop.destroyed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active != value) Debug.Log (name + (value ? " shown" : " hidden"));
			active = value;
		}

		/// <summary>
		/// The transform is not in the components list, so GetComponent&lt;Transform&gt; gives null
		/// here, unlike Unity, which returns the object's transform.
		/// </summary>
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Only an exact name matches here, while Unity's Find also takes a path through the
		/// hierarchy with slashes.
		/// </summary>
		public static GameObject Find (string name) { return scene.FirstOrDefault (o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return scene.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag); }

		// Calls the method, public or not, on every script of the object.
		public void SendMessage (string methodName) {
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ()) received |= script.Call (methodName);
			if (!received) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) { Debug.Log (message); }
		public void Invoke (string methodName, float time) { PlayerLoop.invokes.Add ((this, methodName, Time.time + time)); }
		public void CancelInvoke (string methodName) { PlayerLoop.invokes.RemoveAll (i => i.script == this && i.method == methodName); }

		internal bool Call (string methodName) {
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
			return method != null;
		}
	}

	// Unity's part that the start drives: scene loads, then Start, Update, due Invoke calls and
	// LateUpdate each frame, and the frame's Destroy calls at its end.
	public static class PlayerLoop {
		internal static List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<GameObject> destroyed = new List<GameObject> ();

		public static void Frame (float deltaTime) {
			SceneManagement.SceneManager.LoadPending ();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			var scripts = GameObject.scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var script in scripts.Where (s => !s.started)) {
				script.started = true;
				script.Call ("Start");
			}
			foreach (var script in scripts) script.Call ("Update");
			foreach (var due in invokes.Where (i => i.time <= Time.time).ToList ())
				if (invokes.Remove (due)) due.script.Call (due.method);
			foreach (var script in scripts) script.Call ("LateUpdate");
			foreach (var o in GameObject.scene) o.destroyed = destroyed.Any (d => o.transform.IsChildOf (d.transform));
			GameObject.scene.RemoveAll (o => o.destroyed);
			invokes.RemoveAll (i => i.script.gameObject.destroyed);
			destroyed.Clear ();
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localEulerAngles;

		public Vector3 position { get { return parent == null ? localPosition : parent.position + parent.TransformDirection (localPosition); } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public bool IsChildOf (Transform other) { return this == other || parent != null && parent.IsChildOf (other); }

		// Turns about z, then x, then y, as Unity applies Euler angles, then by the parents'.
		public Vector3 TransformDirection (Vector3 direction) {
			Turn (ref direction.x, ref direction.y, localEulerAngles.z);
			Turn (ref direction.y, ref direction.z, localEulerAngles.x);
			Turn (ref direction.z, ref direction.x, localEulerAngles.y);
			return parent == null ? direction : parent.TransformDirection (direction);
		}

		static void Turn (ref float a, ref float b, float degrees) {
			double angle = degrees * Math.PI / 180, cos = Math.Cos (angle), sin = Math.Sin (angle);
			(a, b) = ((float)(a * cos - b * sin), (float)(a * sin + b * cos));
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance (Vector3 a, Vector3 b) { return (float)Math.Sqrt (Dot (a - b, a - b)); }
	}

	// Nothing is drawn, so a colour is only a name here.
	public struct Color {
		/// <summary>
		/// Both fields hold the default colour, so yellow and white are equal here, unlike Unity's.
		/// </summary>
		public static Color yellow, white;
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		// The maximum is left out.
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time {
		public static float time, deltaTime;
		public static int frameCount;
	}

	public static class Input {
		// Set by the start from the typed pointer position.
		public static Vector3 mousePosition;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		// Nothing is drawn without a renderer.
		public static void DrawRay (Vector3 start, Vector3 direction, Color color) { }
	}

	public enum SystemLanguage { English, French, German, Italian, Spanish, Unknown }

	public static class Application {
		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage language;
				return Enum.TryParse (CultureInfo.CurrentUICulture.EnglishName.Split (' ')[0], out language) ? language : SystemLanguage.Unknown;
			}
		}
	}

	public struct LayerMask {
		// ProjectSettings/TagManager.asset: one layer name a line, the line's index is the layer.
		static string[] layers = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
		public static int NameToLayer (string layerName) { return Array.IndexOf (layers, layerName); }
	}

	public struct RaycastHit {
		public float distance;
		public Transform transform;
	}

	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			return SphereCast (origin, 0, direction, out hitInfo, maxDistance, layerMask);
		}

		// The nearest sphere collider on the mask's layers that the moving sphere touches; none that
		// it starts in.
		public static bool SphereCast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = maxDistance };
			direction = direction * (1 / Vector3.Distance (direction, new Vector3 ()));
			// Only sphere colliders are seen, where Unity's casts hit every collider type.
			var colliders = GameObject.scene.Where (o => o.activeInHierarchy && (layerMask >> o.layer & 1) == 1).SelectMany (o => o.components.OfType<SphereCollider> ());
			foreach (var collider in colliders) {
				var toCentre = collider.transform.position - origin;
				float along = Vector3.Dot (toCentre, direction), reach = collider.radius + radius;
				float across = Vector3.Dot (toCentre, toCentre) - along * along;
				float distance = along - (float)Math.Sqrt (reach * reach - across);
				if (across <= reach * reach && distance >= 0 && distance <= hitInfo.distance)
					hitInfo = new RaycastHit { distance = distance, transform = collider.transform };
			}
			return hitInfo.transform != null;
		}
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationState {
		public string name;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		public List<Transform> mixingTransforms = new List<Transform> ();
		public void AddMixingTransform (Transform mix) { mixingTransforms.Add (mix); }
	}

	// Legacy animation. The clips are art that is not here: a clip's state is made when first named.
	public class Animation : Component {
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey (name)) states[name] = new AnimationState { name = name };
				return states[name];
			}
		}

		public bool IsPlaying (string name) { return this[name].enabled; }
		public void Stop () { foreach (var state in states.Values) state.enabled = false; }

		// Plays the state and stops the others on its layer.
		public void CrossFade (string animation, float fadeLength = 0.3f) {
			// fadeLength is ignored and the switch is immediate, where Unity blends the states
			// over that many seconds.
			var played = this[animation];
			if (!played.enabled) Debug.Log (gameObject.name + " plays " + animation);
			foreach (var state in states.Values) state.enabled &= state.layer != played.layer;
			played.enabled = true;
		}
	}

	public class Animator : Component {
		public string state;
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.ContainsKey (name) && bools[name]; }

		public void Play (string stateName) {
			if (state != stateName) Debug.Log (gameObject.name + " plays " + stateName);
			state = stateName;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static int GetInt (string key, int defaultValue = 0) { return prefs.ContainsKey (key) ? (int)prefs[key] : defaultValue; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static string GetString (string key, string defaultValue = "") { return prefs.ContainsKey (key) ? (string)prefs[key] : defaultValue; }
	}

	public static class Resources {
		// The placeholder Resources/<path>.prefab: a blank object, tagged by its m_TagString line.
		public static Object Load (string path) {
			var file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".prefab");
			if (!File.Exists (file)) return null;
			var prefab = new GameObject (Path.GetFileName (path));
			GameObject.scene.Remove (prefab);
			foreach (var line in File.ReadLines (file).Where (l => l.StartsWith ("m_TagString:"))) prefab.tag = line.Substring (12).Trim ();
			return prefab;
		}
	}
}

namespace UnityEngine.SceneManagement {
	// Scene files are not here: the start registers a builder for each scene name.
	public static class SceneManager {
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static string pending;

		public static void Register (string sceneName, Action build) { builders[sceneName] = build; }

		// Takes effect when the next frame begins.
		public static void LoadScene (string sceneName) { pending = sceneName; }

		internal static void LoadPending () {
			if (pending == null) return;
			GameObject.scene.Clear ();
			PlayerLoop.invokes.Clear ();
			Debug.Log ("scene " + pending + " loaded");
			// A scene name never registered throws KeyNotFoundException here, while Unity logs an
			// error that the scene cannot be loaded.
			var build = builders[pending];
			pending = null;
			build ();
		}
	}
}
