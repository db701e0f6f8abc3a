// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only what the game's scripts call, plus the host's part
// in Engine.cs. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a GameObject can be cloned here, and any other Object fails the cast. Unity also
		/// clones a component with its object.
		/// </summary>
		public static Object Instantiate(Object original){
			return Engine.Clone((GameObject)original, null);
		}

		public static void Destroy(Object obj){
			Engine.Destroy(obj);
		}

		public static Object[] FindObjectsOfType(Type type){
			return Engine.Scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static void DontDestroyOnLoad(Object obj){
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// The root of the object's hierarchy is kept here. Unity keeps only root objects or
			// components on them.
			if(go != null)
				go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool destroyed;
		bool active = true;
		public Transform transform;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>
		/// Only the flag is set here. Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value){
			active = value;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Calls the method on every script of this object, disabled ones too, as the engine does.
		/// </summary>
		public void SendMessage(string methodName, object value = null){
			if(!activeInHierarchy)
				return;
			foreach(MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(mb, methodName, value);
		}

		/// <summary>
		/// Only whole names match here. Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name){
			return Engine.Scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here. Unity throws instead.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Engine.Scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine){
			return Engine.StartCoroutine(this, routine);
		}

		public static void print(object message){
			Debug.Log(message);
		}
	}

	/// <summary>
	/// Keeps the world position and the local Euler angles. Moving a transform moves its children
	/// with it; turning it turns their rotation, not their position.
	/// </summary>
	public class Transform : Component {
		Vector3 worldPosition;
		Vector3 localAngles;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return worldPosition; }
			set {
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach(Transform child in children)
					child.position += delta;
			}
		}

		public Vector3 localEulerAngles {
			get { return Quaternion.Euler(localAngles).eulerAngles; }
			set { localAngles = value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { localAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(parentTransform == null ? localAngles : parentTransform.eulerAngles + localAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 angles = eulerAngles;
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
				eulerAngles = angles;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return rotation.forward; } }

		public Transform GetChild(int index){
			return children[index];
		}

		/// <summary>
		/// Only a direct child's whole name matches here. Unity also accepts a path with slashes.
		/// </summary>
		public Transform Find(string name){
			return children.FirstOrDefault(t => t.name == name);
		}

		/// <summary>
		/// Turns +z toward the point: yaw about y, then pitch about x.
		/// </summary>
		public void LookAt(Vector3 worldPosition){
			Vector3 d = worldPosition - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0);
		}

		public void Rotate(Vector3 eulers){
			eulerAngles = eulerAngles + eulers;
		}

		public void Rotate(float x, float y, float z){
			Rotate(new Vector3(x, y, z));
		}
	}
}
