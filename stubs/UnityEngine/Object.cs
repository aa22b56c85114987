// Stand-in for the Unity 4 engine (namespace UnityEngine): objects, game objects, components and
// transforms, with the activation and message order that Unity gives scripts. Written from the calls
// that the game's scripts make; no engine code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Equals compares references only, so a destroyed object never equals null here, while
		/// Unity's Equals applies the same null rule as the == operator.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>The live components of a type, in the order they were added (FindObjectsOfType).</summary>
		internal static List<T> FindLive<T>() {
			List<T> found = new List<T>();
			foreach (GameObject g in Scene.objects) foreach (Component c in g.components) if (c is T && !c.destroyed) found.Add((T)(object)c);
			return found;
		}

		internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) {
			// A component passed in is copied alone by MemberwiseClone and stays attached to the
			// same game object; Unity instead copies that component's whole game object and
			// returns the copy's matching component.
			Object copy = original.CloneObject();
			GameObject go = copy as GameObject;
			if (go != null) go.Spawned();
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject go = original.CloneObject() as GameObject;
			// For a component, position and rotation are dropped here, while Unity places the
			// copied game object at them.
			if (go == null) return Instantiate(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.Spawned();
			return go;
		}

		/// <summary>
		/// Destruction takes effect at once, within this call; Unity delays Destroy until after the
		/// current frame's update, so there the object still counts as alive until then.
		/// </summary>
		public static void Destroy(Object obj) {
			if (IsNull(obj)) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				go.SetActive(false);
				go.transform.parent = null;
				foreach (GameObject g in go.Hierarchy()) {
					g.destroyed = true;
					foreach (Component k in g.components) k.destroyed = true;
					Scene.objects.Remove(g);
					foreach (Component k in g.components) if (k is MonoBehaviour) ((MonoBehaviour)k).Destroyed();
				}
			} else if (c != null) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.gameObject.activeInHierarchy) mb.Deactivate();
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (mb != null) mb.Destroyed();
			} else {
				obj.destroyed = true;
			}
		}
	}

	/// <summary>The live objects of the one loaded scene.</summary>
	internal static partial class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool activeFlag = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			Transform t = new Transform();
			t.Attach(this);
			components.Add(t);
			Scene.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy {
			get { return activeFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SetActive(bool value) {
			if (activeFlag == value) return;
			Scene.ChangeActivation(this, () => activeFlag = value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				Scene.behaviours.Add(mb);
				if (activeInHierarchy) mb.Activate();
			}
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			foreach (GameObject g in Hierarchy()) {
				if (!includeInactive && !g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (c is T) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		/// <summary>This object and all below it, depth first.</summary>
		internal List<GameObject> Hierarchy() {
			List<GameObject> list = new List<GameObject>();
			list.Add(this);
			for (int i = 0; i < list.Count; i++) {
				List<GameObject> kids = new List<GameObject>();
				foreach (Transform t in list[i].transform.children) kids.Add(t.gameObject);
				list.InsertRange(i + 1, kids);
			}
			return list;
		}

		internal override Object CloneObject() {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(this, null, map);
			copy.name = name + "(Clone)";
			foreach (Object o in map.Values) {
				Component c = o as Component;
				if (c != null) c.Remap(map);
			}
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = (GameObject)src.MemberwiseClone();
			map[src] = g;
			g.components = new List<Component>();
			foreach (Component c in src.components) {
				Component k = c.CloneComponent();
				k.Attach(g);
				g.components.Add(k);
				map[c] = k;
			}
			g.transform.children = new List<Transform>();
			g.transform.parentRef = parent;
			if (parent != null) parent.children.Add(g.transform);
			Scene.objects.Add(g);
			foreach (Transform t in src.transform.children) CopyTree(t.gameObject, g.transform, map);
			return g;
		}

		/// <summary>A new copy enters the scene: its behaviours wake as Unity wakes them.</summary>
		internal void Spawned() {
			foreach (GameObject g in Hierarchy()) {
				foreach (Component c in g.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					Scene.behaviours.Add(mb);
					if (g.activeInHierarchy) mb.Activate();
				}
			}
		}
	}

	public class Component : Object {
		GameObject owner;

		internal void Attach(GameObject go) { owner = go; }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Animation animation { get { return owner.animation; } }
		public GUIText guiText { get { return owner.guiText; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }

		/// <summary>Points the copy's fields at the copied objects, as Unity's Instantiate does.</summary>
		internal void Remap(Dictionary<Object, Object> map) {
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object value = f.GetValue(this) as Object;
					Object copy;
					if (!ReferenceEquals(value, null) && map.TryGetValue(value, out copy)) f.SetValue(this, copy);
				}
			}
		}
	}

	public class Behaviour : Component {
		bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy) mb.SendMessage(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Transform : Component {
		internal Transform parentRef;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentRef; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				Scene.ChangeActivation(gameObject, () => {
					if (parentRef != null) parentRef.children.Remove(this);
					parentRef = value;
					if (value != null) value.children.Add(this);
				});
				// World position and rotation are kept across the new parent, but localScale is
				// left as it was; Unity's parent setter also adjusts the local scale to keep the
				// world scale.
				position = pos;
				rotation = rot;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string childName) {
			foreach (Transform t in children) if (t.name == childName) return t;
			return null;
		}

		internal Vector3 TransformPoint(Vector3 p) {
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentRef == null ? q : parentRef.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = parentRef == null ? p : parentRef.InverseTransformPoint(p);
			Vector3 r = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 position {
			get { return parentRef == null ? localPosition : parentRef.TransformPoint(localPosition); }
			set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
			set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		internal Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal override Component CloneComponent() {
			MonoBehaviour copy = (MonoBehaviour)base.CloneComponent();
			copy.awoken = copy.started = false;
			copy.coroutines = new List<Coroutine>();
			return copy;
		}

		internal static MethodInfo FindMethod(Type type, string method) {
			string key = type.FullName + ":" + method;
			MethodInfo m;
			if (messages.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			messages[key] = m;
			return m;
		}

		/// <summary>Calls a message method, public or private, as Unity does; an exception is logged, as Unity logs it.</summary>
		internal object SendMessage(string method) {
			// Only this behaviour receives the call, and only a method with no parameters is
			// found; Unity's SendMessage reaches every MonoBehaviour on the game object and logs
			// an error when none has the method, where this returns null quietly.
			MethodInfo m = FindMethod(GetType(), method);
			if (m == null) return null;
			try {
				return m.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Awake on the first activation, then OnEnable.</summary>
		internal void Activate() {
			if (!awoken) {
				awoken = true;
				SendMessage("Awake");
			}
			if (enabled && gameObject.activeInHierarchy && !destroyed) SendMessage("OnEnable");
		}

		internal void Deactivate() {
			coroutines.Clear();
			if (awoken && enabled) SendMessage("OnDisable");
		}

		/// <summary>OnDestroy, for a behaviour that has woken.</summary>
		internal void Destroyed() {
			if (awoken) SendMessage("OnDestroy");
		}

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = FindMethod(GetType(), methodName);
			Coroutine co = StartCoroutine((System.Collections.IEnumerator)m.Invoke(this, null));
			co.methodName = methodName;
			return co;
		}

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
			Coroutine co = new Coroutine(routine);
			coroutines.Add(co);
			co.Step(this);
			return co;
		}

		public void StopCoroutine(string methodName) {
			coroutines.RemoveAll(c => c.methodName == methodName);
		}
	}
}
