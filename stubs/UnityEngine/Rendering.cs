// Stand-in for the Unity 4 engine (namespace UnityEngine): renderers, meshes, materials, colliders,
// cameras, GUI text, animation and audio. Nothing is drawn or played: these hold the values that the
// scripts set and read, and the camera projects rays as a perspective camera does.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { matrices[propertyName] = matrix; }
		public Matrix4x4 GetMatrix(string propertyName) {
			Matrix4x4 m;
			matrices.TryGetValue(propertyName, out m);
			return m;
		}
	}

	public class Mesh : Object {
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
	}

	public class Renderer : Component {
		Material[] mats = new Material[0];
		public bool enabled { get; set; } = true;
		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { mats = new Material[] { value }; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
		/// <summary>
		/// Unity's material getter makes and assigns a copy of the first shared material on first
		/// read, so that edits stay on this renderer. This stub hands back the shared material
		/// itself. It only makes a new Material when the renderer has none.
		/// </summary>
		public Material material {
			get {
				if (mats.Length == 0) mats = new Material[] { new Material() };
				return mats[0];
			}
			set { sharedMaterial = value; }
		}
		/// <summary>
		/// Unity's materials getter also copies each material. This stub gives the shared materials
		/// themselves, only in a copied array.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		internal override Component CloneComponent() {
			Renderer copy = (Renderer)base.CloneComponent();
			copy.mats = (Material[])mats.Clone();
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh { get; set; }
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class GUIText : Behaviour {
		public string text { get; set; } = "";
		public Material material { get; set; } = new Material();
	}

	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		/// <summary>
		/// In this stub aspect is read-only and always follows the screen size, unlike Unity, where
		/// aspect can also be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Scene.objects) {
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return cam;
				}
				return null;
			}
		}

		public Ray ViewportPointToRay(Vector3 position) {
			float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			Vector3 dir = transform.rotation * new Vector3((2 * position.x - 1) * tan * aspect, (2 * position.y - 1) * tan, 1);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
	}

	public class AnimationClip : Object {
		public float length { get; set; } = 1;
	}

	public class AnimationState {
		public float length { get; internal set; }
		public float speed { get; set; } = 1;
		public float time { get; set; }
		internal bool playing;
	}

	/// <summary>Clips play once at their speed and stop at their end, as Unity's default wrap mode does.</summary>
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string firstClip;

		public void AddClip(AnimationClip clip, string newName) {
			AnimationState s = new AnimationState();
			s.length = clip.length;
			states[newName] = s;
			if (firstClip == null) firstClip = newName;
		}

		public AnimationState this[string name] {
			get {
				AnimationState s;
				states.TryGetValue(name, out s);
				return s;
			}
		}

		public bool Play() {
			if (firstClip == null) return false;
			states[firstClip].playing = true;
			return true;
		}

		public bool isPlaying {
			get {
				foreach (AnimationState s in states.Values) if (s.playing) return true;
				return false;
			}
		}

		internal void Advance(float seconds) {
			foreach (AnimationState s in states.Values) {
				if (!s.playing) continue;
				s.time += seconds * s.speed;
				if (s.time >= s.length) {
					s.playing = false;
					s.time = 0;
				}
			}
		}

		internal override Component CloneComponent() {
			Animation copy = (Animation)base.CloneComponent();
			copy.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states) {
				AnimationState s = new AnimationState();
				s.length = kv.Value.length;
				s.speed = kv.Value.speed;
				s.time = kv.Value.time;
				s.playing = kv.Value.playing;
				copy.states[kv.Key] = s;
			}
			return copy;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		/// <summary>There is no sound device: the last clip asked for is kept.</summary>
		internal static AudioClip lastClip;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { lastClip = clip; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}
}
