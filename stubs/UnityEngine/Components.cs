// Stand-in for the Unity engine's built-in components (Camera, Renderer, Material, Rigidbody,
// Collider, HingeJoint, AudioSource, Animation, ...) and Physics.Raycast: they keep the values
// the game's scripts set and read. No physics simulation, rendering or audio output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Screen pixels map to world x and y: a screen point is the offset from the camera's position,
	/// and its ray runs along +z.
	/// </summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float aspect = 16f / 9;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public static Camera main {
			get { return Engine.Scene.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.camera).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 position){
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position){
			return position - transform.position;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material instance;

		public Material material {
			get { return instance ?? (instance = new Material()); }
			set { instance = value; }
		}

		/// <summary>
		/// A unit box around the object's position.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}

	public class MeshRenderer : Renderer {
	}

	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	/// <summary>
	/// A box of the given size around the object's position.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = Vector3.one;

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class WheelCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;

		public Collision(GameObject gameObject){
			this.gameObject = gameObject;
		}
	}

	public struct JointSpring {
		public float spring;
		public float damper;
	}

	public struct JointLimits {
		public float min;
		public float max;
	}

	public class HingeJoint : Component {
		public Rigidbody connectedBody;
		public Vector3 axis;
		public bool useSpring;
		public JointSpring spring;
		public bool useLimits;
		public JointLimits limits;
	}

	public class AudioClip : Object {
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	/// <summary>
	/// Plays nothing: keeps its settings and the clips that PlayOneShot was given.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float minDistance = 1;
		public float dopplerLevel = 1;
		public List<AudioClip> played = new List<AudioClip>();

		public void Play(){
		}

		public void PlayOneShot(AudioClip clip){
			played.Add(clip);
		}
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				if(!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}
	}

	public static class Physics {
		/// <summary>
		/// The nearest enabled collider on an active object whose box the ray crosses.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo){
			hitInfo = new RaycastHit();
			hitInfo.distance = float.MaxValue;
			foreach(GameObject go in Engine.Scene.Where(g => g.activeInHierarchy)){
				foreach(Collider c in go.components.OfType<Collider>().Where(c => c.enabled)){
					float t;
					if(Crosses(ray, c.bounds, out t) && t < hitInfo.distance){
						hitInfo.collider = c;
						hitInfo.distance = t;
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Crosses(Ray ray, Bounds b, out float near){
			near = 0;
			float far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.center.x - b.extents.x, b.center.y - b.extents.y, b.center.z - b.extents.z };
			float[] hi = { b.center.x + b.extents.x, b.center.y + b.extents.y, b.center.z + b.extents.z };
			for(int i = 0; i < 3; i++){
				if(d[i] == 0){
					if(o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far;
		}
	}
}
